/*
 * Mine placed on its Room that arms once the player has left it. The next object to touch it sets
 * off an explosion and the mine removes itself. That object is destroyed outright, or, for the
 * player, removed by PlayerScript once the first child particle system of landMineExplosion stops.
 */
using UnityEngine;

public class LandMineScript : MonoBehaviour
{
    public GameObject Room;
    public GameObject landMineExplosion;
    public bool blast;

    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.transform.position = Room.transform.position;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (blast)
        {
            Instantiate(landMineExplosion, transform.position, transform.rotation);
            // Destroy takes effect at the end of the frame, so the collider checks below still
            // run.
            Destroy(this.gameObject);
            if (collision.gameObject.tag == "Player")
            {
                GameObject player = collision.gameObject;
                ParticleSystem pSys = landMineExplosion.transform.GetChild(0).GetComponent<ParticleSystem>();
                player.GetComponent<PlayerScript>().DeathAfterParticleSystem(pSys);
            }
            else
            {
                Destroy(collision.gameObject);
            }
        }
    }

    /// <summary>
    /// Arming happens on the player's exit, so the player can stand on the mine before it is live.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            blast = true;
        }
    }
}
