/*
 * Offers a rewarded video in exchange for a power gift, once per level. The button starts enabled
 * only if a reward video is ready and the level's isGiftGiven flag is false. A click plays the ad
 * and sets askedForGift. Once the AdsManager reports rewardPlayer, Update marks the gift given,
 * disables the button, takes a single power gift, shows it in the gift panel and adds it to the
 * player's data. It then closes the offer panel and resumes the game.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OfferAdButton : MonoBehaviour
{
    public GameObject parentPanel;
    private AdsManager adsManager;
    private GameObject levelSpecificData;
    private bool askedForGift;

    void Start()
    {
        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>();
        levelSpecificData = GameObject.FindGameObjectWithTag("LevelSpecificData");

        if (adsManager.rewardVideoIsReady && !levelSpecificData.GetComponent<LevelSpecificDataScript>().isGiftGiven)
        {
            EnableButton();
        }
        else
        {
            DisbleButton();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (askedForGift && adsManager.rewardPlayer)
        {

            levelSpecificData.GetComponent<LevelSpecificDataScript>().isGiftGiven = true;
            DisbleButton();
            Gift gift = GameObject.FindGameObjectWithTag("GiftsManager").GetComponent<GiftsManager>().GetSinglePowerGift();
            parentPanel.GetComponent<LevelPanelScript>().ShowGiftPresentingPanel(gift);
            GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>().AddGift(gift);
            parentPanel.GetComponent<LevelPanelScript>().RemoveLevelOfferPanel();
            GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>().ResumeGame();


            // Cleared at the end so that one request applies its reward only once.
            askedForGift = false;
        }
    }

    public void ShowRewardedVideo()
    {
        adsManager.ShowRewardVideoAd();
        askedForGift = true;
    }

    private void DisbleButton()
    {
        this.gameObject.GetComponent<Button>().enabled = false;
        // Half-transparent white greys the button out, and EnableButton restores full alpha.
        Color inputAvailable = new Color();
        inputAvailable = Color.white;
        inputAvailable.a = 0.5f;
        this.gameObject.GetComponent<Button>().image.color = inputAvailable;
    }

    private void EnableButton()
    {
        this.gameObject.GetComponent<Button>().enabled = true;
        Color inputAvailable = new Color();
        inputAvailable = Color.white;
        inputAvailable.a = 1.0f;
        this.gameObject.GetComponent<Button>().image.color = inputAvailable;
    }


}
