/*
 * Ghost placed on its Room that takes a side from the first Player or Dragon it touches and
 * recolours its particles to match. Later it destroys itself together with a touching member of
 * the other side.
 */
using UnityEngine;

public class GhostScript : MonoBehaviour
{
    public Color DragonColor;
    public Color PlayerColor;
    public GameObject Room;
    private ParticleSystem pSys;
    private bool influenced;
    private bool enemy;
    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.transform.position = Room.transform.position;
        pSys = gameObject.GetComponent<ParticleSystem>();
        influenced = false;
        enemy = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only the first qualifying contact sets influenced, so later contacts cannot pick a side
    /// again.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player") && !influenced)
        {
            pSys.startColor = PlayerColor;
            enemy = false;
            influenced = true;
        }
        else if (collision.gameObject.tag.Equals("Dragon") && !influenced)
        {
            pSys.startColor = DragonColor;
            enemy = true;
            influenced = true;
        }
        else if (influenced && enemy && collision.gameObject.tag.Equals("Player"))
        {
            Destroy(collision.gameObject);
            Destroy(this.gameObject);
        }
        else if (influenced && !enemy && collision.gameObject.tag.Equals("Dragon"))
        {
            Destroy(collision.gameObject);
            Destroy(this.gameObject);
        }
        else if (influenced && enemy && collision.gameObject.tag.Equals("MagicPotion"))
        {
            enemy = false;
            pSys.startColor = PlayerColor;
            Destroy(collision.gameObject);
        }
    }
}
