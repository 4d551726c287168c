/*
 * A serializable list of owned game assets, with a lookup of an asset's amount by name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayingData
{
    public List<GameAsset> gameAssets = new List<GameAsset>();


    public int getAssetAmount(string assetName)
    {
        int res = 0;

        foreach(GameAsset g in gameAssets)
        {
            if (g.asset.Equals(assetName))
            {
                // The first match wins; a name that is absent yields 0.
                res = g.amount;
                break;
            }
        }

        return res;
    }


    
}
