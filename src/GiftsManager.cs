/*
 * A singleton that survives scene loads and holds designer-set gift definitions, from which
 * GetSinglePowerGift picks one of four power gifts at random with a random amount.
 */
using UnityEngine;

public class GiftsManager : MonoBehaviour
{
    // Singleton

    public static GiftsManager giftManager;

    public Gift diamonds;
    public int[] diamondCounts;

    public Gift coins;
    public int[] coinCounts;

    public Gift powerProtectorX;
    public int[] powerProtectorXCounts;

    public Gift landmine;
    public int[] landmineCounts;

    public Gift magicEscape;
    public int[] magicEscapeCounts;

    public Gift magicPotion;
    public int[] magicPotionCount;

    private void Awake()
    {
        if (giftManager == null)
        {
            giftManager = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (giftManager != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public Gift GetSinglePowerGift()
    {
        System.Random random = new System.Random();
        // Next(4) yields 0 to 3, so every branch below assigns a gift; diamonds and coins are not
        // chosen here.
        int val = random.Next(4);

        Gift gift = null;

        if (val == 0)
        {
            gift = powerProtectorX;
        }
        else if (val == 1)
        {
            gift = magicPotion;
        }
        else if (val == 2)
        {
            gift = landmine;

        }
        else if (val == 3)
        {
            gift = magicEscape;
        }

        // Next(1, 3) yields 1 or 2. The returned Gift is the field's own object, so this amount
        // also stays on that field until the next draw.
        gift.amount = random.Next(1, 3);

        return gift;

    }
}

[System.Serializable]
public class Gift
{

    public string gameAsset;
    public int amount;
    public Sprite assetImage;

}
