using UnityEngine;

/// <summary>
/// UI buttons forwarding diamond-pack purchases to the IAPManager object tagged "IAPManager".
/// </summary>
public class DiamondsPurchase : MonoBehaviour
{
    IAPManager iapManager;
    // Start is called before the first frame update
    void Start()
    {
        // An IAPManager-tagged object must exist at start, or later purchases fail on a null
        // reference.
        iapManager = GameObject.FindGameObjectWithTag("IAPManager").GetComponent<IAPManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BuyDiamonds80()
    {
        iapManager.BuyDiamonds80();
    }

    public void BuyDiamonds250()
    {
        iapManager.BuyDiamonds250();
    }

    public void BuyDiamonds550()
    {
        iapManager.BuyDiamonds550();
    }
}
