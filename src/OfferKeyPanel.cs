/*
 * Lets the player move keysOnEachOffer keys at a time from the level's offerKeys into
 * keysAvailable. The player can pay for each move by spending 15 diamonds or by watching a reward
 * video. Each frame the diamond button is enabled only while offer keys remain and the player has
 * at least 15 diamonds. The video button is enabled only while offer keys remain and a video is
 * ready. Both paths refresh the count text.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfferKeyPanel : MonoBehaviour
{
    public Text dialogText;

    public Button WatchAdButton;
    public Button BuyByDiamondButton;

    private LevelSpecificDataScript lsd;
    private PlayingDataManager pdm;
    private AdsManager adsManager;

    private bool askedForReward = false;

    // Use this for initialization
    void Start()
    {
        lsd = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();
        pdm = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
        dialogText.text = lsd.offerKeys.ToString() + " x";

        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>();

        // These are the same checks as in Update, so the buttons are already correct before the
        // first frame.
        if (pdm.playingData.getAssetAmount("Diamonds") >= 15 && lsd.offerKeys > 0)
        {
            BuyByDiamondButton.enabled = true;
        }
        else
        {
            BuyByDiamondButton.enabled = false;
        }

        if (adsManager.rewardVideoIsReady && lsd.offerKeys > 0)
        {
            WatchAdButton.enabled = true;
        }
        else
        {
            WatchAdButton.enabled = false;
        }


    }

    // Update is called once per frame
    void Update()
    {
        if (pdm.playingData.getAssetAmount("Diamonds") >= 15 && lsd.offerKeys > 0)
        {
            BuyByDiamondButton.enabled = true;
        }
        else
        {
            BuyByDiamondButton.enabled = false;
        }

        if (adsManager.rewardVideoIsReady && lsd.offerKeys > 0)
        {
            WatchAdButton.enabled = true;
        }
        else
        {
            WatchAdButton.enabled = false;
        }

        // The reward is applied once per request. With offerKeys 6, keysOnEachOffer 3 and
        // keysAvailable 1, it leaves 4 keys available, 3 still offered, and the text "3 x".
        if (askedForReward && adsManager.rewardPlayer)
        {
            askedForReward = false;
            lsd.keysAvailable += lsd.keysOnEachOffer;
            lsd.offerKeys -= lsd.keysOnEachOffer;
            dialogText.text = lsd.offerKeys.ToString() + " x";
        }
    }

    public void ShowRewardVideoAd()
    {
        adsManager.ShowRewardVideoAd();
        askedForReward = true;
    }

    public void BuyByDiamonds()
    {
        lsd.keysAvailable += lsd.keysOnEachOffer;
        lsd.offerKeys -= lsd.keysOnEachOffer;
        pdm.DeductAsset("Diamonds", 15);
        dialogText.text = lsd.offerKeys.ToString() + " x";

    }
}
