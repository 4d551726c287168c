/*
 * Walks the player along a list of waypoints toward a chosen room, turning to face each waypoint
 * in one frame before moving toward it at speed units per second. The walk animation and footstep
 * sound stop when the last point is reached. SetPlayerMoveToRoom starts a walk, PauseMovement and
 * ResumeMovement suspend it, and DoneMovement ends it and sets isMovementDone for others to read.
 * Separately, LookOut keeps the player turned toward a dragon until that dragon is destroyed.
 */
using System.Collections;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private GameObject RoomToMove;
    private bool movePlayer;
    private ArrayList coordinates;
    private int coordinateIndex;
    public float speed;
    private bool turn;
    public bool isMovementDone;
    private bool lookOutDragonInRoom;
    private GameObject dragonToLookOut;

    private PlayerAnimController animC;

    public AudioSource playerWalking;

    void Start()
    {
        RoomToMove = null;
        movePlayer = false;
        coordinates = null;
        coordinateIndex = 0;
        turn = false;
        isMovementDone = false;
        animC = gameObject.GetComponent<PlayerAnimController>();
    }

    // Update is called once per frame
    void Update()
    {
        playerWalking.volume = PlayerPrefs.GetFloat("SoundVolume");
        if (movePlayer)
        {
            Vector2 coordinate = (Vector2)coordinates[coordinateIndex];
            float steps = speed * Time.deltaTime;
            // moving player
            if (AngleOfCoordinate(coordinate) == 0)
            {
                // Only moves when already facing the waypoint; the else branch turns instead, so
                // each leg starts with a one-frame turn.
                gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, coordinate, steps);
            }
            else
            {
                Vector2 vectorOnPath = coordinate - (Vector2)gameObject.transform.position;
                gameObject.transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.right, vectorOnPath));
            }
            // MoveTowards lands exactly on the target, so the equality test is met when a waypoint
            // is reached and the index then steps on.
            if (coordinateIndex < coordinates.Count - 1 && (Vector2)transform.position == coordinate)
            {
                coordinateIndex += 1;
            }
            else if (coordinateIndex == coordinates.Count - 1)
            {
                if (((Vector2)transform.position).Equals(coordinate))
                {
                    DoneMovement();
                }
            }
        }

        // Runs after the path step, so while both are on, the dragon heading is what stands at the
        // end of the frame; a destroyed dragon compares equal to null and ends the look.
        if (lookOutDragonInRoom)
        {
            if(dragonToLookOut != null)
            {
                Vector2 vectorOnPath = (Vector2)dragonToLookOut.transform.position - (Vector2)gameObject.transform.position;
                gameObject.transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.right, vectorOnPath));
            }
            else
            {
                lookOutDragonInRoom = false;
            }
        }
    }

    public void SetPlayerMoveToRoom(GameObject RoomToMove)
    {
        isMovementDone = false;
        this.RoomToMove = RoomToMove;
        movePlayer = true;
        // The path starts from the room PlayerScript currently holds, which its trigger updates as
        // the player enters rooms.
        coordinates = CoordinatesGenerator.GetCoordinatesToRoom(gameObject.GetComponent<PlayerScript>().Room, RoomToMove);
        coordinateIndex = 0;
        animC.StartWalking();
        playerWalking.Play();
    }

    public void DoneMovement()
    {
        isMovementDone = true;
        movePlayer = false;
        coordinates = null;
        animC.StayIdle();
        playerWalking.Stop();
    }

    /// <summary>
    /// Pause and resume do nothing once the move is done, so a finished move cannot be restarted
    /// here; resume also waits for a path.
    /// </summary>
    public void PauseMovement()
    {
        if (!isMovementDone)
        {
            movePlayer = false;
            animC.StayIdle();
            playerWalking.Stop();
        }
    }

    public void ResumeMovement()
    {
        if (!isMovementDone && coordinates != null)
        {
            movePlayer = true;
            animC.StartWalking();
            playerWalking.Play();
        }
    }

    /// <summary>
    /// False while paused as well as when no walk is set.
    /// </summary>
    public bool IsMoving()
    {
        return movePlayer;
    }


    public void LookOut(bool lookOutDragonInRoom, GameObject dragonToLookOut)
    {
        this.lookOutDragonInRoom = lookOutDragonInRoom;
        this.dragonToLookOut = dragonToLookOut;
    }

    private float AngleOfCoordinate(Vector2 coordinate)
    {
        Vector2 vectorOnPath = coordinate - (Vector2)gameObject.transform.position;
        // SignedAngle gives -180..180 while eulerAngles.z gives 0..360, so a matching heading can
        // come out as ±360 rather than 0, and the stored rotation reads back with float error.
        float angle = Vector2.SignedAngle(Vector2.right, vectorOnPath) - gameObject.transform.eulerAngles.z;
        // DeltaAngle folds the difference into -180..180; for example, a target heading of -90
        // against a stored z of 270 gives -360 and counts as facing. The tolerance is 0.01
        // degrees.
        if (Mathf.Abs(Mathf.DeltaAngle(0f, angle)) < 0.01f)
        {
            return 0;
        }
        else
        {
            return angle;
        }
    }
}
