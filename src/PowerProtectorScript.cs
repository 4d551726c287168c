using UnityEngine;

/// <summary>
/// Shield that follows the player and kills touching dragons until power kills are counted, then
/// removes itself.
/// </summary>
public class PowerProtectorScript : MonoBehaviour
{
    public int power;
    private GameObject player;
    private int dragonKilled;
    public ParticleSystem ring;
    public ParticleSystem smoke;
    public ParticleSystem trails;
    public ParticleSystem spark;
    private GameObject dragonToKill;
    private bool dragonDieing;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        dragonKilled = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // A kill counts once the dragon object is really gone, or when another dragon replaces it.
        if(dragonToKill == null && dragonDieing)
        {
            dragonDieing = false;
            dragonKilled++;
        }
        if (player != null)
        {
            this.transform.position = player.transform.position;
        }
        else
        {
            Destroy(this.gameObject);
        }
        // The player is resumed only when the exact power count is hit; power 0 never matches
        // after the first kill.
        if (dragonKilled == power)
        {
            player.GetComponent<PlayerMovement>().ResumeMovement();
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Dragon")
        {
            // Another dragon entering while one is dying replaces dragonToKill, so the dying one
            // is counted now.
            if (dragonDieing)
            {
                dragonKilled++;
            }
            dragonToKill = collision.gameObject;
            spark.gameObject.transform.position = dragonToKill.transform.position;
            player.GetComponent<PlayerMovement>().PauseMovement();
            dragonToKill.GetComponent<DragonMovement>().PauseMovement();
            ring.Stop();
            smoke.Stop();
            trails.Stop();
            spark.Play();
            Debug.Log("dragon dramatic death is called");
            dragonToKill.GetComponent<DragonScript>().DramaticDeath();
            dragonDieing = true;
        }
    }
}
