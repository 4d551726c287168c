/*
 * When it starts, shows the level's sure gift image and its amount, formatted like "3 X ", from
 * the LevelSpecificData object. The display is not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class SureGiftScript : MonoBehaviour
{

    private LevelSpecificDataScript levelSpecificData;
    public Image giftImage;
    public Text giftAmount;


    // Use this for initialization
    void Start()
    {
        levelSpecificData = GameObject.FindGameObjectWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();


        giftImage.sprite = levelSpecificData.sureGift.assetImage;
        giftAmount.text = levelSpecificData.sureGift.amount.ToString() + " X ";
    }

    // Update is called once per frame
    void Update()
    {

    }
}
