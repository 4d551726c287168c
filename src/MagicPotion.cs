using UnityEngine;

/// <summary>
/// Keeps the potion glued to the player, position and rotation, every frame.
/// </summary>
public class MagicPotion : MonoBehaviour
{
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position = player.transform.position;
        this.transform.rotation = player.transform.rotation;
    }
}
