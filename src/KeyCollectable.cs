/*
 * A pickup that adds one available key to the level data when the player touches it, then destroys
 * itself.
 */
using UnityEngine;

public class KeyCollectable : MonoBehaviour
{

    private LevelSpecificDataScript levelSpecificData;
    // Start is called before the first frame update
    void Start()
    {
        levelSpecificData = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            levelSpecificData.keysAvailable++;
            Destroy(gameObject);
        }
    }
}
