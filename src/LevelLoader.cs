using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads levels, putting an ad in front of a level the player has not yet tried.
/// </summary>
public class LevelLoader : MonoBehaviour
{

    public GameObject loadingPanel;
    public GameObject InfoDialogPanel;

    private bool rewardedVideoShown;
    private string rewardedVideoLevel;
    private LevelClearanceDataManager lcdm;
    private AdsManager adsManager;
    // Start is called before the first frame update
    void Start()
    {
         adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>();
        lcdm = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();
    }


    // Update is called once per frame
    void Update()
    {
        // Loads the chosen level only after the rewarded ad has reported its reward.
        if (rewardedVideoShown && adsManager.rewardPlayer)
        {
            rewardedVideoShown = false;
            adsManager.rewardPlayer = false;
            LoadLevel(rewardedVideoLevel);
            
        }


    }


    public void LoadLevel(string levelName)
    {
        loadingPanel.SetActive(true);
        // Counted on every load, including loads reached after a rewarded ad.
        adsManager.IncNumOfLevelLoads();
        Application.LoadLevel(levelName);

    }

    public void BackToEpisodesMenu()
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene("EpisodesPanel");
    }

    /// <summary>
    /// First attempt: a rewarded ad if one is ready, otherwise an interstitial if ready, then load.
    /// Levels already attempted load straight away.
    /// </summary>
    public void LoadLevelAfterRewardedVideo(string levelName)
    {

        //falls nit videoStatus (wird beim start gezogen) und das level nicht attempted (1. attempt => Rewarded Video)
        if (!adsManager.rewardVideoIsReady && !((LevelClearance)lcdm.GetLevelClearanceData().levelClearances[levelName]).attempted)
        {
            if (adsManager.interstitialIsReady)
            {
                adsManager.ShowVideoAd();
            }
            // The level loads whether or not an interstitial was shown.
            LoadLevel(levelName);
        }
        //fall das rewarded Video bereit ist und das Level davor noch nit attempted wurde 
        else if (adsManager.rewardVideoIsReady && !((LevelClearance)lcdm.GetLevelClearanceData().levelClearances[levelName]).attempted)
        {
            // Loading is put off until Update sees the reward; if it never comes, the level does
            // not load.
            adsManager.ShowRewardVideoAd();
            rewardedVideoShown = true;
            rewardedVideoLevel = levelName;
        }
        else //else (wenn rewarding video nit kommt , und das level schon mal attempted wurde)
        {
           
            LoadLevel(levelName);
            
        }
    }

    public void loadStory(string storyName)
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(storyName);
    }
}
