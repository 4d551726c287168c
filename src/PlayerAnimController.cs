using UnityEngine;

/// <summary>
/// Thin wrapper over the Animator's "playerWalking" and "playerDeath" parameters.
/// </summary>
public class PlayerAnimController : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartWalking()
    {
        anim.SetBool("playerWalking", true);
    }

    public void StayIdle()
    {
        anim.SetBool("playerWalking", false);
    }

    /// <summary>
    /// Only turns the death flag on; nothing here turns it off.
    /// </summary>
    public void KillPlayer()
    {
        anim.SetBool("playerDeath", true);
    }
}
