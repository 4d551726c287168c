/*
 * A collectable that moves to its assigned room's position at start. When the player touches it,
 * it records one unit of the named asset in the playing data and destroys itself.
 */
using UnityEngine;

public class SaveCollectable : MonoBehaviour
{
    public GameObject room;
    public string assetName;
    private PlayingDataManager playingDataManager;

    // Start is called before the first frame update

    void Start()
    {
       
        gameObject.transform.position = room.transform.position;
        playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playingDataManager.AddAsset(assetName, 1);
            Destroy(gameObject);
        }
    }
}
