using UnityEngine;


/// <summary>
/// Plays the slide animations on two panels together through a shared bool.
/// </summary>
public class SlideEffectScript : MonoBehaviour
{
    public GameObject slideOne;
    public GameObject slideTwo;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    public void SlideLeft()
    {
        // Both animators need a bool named "slideLeft".
        slideOne.GetComponent<Animator>().SetBool("slideLeft", true);
        slideTwo.GetComponent<Animator>().SetBool("slideLeft", true);

    }

    public void SlideRight()
    {
        slideOne.GetComponent<Animator>().SetBool("slideLeft", false);
        slideTwo.GetComponent<Animator>().SetBool("slideLeft", false);
    }

}
