/*
 * Runs the shop's confirm-and-pay flow. RequestAssetPurchase checks the player's balance in the
 * item's currency, opens a dialog and, when the item is affordable, stores the purchase as
 * pending. OkClicked then adds the item and deducts the price through PlayingDataManager before
 * returning to shop panel 0, while CancleClicked just closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseExecution : MonoBehaviour
{

    public Sprite rabbitSadFace;
    public Sprite rabbitHappyFace;

    public GameObject dialogBox;
    public GameObject blockingScreen;

    PlayingDataManager playingDataManager;

    string assetName;
    int amount;
    string currency;
    int value;

    bool canExecutePurchase;

    // Use this for initialization
    void Start()
    {
        playingDataManager = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RequestAssetPurchase(AssetPurchaseButton buttonData)
    {

        PlayingData pd = playingDataManager.playingData;

        // Only "Coins" and "Diamonds" are handled; any other currency opens no dialog.
        if (buttonData.currency == "Coins")
        {
            Debug.Log(pd.getAssetAmount("Coins") + " -- " + buttonData.value);

            // Example: 100 coins against a price of 60 passes, so the pending purchase is
            // recorded; 40 coins would show the sad dialog and clear the pending flag.
            if (pd.getAssetAmount("Coins") >= buttonData.value)
            {
                ShowDialogBox("Confirm Purchase",true);
                RegisterPurchase(buttonData.assetName, buttonData.amount, buttonData.currency, buttonData.value);


            }
            else
            {
                ShowDialogBox("Sorry You dont have enough coins",false);
                canExecutePurchase = false;
            }




        }
        else if (buttonData.currency == "Diamonds")
        {
            if (pd.getAssetAmount("Diamonds") >= buttonData.value)
            {
               ShowDialogBox("Confirm Purchase",true);
               RegisterPurchase(buttonData.assetName, buttonData.amount, buttonData.currency, buttonData.value);


            }
            else
            {
                ShowDialogBox("Sorry you dont have enough diamonds",false);
                canExecutePurchase = false;

            }




        }



    }

    void RegisterPurchase(string assetName, int amount, string currency, int value)
    {
        this.assetName = assetName;
        this.amount = amount;
        this.currency = currency;
        this.value = value;

        this.canExecutePurchase = true;
    }

    public void ShowDialogBox(string msg,bool happy)
    {
        dialogBox.SetActive(true);

        blockingScreen.SetActive(true);

        // happy picks both the face sprite and the body text; children 1 and 2 of the dialog must
        // hold the Image and the Text.
        if (happy)
        {
            dialogBox.transform.GetChild(1).GetComponent<Image>().sprite = rabbitHappyFace;
            dialogBox.transform.GetChild(2).GetComponent<Text>().text = "Confirm Purchase";
        }
        else
        {
            dialogBox.transform.GetChild(1).GetComponent<Image>().sprite = rabbitSadFace;
            dialogBox.transform.GetChild(2).GetComponent<Text>().text = "Sorry !!!";

        }

    }

    public void RemoveDialogBox()
    {
        dialogBox.SetActive(false);

        blockingScreen.SetActive(false);
    }

    public void OkClicked()
    {
        if (canExecutePurchase)
        {

            // The asset is added before the currency is deducted, and both use the values saved by
            // RegisterPurchase.
            playingDataManager.AddAsset(assetName, amount);
            playingDataManager.DeductAsset(currency, value);

        }

        RemoveDialogBox();

        // A ShoppingPanelScript must sit on this same object.
        this.gameObject.GetComponent<ShoppingPanelScript>().ShowPanel(0);

    }

    public void CancleClicked()
    {
        RemoveDialogBox();
    }
}
