/*
 * Runs the episodes screen: panel switching, scene loading and a daily gift offered for watching a
 * rewarded ad. Start locates the managers by tag and opens the claim panel when the gift is still
 * ungiven and an ad is ready. ShowRewardVideo starts the ad and sets askedReward. Update waits for
 * the ads manager to report a reward, grants the gift through PlayingDataManager and replaces the
 * claim panel with the presentation panel. The presentation panel's open animation later hides it
 * through the wait flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;


public class EpisodesScreenScript : MonoBehaviour
{

    public GameObject[] allPanels;
    public GameObject ClaimDailyGiftPanel;
    public GameObject PresentDailyGiftPanel;
    private bool rewardPlayer;
    private bool askedReward;
    private DailyGiftManager dailyGM;
    private AdsManager adsManager;
    private PlayingDataManager playingDataManager;
    private PlayerDataManager playerDataManager;
    private bool wait;
    // Start is called before the first frame update
    void Start()
    {
        allPanels[0].SetActive(true);
        dailyGM = GameObject.FindWithTag("DailyGiftManager").GetComponent<DailyGiftManager>();
        adsManager = GameObject.FindWithTag("AdsManager").GetComponent<AdsManager>();
        playingDataManager = GameObject.FindWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
        playerDataManager = GameObject.FindWithTag("PlayerDataManager").GetComponent<PlayerDataManager>();

        if (dailyGM.isGiftGiven == false && adsManager.rewardVideoIsReady)
        {
            ClaimDailyGiftPanel.SetActive(true);
        }

        rewardPlayer = false;
        askedReward = false;
        wait = false;
        GameObject bgMusic = GameObject.FindGameObjectWithTag("BackgroundMusic");
        if (bgMusic != null && bgMusic.GetComponent<BackgroundMusicContrller>().isMenuSoundPlaying() == false)
        {
            bgMusic.GetComponent<BackgroundMusicContrller>().PlayMenuSound();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Forget the reward request once the daily gift panel is closed
        if (ClaimDailyGiftPanel.active == false)
        {
            // A reward that arrives after the claim panel was closed is not granted here, because
            // the request is dropped first.
            askedReward = false;
        }
        

        if (askedReward && adsManager.rewardPlayer)
        {
            // Clearing the ads manager flag consumes the reward, so it is granted only once.
            askedReward = false;
            rewardPlayer = true;
            adsManager.rewardPlayer = false;
        }

        if (rewardPlayer)
        {
           
            rewardPlayer = false;
            Gift gift = dailyGM.GetGift();
            playingDataManager.AddGift(gift);
            // Closing the claim panel here also clears askedReward on the next frame, through the
            // check above.
            CloseDailyGiftPanel();
            ShowPresentDailyGiftPanel(gift);
        }

        if (wait)
        {
            // Once set, wait stays true until Start runs again, so the presentation panel is
            // forced hidden on every later frame.
            PresentDailyGiftPanel.SetActive(false);
        }

    }




    /// <summary>
    /// Every listed panel is hidden before the given one is shown, so the given panel may also come
    /// from outside allPanels.
    /// </summary>
    public void ShowPanel(GameObject panel)
    {
        foreach (GameObject singlePanel in allPanels)
        {
            singlePanel.SetActive(false);
        }
        panel.SetActive(true);
    }
    public void LoadEpisodePanel(string episodeLevels)
    {
        // Requires a GeneralPanelActivation on this object; the loading panel is shown before the
        // scene load starts.
        gameObject.GetComponent<GeneralPanelActivation>().ShowLoadingPanel();
        SceneManager.LoadScene(episodeLevels);
    }

    public void CloseDailyGiftPanel()
    {
        ClaimDailyGiftPanel.SetActive(false);
    }

    public void ShowRewardVideo()
    {
        adsManager.ShowRewardVideoAd();
        askedReward = true;
    }

    public void ShowPresentDailyGiftPanel(Gift gift)
    {
        PresentDailyGiftPanel.SetActive(true);
          
        GameObject giftImage = PresentDailyGiftPanel.transform.GetChild(0).transform.GetChild(0).gameObject;
        giftImage.GetComponent<Image>().sprite = gift.assetImage;
        GameObject giftAmount = PresentDailyGiftPanel.transform.GetChild(0).transform.GetChild(1).gameObject;
        // Layout: child 0 of the panel holds the gift Image at its child 0 and the count Text at
        // its child 1. An amount of 3 shows as "3 x".
        giftAmount.GetComponent<Text>().text = gift.amount.ToString() + " x";
       
    }


    public void OpenDailyGift()
    {
        //Animation Trigger aktivieren 
        GameObject giftAnimation = PresentDailyGiftPanel.transform.GetChild(1).gameObject;
        giftAnimation.GetComponent<Animator>().SetTrigger("openGift");
        PresentDailyGiftPanel.transform.GetChild(0).gameObject.SetActive(true);
        // Three seconds after the open animation is triggered, wait flips and Update hides the
        // presentation panel.
        StartCoroutine(WaitForSeconds(3f));
    }


    IEnumerator WaitForSeconds(float seconds)
    {
        // The new expression resolves to Unity's WaitForSeconds type, not to this method.
        yield return new WaitForSeconds(seconds);
        wait = true;
        yield break;
    }
}
