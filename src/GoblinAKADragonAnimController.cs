/*
 * Switches a goblin's animator between walking, attacking and idle by setting both of those bools
 * so at most one is on, and sets a separate death bool that nothing here clears.
 */
using UnityEngine;

public class GoblinAKADragonAnimController : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartWalking()
    {
        anim.SetBool("goblinWalking", true);
        anim.SetBool("goblinAttacking", false);
    }

    public void StartAttacking()
    {
        anim.SetBool("goblinWalking", false);
        anim.SetBool("goblinAttacking", true);
    }

    public void StayIdle()
    {
        anim.SetBool("goblinWalking", false);
        anim.SetBool("goblinAttacking", false);
    }

    public void KillGoblin()
    {
        anim.SetBool("killGoblin", true);
    }

}
