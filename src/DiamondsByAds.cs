/*
 * Drives a button that plays a rewarded video and grants 5 diamonds once AdsManager reports the
 * video finished; the button is enabled only while AdsManager says a rewarded video is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsByAds : MonoBehaviour
{

    AdsManager adsManager;
    bool isRewardAsked;

    Button button;

    PlayingDataManager pdm;


    // Use this for initialization
    void Start()
    {
        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>();
        button = this.gameObject.GetComponent<Button>();

        pdm = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (adsManager.rewardVideoIsReady)
        {
            button.enabled = true;
        }
        else
        {
            button.enabled = false;
        }

        // isRewardAsked is cleared on the first grant, so one request yields one payout.
        if (isRewardAsked && adsManager.rewardPlayer)
        {
            isRewardAsked = false;
            pdm.AddAsset("Diamonds", 5);

        }
    }

    public void ShowRewardedVideoAd()
    {
        if (adsManager.rewardVideoIsReady)
        {
            adsManager.ShowRewardVideoAd();
            isRewardAsked = true;
        }
    }
}
