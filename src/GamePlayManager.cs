/*
 * Runs a level's turn cycle and its win or loss handling. A click on a reachable room, or on a
 * goblin, worm hole or landmine standing in one, sends the player there and blocks input; then,
 * one step per frame, the camera follows the player, every goblin takes its turn, and input
 * reopens once all goblins report done. A click on an accessible gate toggles it while keys
 * remain, and dragging pans the camera within the level's bounds. Level results are written
 * through LevelClearanceDataManager, and PauseGame and ResumeGame stop whichever stage is running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour
{
    public GameObject[] dragons;
    public Canvas LevelCanvas;

    /// <summary>
    /// False from a move order until every goblin has finished; it also blocks drag panning.
    /// </summary>
    private bool takeUserInput;
    private GameObject player;

    /// <summary>
    /// Stages of the turn chain; each is cleared as the next is set, which lets PauseGame and
    /// ResumeGame tell which one is running.
    /// </summary>
    private bool movePlayer;
    private bool moveDragon;
    private bool moveCamera;

    public string nextLevelName;
    private bool gameOver;
    private bool gameSuccess;
    private bool gamePause;
    /// <summary>
    /// Cleared on first handling, so one ReportSuccess call grants rewards once even though
    /// gameSuccess stays set.
    /// </summary>
    private bool calledSuccess;

    private LevelSpecificDataScript levelSpecificData;

    /// <summary>
    /// Last pointer position in viewport units, 0 to 1 on each axis; Vector2.zero means no press is
    /// being tracked.
    /// </summary>
    private Vector2 mouseTrack;
    private Vector2 dragStartPoint;
    /// <summary>
    /// Set once a press moves, so its release is not also taken as a click.
    /// </summary>
    private bool itWasDrag;

    // Start is called before the first frame update
    void Start()
    {
        takeUserInput = true;
        player = GameObject.FindGameObjectWithTag("Player");
        moveDragon = false;
        moveCamera = false;
        movePlayer = false;
        gameOver = false;
        dragons = GameObject.FindGameObjectsWithTag("Dragon");
        mouseTrack = Vector2.zero;
        dragStartPoint = Vector2.zero;

        levelSpecificData = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();

        LevelClearanceDataManager levelClearanceDataManager = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();

        // The scene's entry is marked attempted and saved as soon as the level starts; the code
        // assumes an entry for the scene already exists.
        LevelClearanceData data = levelClearanceDataManager.GetLevelClearanceData();

        (data.levelClearances[SceneManager.GetActiveScene().name] as LevelClearance).attempted = true;

        levelClearanceDataManager.SaveLevelClearanceData(data);

    }

    // Update is called once per frame
    void Update()
    {

       // Refreshed every frame, so goblins that have been destroyed drop out of the turn chain's
       // checks.
       dragons = GameObject.FindGameObjectsWithTag("Dragon");

        if(GameObject.FindWithTag("Player") == null)
        {
            gameOver = true;
        }

        if (gameOver)
        {
            //Game Over
            GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().SetIsSuccessLevelLoad(false);

            LevelClearanceDataManager levelClearanceDataManager = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();

            LevelClearanceData data = levelClearanceDataManager.GetLevelClearanceData();

            LevelClearance levelClearance = new LevelClearance();

            // Only a scene with no entry gets a failed one; an existing entry, already marked
            // attempted in Start, is saved unchanged.
            if (!data.levelClearances.ContainsKey(SceneManager.GetActiveScene().name))
            {
                levelClearance.success = false;
                levelClearance.attempted = true;
                data.levelClearances.Add(SceneManager.GetActiveScene().name, levelClearance);
            }

            levelClearanceDataManager.SaveLevelClearanceData(data);


            this.LevelCanvas.GetComponent<LevelPanelScript>().ShowLevelFailPanel();
        }

        
        if (gameSuccess && calledSuccess)
        {
            calledSuccess = false;
            //Game Success
            GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().SetIsSuccessLevelLoad(true);

            LevelClearanceDataManager levelClearanceDataManager = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();

            LevelClearanceData data = levelClearanceDataManager.GetLevelClearanceData();

            LevelClearance levelClearance = new LevelClearance();

            PlayingDataManager playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();

            // First clear: the scene is marked cleared, nextLevelName gets a fresh unattempted
            // entry, and giftOnSuccess is granted if positive. A replay grants only half the sure
            // gift and no success gift.
            if (!(data.levelClearances[SceneManager.GetActiveScene().name] as LevelClearance).success)
            {
               
                (data.levelClearances[SceneManager.GetActiveScene().name] as LevelClearance).success = true;

                LevelClearance lc = new LevelClearance();
                lc.success = false;
                lc.attempted = false;
                data.levelClearances.Add(nextLevelName, lc);

                levelClearanceDataManager.SaveLevelClearanceData(data);

                // A non-positive gift becomes null, so the success panel receives no gift rather
                // than an empty one.
                if (levelSpecificData.giftOnSuccess.amount <= 0)
                    levelSpecificData.giftOnSuccess = null;

                if (levelSpecificData.giftOnSuccess != null)
                {
                    playingDataManager.AddAsset(levelSpecificData.giftOnSuccess.gameAsset, levelSpecificData.giftOnSuccess.amount);
                }

            }
            else
            {
                levelSpecificData.sureGift.amount = (levelSpecificData.sureGift.amount)/2;
                levelSpecificData.giftOnSuccess = null;
            }

            playingDataManager.AddAsset(levelSpecificData.sureGift.gameAsset, levelSpecificData.sureGift.amount);

            this.LevelCanvas.GetComponent<LevelPanelScript>().ShowLevelSuccessPanel(levelSpecificData.sureGift, levelSpecificData.giftOnSuccess);
        }

        //MouseClick
        if (!gameOver && !gamePause)
        {
            if (Input.GetButtonUp("Fire1") && takeUserInput && !itWasDrag)
            {
                // A zero-length cast at the pointer's world position returns the collider under
                // it, if any.
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);

                GameObject gameObject;

                if (hit)
                {
                    gameObject = hit.transform.gameObject;
                }
                else
                {
                    gameObject = null;
                }


                //MouseClick is on a Gate and a Room is Available
                if (gameObject != null && gameObject.tag.Equals("Gate") && player.GetComponent<PlayerScript>().IsGateAccessable(gameObject) && GetNumberOfKeys() > 0)
                {
                    // Only a gate the player can reach, with at least one key left, is toggled;
                    // the key is spent in GateScript.
                    gameObject.GetComponent<GateScript>().OpenOrCloseGate();
                }

                //MouseClick on a Room
                if (gameObject != null && (gameObject.tag.Equals("Room") || gameObject.tag == "Dragon" || gameObject.tag == "WormHole" || gameObject.tag == "Landmine"))
                {
                    // Goblins, worm holes and landmines stand for the room they occupy, so
                    // clicking one targets that room.
                    if (gameObject.tag == "Dragon") //MouseClick on a Dragon
                    {
                        gameObject = gameObject.GetComponent<DragonScript>().Room;
                    }
                    else if (gameObject.tag == "WormHole") //MouseClick on a WormHole
                    {
                        gameObject = gameObject.GetComponent<WormHoleScript>().Room;
                    }
                    else if (gameObject.tag == "Landmine") //MouseClick on a Landmine
                    {
                        gameObject = gameObject.GetComponent<LandMineScript>().Room;
                    }

                    if (player.GetComponent<PlayerScript>().IsRoomAvailable(gameObject))
                    {

                        // PassMovement blocks further clicks and starts the turn chain below.
                        player.GetComponent<PlayerMovement>().SetPlayerMoveToRoom(gameObject);
                        PassMovement();
                    }
                }
            }
            //Chain reaction
            else if (player.GetComponent<PlayerMovement>().isMovementDone && movePlayer)
            {
                // The chain advances at most one stage per frame, each stage waiting for the one
                // before to report done; here the player reports its move done, so the camera
                // recentres on it.
                movePlayer = false;
                Camera.main.GetComponent<CameraMovement>().MoveToPosition(player.transform.position);
                moveCamera = true;
            }
            else if (Camera.main.GetComponent<CameraMovement>().IsMovementDone() && moveCamera)
            {
                moveCamera = false;
                // Goblins start only once the camera is on the player.
                moveDragon = true;
                SetDragonsToMove();
            }
            else if (IsDragonsMovementDone() && moveDragon && !gameOver && !gamePause)
            {
                moveDragon = false;
                takeUserInput = true;

            }


            if (Input.GetButton("Fire1") && this.takeUserInput)
            {
                Vector2 newMouseTrackValue = new Vector2();

                //Update MouseTrack Value
                newMouseTrackValue.x = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
                newMouseTrackValue.y = Camera.main.ScreenToViewportPoint(Input.mousePosition).y;

                //Compartion Algo
                if (mouseTrack != Vector2.zero)
                {

                    if (((newMouseTrackValue.x - this.mouseTrack.x) != 0) || ((newMouseTrackValue.y - this.mouseTrack.y) != 0))
                    {

                        Vector2 data = new Vector2();

                        // The camera moves against the pointer, 5 world units per full viewport
                        // width or height. For example, a pointer move of 0.1 to the right shifts
                        // the target 0.5 to the left, which is then clamped to the level's bounds.
                        data.x = Mathf.Clamp((Camera.main.transform.position.x - 5 * (newMouseTrackValue.x - this.mouseTrack.x)), levelSpecificData.xBoundMin, levelSpecificData.xBoundMax);
                        data.y = Mathf.Clamp((Camera.main.transform.position.y - 5 * (newMouseTrackValue.y - this.mouseTrack.y)), levelSpecificData.yBoundMin, levelSpecificData.yBoundMax);

                        itWasDrag = true;
                        this.mouseTrack = newMouseTrackValue;

                        //move camera
                        Camera.main.GetComponent<CameraMovement>().MoveToPosition(data);
                    }
                }
                else
                {
                    // The first frame of a press only records its position, so panning starts with
                    // the next movement.
                    this.mouseTrack = newMouseTrackValue;
                    this.dragStartPoint = newMouseTrackValue;
                }
            }

            // A release with no movement ends tracking here; a drag's release is handled by the
            // next block.
            if (Input.GetButtonUp("Fire1") && this.mouseTrack == dragStartPoint)
            {
                this.mouseTrack = Vector2.zero;
                this.dragStartPoint = Vector2.zero;
            }

            //Mouse Button Up
            if (Input.GetButtonUp("Fire1") && itWasDrag)
            {
                this.mouseTrack = Vector2.zero;
                this.dragStartPoint = Vector2.zero;
                itWasDrag = false;
            }
        }
    }

    //This method calls when player has to pass the game control to backend
    public void PassMovement()
    {
        takeUserInput = false;
        movePlayer = true;
    }

    //Disable inputs
    public void DisableInput()
    {
        takeUserInput = false;
    }

    //Enable inputs
    public void EnableInput()
    {
        takeUserInput = true;
    }

    //Is the inputs are enable
    public bool IsInputEnable()
    {
        return takeUserInput;
    }

    /// <summary>
    /// Starts every goblin's turn together; each picks its room over the following frames, seeing
    /// the others' choices.
    /// </summary>
    private void SetDragonsToMove()
    {
        //move dragons
        foreach (GameObject dragon in dragons)
        {
            dragon.GetComponent<DragonMovement>().SetDragonMovement();
        }
    }

    /// <summary>
    /// True for an empty array, so with no goblins left the chain reopens input at once.
    /// </summary>
    private bool IsDragonsMovementDone()
    {
        foreach (GameObject dragon in dragons)
        {
            if (!dragon.GetComponent<DragonMovement>().isMovementDone)
            {
                return false;
            }
        }
        return true;
    }

    private int GetNumberOfKeys()
    {
        return this.levelSpecificData.keysAvailable;
    }

    /// <summary>
    /// Only the stage that is running is paused, checked in chain order; with none running only
    /// gamePause is set, which blocks clicks, panning and the chain.
    /// </summary>
    public void PauseGame()
    {
        gamePause = true;

        //Movement related variables
        if (moveDragon)
        {
            foreach (GameObject dragon in dragons)
            {
                dragon.GetComponent<DragonMovement>().PauseMovement();
            }
        }
        else if (movePlayer)
        {
            player.GetComponent<PlayerMovement>().PauseMovement();
        }
        else if (moveCamera)
        {
            Camera.main.GetComponent<CameraMovement>().PauseMovement();
        }

    }

    public void ResumeGame()
    {
        gamePause = false;

        //Movement related variables
        if (moveDragon)
        {
            foreach (GameObject dragon in dragons)
            {
                dragon.GetComponent<DragonMovement>().ResumeMovement();
            }
        }
        else if (movePlayer)
        {
            player.GetComponent<PlayerMovement>().ResumeMovement();
        }
        else if (moveCamera)
        {
            Camera.main.GetComponent<CameraMovement>().ResumeMovement();
        }

    }

    public void ReportSuccess()
    {
        gameSuccess = true;
        calledSuccess = true;
    }

}
