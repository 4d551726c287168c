using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{

    public Text coins;
    public Text diamonds;
    private PlayingDataManager playingDataManager;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged PlayingDataManager in the scene.
        playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the amounts follow playingData with no change event.
        coins.text = playingDataManager.playingData.getAssetAmount("Coins").ToString();
        diamonds.text = playingDataManager.playingData.getAssetAmount("Diamonds").ToString();
    }
}
