using UnityEngine;
using UnityEngine.UI;

public class GiftPresentingPanel : MonoBehaviour
{
    public GameObject giftImage;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Replaces only the sprite. The Image component must sit on giftImage itself.
    /// </summary>
    public void SetGiftImage(Gift gift)
    {
        giftImage.GetComponent<Image>().sprite = gift.assetImage;
    }
}
