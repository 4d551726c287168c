/// <summary>
/// One of the player's assets, such as "Coins", "Diamonds" or "Landmine", and how many are owned.
/// </summary>
[System.Serializable]
public class GameAsset
{
    public string asset;
    public int amount;
}
