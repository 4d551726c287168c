/*
 * Drives the in-level panels for pause, fail, success, level offer, gift and offer keys, plus the
 * tutorial panel. Start finds the GamePlayManager, AdsManager and music controller by tag, shows a
 * video ad if the AdsManager asks for one, and starts the gameplay music. Timed waits run as
 * coroutines that only set doneWaiting. The next Update then closes the gift panel or, after the
 * offer-key panel, resumes the game. Update also opens the tutorial panel whenever the level data
 * lists pending tutorials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelPanelScript : MonoBehaviour
{
    public GameObject loadingPanel;
    public GameObject pauseMenu;
    public GameObject levelFailMenu;
    public GameObject levelOfferPanel;
    public GameObject giftPresentingPanel;
    public GameObject offerKeyPanel;
    public GameObject levelSuccessPanel;
    private GamePlayManager gamePlayManager;
    private AdsManager adsManager;
    private BackgroundMusicContrller musicC;

    public GameObject tutorialPanel;
    /// <summary>
    /// Set by the Wait coroutine and reset by the next Update, so each finished wait triggers
    /// exactly one follow-up action.
    /// </summary>
    private bool doneWaiting = false;
    /// <summary>
    /// Marks that the offer-key panel was closed, so the next finished wait resumes the game.
    /// </summary>
    private bool returnFromOfferKey = false;

    // Use this for initialization
    void Start()
    {
        gamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>();
        musicC = GameObject.FindGameObjectWithTag("BackgroundMusic").GetComponent<BackgroundMusicContrller>();

        if (adsManager.shouldShowVideoAd)
        {
            adsManager.ShowVideoAd();
        }

        musicC.PlayGamePlayMusic();
    }

    // Update is called once per frame
    void Update()
    {
        if (doneWaiting)
        {
            // The gift panel takes precedence. If it is open while returnFromOfferKey is set, only
            // the panel closes this time, and the flag stays set until a later wait finishes.
            if (giftPresentingPanel.active)
            {
                giftPresentingPanel.active = false;
            }
            else if (returnFromOfferKey)
            {
                returnFromOfferKey = false;
                gamePlayManager.ResumeGame();
            }
            doneWaiting = false;
        }

        // Pending tutorials are handed to the TutorialPanel, and the level's list is then replaced
        // with a new empty one. The Count check therefore fails from the next frame on, and the
        // panel is not reopened.
        if (GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>().tutorialsToShow.Count > 0)
        {
            if (!tutorialPanel.active)
            {
                Debug.Log("tutorialPanel should open");
                gamePlayManager.PauseGame();
                GameObject.FindGameObjectWithTag("MainPanel").active = false;
                tutorialPanel.GetComponent<TutorialPanel>().tutorialIndexes = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>().tutorialsToShow;
                GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>().tutorialsToShow = new List<int>();
                tutorialPanel.active = true;
            }
        }
    }

    public void ShowPauseMenu()
    {
        pauseMenu.active = true;
    }

    public void BackToGameFromPauseMenu()
    {
        pauseMenu.active = false;
    }

    public void ShowLevelMenu(string levelMenuName)
    {
        loadingPanel.active = true;
        SceneManager.LoadScene(levelMenuName);
    }

    public void ReloadThisLevel()
    {
        // Reloads the level by passing the name of the currently loaded scene to the LevelLoader
        // on this same object.
        this.gameObject.GetComponent<LevelLoader>().LoadLevel(Application.loadedLevelName);
    }

    public void ShowLevelFailPanel()
    {
        // The guard stops repeated calls from hiding the child again and restarting the fail
        // music.
        if (!levelFailMenu.active)
        {
            this.gameObject.transform.GetChild(0).gameObject.active = false;
            levelFailMenu.SetActive(true);
            musicC.PlayFailMusic();
        }

    }

    public void LoadNextLevel()
    {
        // "none" stands for no next level, and in that case nothing is loaded.
        if (gamePlayManager.nextLevelName != "none")
        {
            this.gameObject.GetComponent<LevelLoader>().LoadLevel(gamePlayManager.nextLevelName);
        }
    }
    public void LoadNextLevelAfterRewardedVideo()
    {
        this.gameObject.GetComponent<LevelLoader>().LoadLevelAfterRewardedVideo(gamePlayManager.nextLevelName);

    }

    public void ShowLevelOfferPanel()
    {
        levelOfferPanel.active = true;
    }

    public void RemoveLevelOfferPanel()
    {
        levelOfferPanel.active = false;
    }

    public void ShowGiftPresentingPanel(Gift gift)
    {
        giftPresentingPanel.GetComponent<GiftPresentingPanel>().SetGiftImage(gift);
        giftPresentingPanel.active = true;

        doneWaiting = false;
        // Starts a three-second wait, and when it ends Update closes the gift panel.
        StartCoroutine(Wait(3));
    }

    IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        doneWaiting = true;
    }

    public void ShowOfferKeyPanel()
    {
        offerKeyPanel.active = true;
        gamePlayManager.PauseGame();
    }

    public void RemoveOfferKeyPanel()
    {
        offerKeyPanel.active = false;
        // The flag is set just after the half-second wait starts, which still comes before the
        // coroutine can finish its delay. When the wait ends, Update resumes the game unless the
        // gift panel is open.
        StartCoroutine(Wait(0.5f));
        returnFromOfferKey = true;
    }

    public void ShowLevelSuccessPanel(Gift sureGift, Gift giftOnSuccess)
    {
        if (!levelSuccessPanel.active)
        {
            // Child 3 of the success panel shows the sure gift, with the image in its child 0 and
            // the amount text in its child 1. An amount of 2, for example, reads "2 X ". Child 4
            // shows the optional success gift the same way and is hidden when giftOnSuccess is
            // null.
            levelSuccessPanel.transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = sureGift.assetImage;
            levelSuccessPanel.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = sureGift.amount.ToString() + " X ";
            if (giftOnSuccess != null)
            {
                levelSuccessPanel.transform.GetChild(4).gameObject.active = true;
                levelSuccessPanel.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = giftOnSuccess.assetImage;
                levelSuccessPanel.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = giftOnSuccess.amount.ToString() + " X ";
            }
            else
            {
                levelSuccessPanel.transform.GetChild(4).gameObject.active = false;
            }
            levelSuccessPanel.SetActive(true);
            musicC.PlaySuccessMusic();
        }

    }

    public void RemoveLevelSuccessPanel()
    {
        levelSuccessPanel.active = false;
    }

    public void PauseGame()
    {
        gamePlayManager.PauseGame();
    }

    public void ResumeGame()
    {
        gamePlayManager.ResumeGame();
    }

}
