/*
 * Wormhole placed on its Room that tells WormholePickerButton while the player stands in it. Once
 * transferPermission is set, it fades the player out, moves them to otherWormHole, fades them in,
 * ends their move and passes the turn.
 */
using UnityEngine;

public class WormHoleScript : MonoBehaviour
{
    public GameObject Room;
    public GameObject otherWormHole;
    public GameObject WormholePickerButton;
    public bool transfer;
    public bool transferPermission;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.transform.position = Room.transform.position;
        transfer = false;
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (transferPermission)
        {
            // Cleared at once so the fade-out starts only once per permission.
            transferPermission = false;
            player.GetComponent<PlayerFadding>().FadeOut();
            transfer = true;
        }
        // Waits on PlayerFadding until the fade-out coroutine finishes; FadeOut clears that flag
        // immediately, so this cannot pass in the same frame the fade begins.
        if (transfer && player.GetComponent<PlayerFadding>().IsFaddingOutDone())
        {
            player.transform.position = otherWormHole.transform.position;
            player.GetComponent<PlayerFadding>().FadeIn();
            transfer = false;
            player.GetComponent<PlayerMovement>().DoneMovement();
            GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>().PassMovement();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            WormholePickerButton.GetComponent<WormholePickerButton>().WormholeFound();
            WormholePickerButton.GetComponent<WormholePickerButton>().SetCallingWormhole(this.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            WormholePickerButton.GetComponent<WormholePickerButton>().WormholeLost();
        }
    }

    /// <summary>
    /// Repeats the registration every physics step while the player overlaps, so the button keeps
    /// this wormhole as the caller.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            WormholePickerButton.GetComponent<WormholePickerButton>().WormholeFound();
            WormholePickerButton.GetComponent<WormholePickerButton>().SetCallingWormhole(this.gameObject);
        }
    }
}
