/*
 * Components for the episode and level selection screens. One handles Escape by returning to the
 * start scene. Level buttons and lock panels unlock when a level name is a key in the saved
 * clearance data. A panel picks its starting page and makes sure menu music is playing. Clearance
 * data comes from the object tagged LevelClearanceDataManager, except in EpisodeLock, where the
 * manager is assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class BackButtonEpisodes : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            LoadStartScreen();
        }
    }
    public void LoadStartScreen()
    {
        SceneManager.LoadScene("StartPanel");
    }
}

public class EpisodeLevelButton : MonoBehaviour
{
    public string levelName;
    private Button button;
    private GameObject lockImage;
    private LevelClearanceData lcd = new LevelClearanceData();
    // Start is called before the first frame update
    void Start()
    {
        button = gameObject.GetComponent<Button>();
        // The third child (index 2) is the lock overlay shown while the level is unavailable.
        lockImage = gameObject.transform.GetChild(2).gameObject;
        lcd = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>().GetLevelClearanceData();
        if (lcd == null)
        {
            Debug.Log("lcd is null");
        }
        // Presence of the key is the only test; the stored value is not read.
        if (lcd.levelClearances.ContainsKey(levelName))
        {
            // Disabling the Button component blocks clicks while the button stays visible.
            button.enabled = true;
            lockImage.SetActive(false);
        }
        else
        {
            button.enabled = false;
            lockImage.SetActive(true);
        }
    }
}

public class EpisodeLevelsPanel : MonoBehaviour
{
    public HorizontalScrollSnap hss;
    public string pageTwoLevel;
    private LevelClearanceDataManager lcd;

    // Start is called before the first frame update
    void Start()
    {
        lcd = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();
        if (lcd.GetLevelClearanceData().levelClearances.ContainsKey(pageTwoLevel))
        {
            // Opens the scroll view on the second page once pageTwoLevel appears in the clearance
            // data, otherwise on the first.
            hss.StartingScreen = 1;
        }
        else
        {
            hss.StartingScreen = 0;
        }
        GameObject bgMusic = GameObject.FindGameObjectWithTag("BackgroundMusic");
        // If no music object is found, this step is skipped.
        if(bgMusic != null && bgMusic.GetComponent<BackgroundMusicContrller>().isMenuSoundPlaying() == false)
        {
            bgMusic.GetComponent<BackgroundMusicContrller>().PlayMenuSound();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

public class EpisodeLock : MonoBehaviour
{
    public string checkLevel;
    public GameObject LockPanel;
    public LevelClearanceDataManager lcdm;
    public Button levelButton;
    // Start is called before the first frame update
    void Start()
    {
        if(lcdm == null)
        {
            Debug.Log("lcdm is null");
        }
        if (lcdm.GetLevelClearanceData().levelClearances.ContainsKey(checkLevel))
        {
            LockPanel.SetActive(false);
            levelButton.enabled = true;
        }
        else
        {
            LockPanel.SetActive(true);
            levelButton.enabled = false;
        }

    }
}
