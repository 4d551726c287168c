/*
 * Holds one shop item's data: the asset, its amount, the currency and the price, which
 * PurchaseExecution reads.
 */
using UnityEngine;

public class AssetPurchaseButton : MonoBehaviour
{

    public string assetName;
    public int amount;
    public string currency;
    public int value;

}
