/*
 * Runs the in-level power-up bar. Each frame Update copies the player's asset counts and the
 * level's available keys into the button labels. It also enables the buttons or greys them out to
 * follow the GamePlayManager's input state. Each Request method spends one unit of an asset to
 * spawn its prefab, but only when no object tagged with that asset's name exists yet. The
 * remaining handlers end the player's move, move the camera back to the player, and step the
 * camera zoom.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUIScript : MonoBehaviour
{
    public GameObject magicEscapeButton;
    public GameObject magicPotionButton;
    public GameObject powerProtectorXButton;
    public GameObject landmineButton;
    public GameObject keysButton;
    public GameObject wormholePickerButton;
    public GameObject magicEscape;
    public GameObject powerProtectorX;
    public GameObject landmine;
    public GameObject magicPotion;


    private GamePlayManager gamePlayManager;
    private PlayingDataManager playingDataManager;
    private GameObject player;
    private LevelSpecificDataScript levelSpecificData;

    void Start()
    {
        gamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
        levelSpecificData = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();
        player = GameObject.FindGameObjectWithTag("Player");
        playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();


    }

    // Update is called once per frame
    void Update()
    {
        // Assets are matched by exact name string, and a label whose asset is missing from the
        // list keeps its previous text.
        PlayingData playingData = playingDataManager.playingData;

        foreach (GameAsset gameAsset in playingData.gameAssets)
        {
            if (gameAsset.asset == "PowerProtectorX")
            {
                // Each button's count label is child 0 of its child 1, while child 0 of the button
                // holds the clickable Button.
                powerProtectorXButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = gameAsset.amount.ToString();
            }
            else if (gameAsset.asset == "Landmine")
            {
                landmineButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = gameAsset.amount.ToString();
            }
            else if (gameAsset.asset == "MagicEscape")
            {
                magicEscapeButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = gameAsset.amount.ToString();
            }
            else if (gameAsset.asset == "MagicPotion")
            {
                magicPotionButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = gameAsset.amount.ToString();
            }

        }
        keysButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = levelSpecificData.keysAvailable.ToString();

        // The bar is toggled only when its state disagrees with the input state. IsLevelUIEnabled
        // lets the landmine button stand for the whole bar, so colours and enabled flags are not
        // rewritten every frame.
        if (gamePlayManager.IsInputEnable() && !IsLevelUIEnabled())
        {
            EnableAllInputs();
        }
        else if (!gamePlayManager.IsInputEnable() && IsLevelUIEnabled())
        {
            DisableAllInputs();
        }
    }

    public void RequestMagicEscape()
    {
        // The tag lookup prevents a second copy while one is active. The loop stops at the first
        // entry with this name, and an amount of zero or less spawns nothing and deducts nothing.
        if (!IsItAlreadyOn("MagicEscape"))
        {

            foreach (GameAsset gameAsset in playingDataManager.playingData.gameAssets)
            {
                if (gameAsset.asset == "MagicEscape")
                {
                    if (gameAsset.amount > 0)
                    {
                        GameObject.Instantiate(magicEscape);
                        playingDataManager.DeductAsset(gameAsset.asset, 1);
                    }
                    break;
                }

            }
        }
    }

    public void RequestPowerProtectorX()
    {
        if (!IsItAlreadyOn("PowerProtectorX"))
        {

            foreach (GameAsset gameAsset in playingDataManager.playingData.gameAssets)
            {
                if (gameAsset.asset == "PowerProtectorX")
                {
                    if (gameAsset.amount > 0)
                    {
                        GameObject.Instantiate(powerProtectorX);
                        playingDataManager.DeductAsset(gameAsset.asset, 1);
                    }
                    break;
                }

            }

        }
    }

    public void RequestLandmine()
    {
        if (!IsItAlreadyOn("Landmine"))
        {

            foreach (GameAsset gameAsset in playingDataManager.playingData.gameAssets)
            {
				if (gameAsset.asset == "Landmine")
				{
					if (gameAsset.amount > 0)
					{
						// Unlike the other power-ups, the landmine spawns at the player's position
						// and rotation and takes the player's current Room.
						GameObject newLandmineObj = GameObject.Instantiate(landmine, player.transform.position, player.transform.rotation);
						newLandmineObj.GetComponent<LandMineScript>().Room = player.GetComponent<PlayerScript>().Room;
						playingDataManager.DeductAsset(gameAsset.asset, 1);
					}
					break;
				}

            }

        }
    }

    public void RequestMagicPotion()
    {
        if (!IsItAlreadyOn("MagicPotion"))
        {

            foreach (GameAsset gameAsset in playingDataManager.playingData.gameAssets)
            {
                if (gameAsset.asset == "MagicPotion")
                {
                    if (gameAsset.amount > 0)
                    {
                        GameObject.Instantiate(magicPotion);
                        playingDataManager.DeductAsset(gameAsset.asset, 1);
                    }
                    break;
                }

            }

        }
    }

    public void PassMovementToDragon()
    {
        // The player's movement is finished first, and only then does the GamePlayManager's
        // PassMovement run.
        player.GetComponent<PlayerMovement>().DoneMovement();
        gamePlayManager.PassMovement();

    }
    public bool IsItAlreadyOn(string assetName)
    {
        // FindGameObjectWithTag returns null when no active object has the tag, so an effect
        // counts as on while any active object carries the asset name as its tag.
        GameObject assetObj = GameObject.FindGameObjectWithTag(assetName);
        if (assetObj == null)
        {
            return false;
        }
        return true;
    }

    private void EnableAllInputs()
    {
        // Opaque white restores the normal look of the buttons.
        Color inputAvailable = new Color();
        inputAvailable = Color.white;
        inputAvailable.a = 1.0f;

        landmineButton.transform.GetChild(0).GetComponent<Button>().enabled = true;
        landmineButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        magicEscapeButton.transform.GetChild(0).GetComponent<Button>().enabled = true;
        magicEscapeButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        powerProtectorXButton.transform.GetChild(0).GetComponent<Button>().enabled = true;
        powerProtectorXButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        // Unlike DisableAllInputs, this also enables the wormhole picker button.
        wormholePickerButton.transform.GetChild(0).GetComponent<Button>().enabled = true;
        wormholePickerButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        magicPotionButton.transform.GetChild(0).GetComponent<Button>().enabled = true;
        magicPotionButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;
    }

    private void DisableAllInputs()
    {
        // Half-transparent black marks the buttons as unavailable.
        Color inputAvailable = new Color();
        inputAvailable = Color.black;
        inputAvailable.a = 0.5f;

        landmineButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
        landmineButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        magicEscapeButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
        magicEscapeButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        powerProtectorXButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
        powerProtectorXButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;

        magicPotionButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
        magicPotionButton.transform.GetChild(0).GetComponent<Button>().image.color = inputAvailable;
    }

    public void FocusBackToPlayer()
    {
        Camera.main.GetComponent<CameraMovement>().MoveToPosition(player.transform.position);
    }

    public void Zoom()
    {
        // Each call adds one to the orthographic size, and once the size reaches zoomMax the next
        // call sets it back to 5. With zoomMax 7 the size goes 5, 6, 7, then 5 again.
        if (Camera.main.orthographicSize >= levelSpecificData.zoomMax)
        {
            Camera.main.orthographicSize = 5;
        }
        else
        {
            Camera.main.orthographicSize++;
        }
    }

    private bool IsLevelUIEnabled()
    {
        // Only the landmine button is checked, so all buttons must be enabled and disabled
        // together for this test to hold.
        return landmineButton.transform.GetChild(0).GetComponent<Button>().enabled;
    }

}
