/*
 * Moves one goblin through its turn. SetDragonMovement loads a candidate list, and Update then
 * tries candidates in order until one has space, builds waypoints to it through the connecting
 * gate, and alternately turns and walks along them until DoneMovement ends the turn. While
 * choosing, each goblin reads the others' RoomToMove, so its choice depends on which goblins have
 * already decided and may take several frames. PauseMovement and ResumeMovement stop and restart
 * only the walk.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class DragonMovement : MonoBehaviour
{

    private ArrayList RoomsToMove; //DragonAI Messages array list
    /// <summary>
    /// Index into RoomsToMove of the candidate FindRoomToMove is checking.
    /// </summary>
    private int selectionIndex;
    private GameObject RoomToMove;
    private bool roomToMoveFound;
    private bool moveDragon;
    private ArrayList coordinates;
    private int coordinateIndex;
    private bool turn;
    private bool startMovementProcess; //Made of turning bool and playing bool
    public bool isMovementDone;
    public float speed;
    public AudioSource goblinWalking;

    private DragonAI ai;

    private GameObject player;

    private GoblinAKADragonAnimController animC;


    void Start()
    {
        RoomsToMove = new ArrayList();
        selectionIndex = 0;
        RoomToMove = null;
        roomToMoveFound = false;
        moveDragon = false;
        coordinates = null;
        coordinateIndex = 0;
        turn = false;
        startMovementProcess = false;
        isMovementDone = false;

        ai = new DragonAI();

        animC = this.gameObject.GetComponent<GoblinAKADragonAnimController>();



        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {

        goblinWalking.volume = PlayerPrefs.GetFloat("SoundVolume");

        if (moveDragon)
        {
            Vector2 coordinate = Vector2.zero;
            try
            {
                // If the read fails, the error is logged with the goblin's name and coordinate
                // stays Vector2.zero for this frame.
                coordinate = (Vector2)coordinates[coordinateIndex];
            }
            catch(Exception e)
            {
                Debug.Log(e.Message + " ||| " + this.gameObject.name);
            }

            float remainingMovementDistance = speed * Time.deltaTime;


            // Turns first and only moves once facing the waypoint; AngleOfCoordinate gives 0 for
            // a heading within a hundredth of a degree, a full turn of plus or minus 360 included.
            if (this.AngleOfCoordinate(coordinate) == 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, coordinate, remainingMovementDistance);
            }
            else
            {
                Vector2 direction = coordinate - (Vector2)this.gameObject.transform.position;
                // The turn is a single snap; the next frame's angle check then finds the goblin
                // facing the waypoint and lets it walk.
                this.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, Vector2.SignedAngle(Vector2.right, direction));
            }
            


            // Intermediate waypoints need an exact arrival, which MoveTowards gives once a frame's
            // step covers the gap; the next frame then heads for the following waypoint.
            if (coordinateIndex < coordinates.Count - 1 && (Vector2)transform.position == coordinate)
            {
                coordinateIndex++;
            }
            else if (coordinateIndex == coordinates.Count - 1)
            {
                if(((Vector2)transform.position).Equals(coordinate))
                {
                    DoneMovement();
                }

            }
        }

        // Until a room is chosen, FindRoomToMove is retried every frame with the current
        // selectionIndex.
        if(RoomToMove == null && !roomToMoveFound && startMovementProcess)
        {
            FindRoomToMove();
        }

        if(roomToMoveFound && !moveDragon && startMovementProcess)
        {
            // Can run in the same frame the room is chosen, since the block above has just set
            // roomToMoveFound.
            MakeDragonMove();
            startMovementProcess = false; // Ready for turning or playing
        }

        // Look ahead
        if(player != null)
        {
            // Facing the player is applied after the walk's own rotation, so it is the heading
            // shown this frame.
            if(player.GetComponent<PlayerMovement>().IsMoving() && this.gameObject.GetComponent<DragonScript>().Room == player.GetComponent<PlayerScript>().Room)
            {
                Vector2 direction = (Vector2)player.transform.position - (Vector2)this.gameObject.transform.position;
                this.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, Vector2.SignedAngle(Vector2.right, direction));
            }
        }

        



    }

    /// <summary>
    /// Called for every goblin by GamePlayManager once the camera has reached the player; it clears
    /// the last choice so the search restarts at the first candidate.
    /// </summary>
    public void SetDragonMovement()
    {
        isMovementDone = false;
        RoomsToMove = ai.getRoomsToMove(this.gameObject.GetComponent<DragonScript>().Room);
        selectionIndex = 0;
        roomToMoveFound = false;
        RoomToMove = null;
        startMovementProcess = true;
    }

    /// <summary>
    /// Checks the candidate at selectionIndex. If goblins stand in it, the count is those present,
    /// less those that chose another room, plus those heading in from elsewhere, set against the
    /// room's capacity; while any goblin present is undecided, the same candidate is rechecked next
    /// frame, as its count may still fall. An empty room counts only goblins that have already
    /// chosen it.
    /// </summary>
    private void FindRoomToMove()
    {
        GameObject choice = (GameObject)RoomsToMove[selectionIndex];

        ArrayList dragonsInMessageRoom = new ArrayList();
        GameObject[] dragons = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>().dragons;
        int incoming = 0;

        foreach (GameObject dragon in dragons)
        {
            if (dragon.GetComponent<DragonScript>().Room == choice)
                dragonsInMessageRoom.Add(dragon);
            else if (dragon.GetComponent<DragonMovement>().RoomToMove == choice)
                incoming++;
        }

        if (dragonsInMessageRoom.Count > 0)
        {
            if (dragonsInMessageRoom.Contains(this.gameObject))
            {
                SetRoomToMove(choice);
            }
            else
            {
                ArrayList bus = new ArrayList();

                foreach (GameObject t in dragonsInMessageRoom)
                {
                    // An undecided goblin, whose RoomToMove is null, still counts as staying.
                    if ((t.GetComponent<DragonMovement>().RoomToMove != choice) && (t.GetComponent<DragonMovement>().RoomToMove != null))
                        bus.Add(t);
                }

                // For example capacity 2, three goblins present, two leaving, none coming from
                // other rooms: 3 - 2 + 0 = 1 < 2, so the room is taken.
                if (dragonsInMessageRoom.Count - bus.Count + incoming < choice.GetComponent<RoomScript>().capacity)
                {
                    SetRoomToMove(choice);
                }

                foreach (GameObject g in bus)
                {
                    dragonsInMessageRoom.Remove(g);
                }



                bool isAllDecided = true;
                foreach (GameObject g in dragonsInMessageRoom)
                {
                    if (g.GetComponent<DragonMovement>().RoomToMove == null)
                        isAllDecided = false;
                }


                if (isAllDecided)
                    selectionIndex++;
            }
        }
        else
        {
            ArrayList count = new ArrayList();
            foreach (GameObject dragon in dragons)
            {
                if (dragon.GetComponent<DragonMovement>().RoomToMove == choice)
                    count.Add(dragon);
            }


            if (count.Count < choice.GetComponent<RoomScript>().capacity)
            {
                SetRoomToMove(choice);
            }
            else
            {
                selectionIndex++;
            }
        }
    }

    private void SetRoomToMove(GameObject choice)
    {
        RoomToMove = choice;
        roomToMoveFound = true;
    }


    /// <summary>
    /// Choosing the room it is already in ends the turn at once with no walk.
    /// </summary>
    private void MakeDragonMove()
    {
        if(RoomToMove.Equals(this.gameObject.GetComponent<DragonScript>().Room))
        {
            DoneMovement();
        }
        else
        {
            moveDragon = true;
            // The last waypoint is always the chosen room's position; bends are added only for a
            // gate at 0 or 90 degrees.
            coordinates = CoordinatesGenerator.GetCoordinatesToRoom(this.gameObject.GetComponent<DragonScript>().Room, RoomToMove);

            coordinateIndex = 0;

            animC.StartWalking();
            goblinWalking.Play();
        }
    }

    /// <summary>
    /// Also reached without walking, from MakeDragonMove, so a goblin that stays put still reports
    /// done.
    /// </summary>
    public void DoneMovement()
    {
        isMovementDone = true;
        moveDragon = false;
        coordinates = null;
        startMovementProcess = false;

        animC.StayIdle();
        goblinWalking.Stop();
    }

    public void PauseMovement()
    {
        if (!isMovementDone)
        {
            this.moveDragon = false;

            animC.StayIdle();
            goblinWalking.Stop();
        }
    }

    public void ResumeMovement()
    {
        // A goblin still choosing its room has no waypoints yet and goes on choosing.
        if (!isMovementDone && coordinates != null)
        {
            this.moveDragon = true;

            animC.StartWalking();
            goblinWalking.Play();
        }
    }

    public bool IsMoving()
    {
        return moveDragon;
    }

    /// <summary>
    /// Returns the signed turn in degrees still needed to face the coordinate. For example, a
    /// waypoint straight above gives 90; a goblin already rotated to 90 gets 0 and walks, while one
    /// at 0 gets 90 and turns.
    /// </summary>
    float AngleOfCoordinate(Vector2 coordinate)
    {
        Vector2 direction = coordinate - (Vector2)this.gameObject.transform.position;
        float angle = Vector2.SignedAngle(Vector2.right, direction) - this.gameObject.transform.eulerAngles.z;

        // The stored rotation reads back with float error, so a match is not exact.
        if (Mathf.Abs(Mathf.DeltaAngle(0f, angle)) < 0.01f)
        {
            return 0f;
        }
        return angle;
    }

}
