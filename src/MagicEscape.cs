/*
 * Runs a one-shot teleport for the player. It marks rooms within 6 units of the player's room as
 * half transparent and waits for a click on one of them, or on a dragon standing in one. It then
 * plays its particle effect twice, fading the player out at the old room and in at the new one.
 * Flags RoomPS, tRoomPS and doneT step through these phases, each waiting for the previous
 * particle run to stop. At the end the object removes itself and hands the turn on through
 * GamePlayManager.
 */
using System.Collections;
using UnityEngine;

public class MagicEscape : MonoBehaviour
{
    private GameObject Room;

    private GameObject player;
    private GameObject targetRoom;

    private ArrayList RoomsInRange = new ArrayList();
    private GameObject[] allRooms;
    public float range;
    private bool takeInput;
    private bool RoomPS;
    private bool tRoomPS;
    private bool doneT;

    private ParticleSystem particleSystem;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        Room = player.GetComponent<PlayerScript>().Room;
        range = 2.7f;
        particleSystem = gameObject.GetComponent<ParticleSystem>();
        this.gameObject.transform.position = Room.transform.position;
        allRooms = GameObject.FindGameObjectsWithTag("Room");
        foreach (GameObject room in allRooms)
        {
            if (room != Room && Vector2.Distance(room.transform.position, Room.transform.position) < 6)
            {
                RoomsInRange.Add(room);
                Color roomTransparency = room.GetComponent<SpriteRenderer>().color;
                roomTransparency.a = 0.5f;
                room.GetComponent<SpriteRenderer>().color = roomTransparency;
            }
        }
        takeInput = true;
        RoomPS = false;
        tRoomPS = false;
        doneT = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame while this object lives, so normal input stays off through the whole
        // sequence.
        GameObject GamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager");
        GamePlayManager.GetComponent<GamePlayManager>().DisableInput();
        if (Input.GetButtonUp("Fire1") && takeInput)
        {
            takeInput = false;
            // A zero-length raycast at the mouse's world point returns the collider under the
            // cursor, if any.
            RaycastHit2D hitInfo = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0);
            GameObject ClickedObject;     
            if (hitInfo)
            {
                ClickedObject = hitInfo.transform.gameObject;
            }
            else
            {
                ClickedObject = null;
            }
            if (ClickedObject != null)
            {
                // Clicking a dragon selects the room it stands in; any other hit object is treated
                // as the room itself.
                if (ClickedObject.tag == "Dragon")
                {
                    targetRoom = ClickedObject.GetComponent<DragonScript>().Room;
                }
                else
                {
                    targetRoom = ClickedObject;
                }
            }   
            // Clicks outside the marked rooms, or on nothing, reopen input so the player can pick
            // again.
            if (RoomsInRange.Contains(targetRoom))
            {
                RoomPS = true;
            }
            else
            {
                takeInput = true;
            }
        }
        // Phase one: the marked rooms have their alpha set to 0, and the player is paused and
        // faded out while the particles play at the old room.
        if (RoomPS && !particleSystem.isPlaying)
        {
            foreach(GameObject room in RoomsInRange)
            {
                Color roomTransparency = room.GetComponent<SpriteRenderer>().color;
                roomTransparency.a = 0;
                room.GetComponent<SpriteRenderer>().color = roomTransparency;
            }
            particleSystem.Play();
            player.GetComponent<PlayerMovement>().PauseMovement();
            player.GetComponent<PlayerFadding>().FadeOut();
            RoomPS = false;
            tRoomPS = true;
        }
        if (tRoomPS && !particleSystem.isPlaying)
        {
            this.gameObject.transform.position = targetRoom.transform.position;
            player.transform.position = targetRoom.transform.position;
            particleSystem.Play();
            player.GetComponent<PlayerFadding>().FadeIn();
            tRoomPS = false;
            doneT = true;
        }
        // Destroy is deferred to the end of the frame, so the player's move is closed and the turn
        // passed in this same Update.
        if (doneT && !particleSystem.isPlaying)
        {
            Destroy(this.gameObject);
            if (player != null)
            {
                player.GetComponent<PlayerMovement>().ResumeMovement();
                player.GetComponent<PlayerMovement>().DoneMovement();
            }
            GamePlayManager.GetComponent<GamePlayManager>().PassMovement();
        }
    }
}
