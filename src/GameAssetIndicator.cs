/*
 * Shows or hides a panel telling the player how many of a chosen asset they own, reading amounts
 * from PlayingDataManager; assetNames and assetSprites are parallel lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAssetIndicator : MonoBehaviour
{

    public GameObject indicatorPanel;
    Text indicatorText;
    Image indicatorImage;
    public List<string> assetNames = new List<string>();
    public List<Sprite> assetSprites = new List<Sprite>();

    PlayingDataManager playingDataManager;

    // Use this for initialization
    void Start()
    {
        playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();

        // The panel's first child must hold the Text and its second the Image.
        indicatorText = indicatorPanel.transform.GetChild(0).GetComponent<Text>();
        indicatorImage = indicatorPanel.transform.GetChild(1).GetComponent<Image>();


    }

    public void showIndicator(int index)
    {
        // Index 0 hides the panel; index n uses entry n-1, so 2 reads assetNames[1].
        if (index > 0)
        {
            indicatorPanel.SetActive(true);

            indicatorText.text = "You have " + playingDataManager.playingData.getAssetAmount(assetNames[index - 1]).ToString() + " X ";
            indicatorImage.sprite = assetSprites[index - 1];

        }
        else
        {
            indicatorPanel.SetActive(false);
        }

    }
}
