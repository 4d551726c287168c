/*
 * Wraps Unity Ads in a singleton that survives scene loads. Update polls placement readiness into
 * public flags and counts level loads to raise a one-frame request for a video ad. The show
 * callback turns a rewarded-video result into a reward flag. Other scripts read the flags and call
 * the Show methods, and level scripts feed the counter through IncNumOfLevelLoads and
 * SetIsSuccessLevelLoad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager am;

    public bool rewardPlayer;
    public bool rewardVideoIsReady;
    public bool interstitialIsReady;

    public bool shouldShowVideoAd;

    int numOfLevelLoads;
    bool isSuccessLevelLoad;

    private void Awake()
    {
        // Singleton...

        if (am == null)
        {
            // Only the first instance survives scene loads; later copies destroy themselves, so am
            // keeps pointing at one object.
            DontDestroyOnLoad(this.gameObject);
            am = this;
        }
        else if (am != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        string placeId = "rewardedVideo";
        // These readiness results are discarded; Update is where the flags get set.
        Advertisement.IsReady(placeId);
        Advertisement.IsReady("video");
        Advertisement.IsReady("interstitial");

        rewardPlayer = false;
        rewardVideoIsReady = false;
        interstitialIsReady = false;
        isSuccessLevelLoad = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flags latch: Update sets them true but not back to false, and only Start clears
        // them.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            rewardVideoIsReady = true;

        }

        if (Advertisement.IsReady("interstitial"))
        {
            interstitialIsReady = true;
        }

        // The threshold depends on the last outcome: 3 loads after a success, 4 after a failure.
        // Example: three increments with success true give 3 > 2, so the flag rises and the
        // counter resets, and the next Update clears the flag again.
        if ((numOfLevelLoads > 2 && isSuccessLevelLoad) || (numOfLevelLoads > 3 && !isSuccessLevelLoad))
        {
            shouldShowVideoAd = true;
            numOfLevelLoads = 0;
        }
        else
        {
            shouldShowVideoAd = false;
        }
    }

    public void ShowRewardVideoAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {

            var options = new ShowOptions { resultCallback = handleShow };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Runs for any result, including skipped or failed; only a finished video rewards the player.
    /// </summary>
    void handleShow(ShowResult result)
    {
        rewardPlayer = result == ShowResult.Finished;
        // Watching a rewarded video also restarts the level-load count, which delays the next
        // forced video.
        numOfLevelLoads = 0;
        shouldShowVideoAd = false;
    }

    public void ShowVideoAd()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
        else if (Advertisement.IsReady("interstitial"))
        {
            Advertisement.Show("interstitial");
        }
    }

    public void ShowInterstitialAd()
    {
        if (Advertisement.IsReady("interstitial"))
        {
            Advertisement.Show("interstitial");
        }
    }

    public void IncNumOfLevelLoads()
    {
        numOfLevelLoads++;
    }

    public void SetIsSuccessLevelLoad(bool val)
    {
        isSuccessLevelLoad = val;
    }

}
