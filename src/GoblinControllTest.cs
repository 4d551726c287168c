/*
 * Switches a goblin's Animator between walking and attacking on button release: Fire1 sets
 * walking, Fire2 sets attacking, and each clears the other bool.
 */
using UnityEngine;

public class GoblinControllTest : MonoBehaviour
{
    private Animator anim;
    /// <summary>
    /// These flags mirror the Animator bools, so releasing the same button again does not set them
    /// a second time.
    /// </summary>
    private bool alreadyWalking;
    private bool alreadyAttacking;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked first, so if both buttons are released in one frame while not walking,
        // walking wins.
        if(Input.GetButtonUp("Fire1") && !alreadyWalking)
        {
            Debug.Log("walking called");
            anim.SetBool("goblinAttacking", false);
            anim.SetBool("goblinWalking", true);

            alreadyWalking = true;
            alreadyAttacking = false;
        }
        else if(Input.GetButtonUp("Fire2") && !alreadyAttacking)
        {
            anim.SetBool("goblinWalking", false);
            anim.SetBool("goblinAttacking", true);

            alreadyAttacking = true;
            alreadyWalking = false;
        }
    }
}
