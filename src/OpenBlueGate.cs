using UnityEngine;

public class OpenBlueGate : MonoBehaviour
{
    private bool hilla;

    // Start is called before the first frame update
    void Start()
    {
        hilla = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonUp("Fire1"))
        {
            // Alternates openBlueGate on each Fire1 release, starting with true.
            gameObject.GetComponent<Animator>().SetBool("openBlueGate", hilla);
            hilla = !hilla;
        }
    }
}
