using UnityEngine;

public class TestOne : MonoBehaviour
{
    public GameObject goblin;
    public GameObject player;
    Vector2 v;

    // Start is called before the first frame update
    void Start()
    {
        v = player.transform.position - goblin.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        v = player.transform.position - goblin.transform.position;
        // Rotates the goblin about z to face the player; a player straight above gives 90 degrees.
        goblin.transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.right, v));
    }
}
