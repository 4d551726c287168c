using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Persistent singleton for the player's assets, saved in a binary file after every change.
/// </summary>
public class PlayingDataManager : MonoBehaviour
{
    public static PlayingDataManager pdm;

    public PlayingData playingData;

    private void Awake()
    {
        if (pdm == null)
        {
            DontDestroyOnLoad(this.gameObject);
            pdm = this;
        }
        else if (pdm != this)
        {
            Destroy(this.gameObject);
        }

        // Loaded here because other scripts read it in their Start.
        playingData = GetPlayingData();
    }

    public void AddAsset(string assetName, int amount)
    {
        foreach (GameAsset gameAsset in playingData.gameAssets)
        {
            if (gameAsset.asset == assetName)
            {
                gameAsset.amount += amount;
                SavePlayingData();
                return;
            }
        }

        GameAsset newAsset = new GameAsset();
        newAsset.asset = assetName;
        newAsset.amount = amount;
        playingData.gameAssets.Add(newAsset);
        SavePlayingData();
    }

    /// <summary>
    /// Callers check the balance first.
    /// </summary>
    public void DeductAsset(string assetName, int amount)
    {
        foreach (GameAsset gameAsset in playingData.gameAssets)
        {
            if (gameAsset.asset == assetName)
            {
                gameAsset.amount -= amount;
                break;
            }
        }
        SavePlayingData();
    }

    public void AddGift(Gift gift)
    {
        AddAsset(gift.gameAsset, gift.amount);
    }

    void SavePlayingData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = File.Create(Application.persistentDataPath + "/playingData.dat");
        try
        {
            bf.Serialize(fs, playingData);
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            fs.Close();
        }
    }

    /// <summary>
    /// A missing or unreadable file gives new, empty playing data.
    /// </summary>
    PlayingData GetPlayingData()
    {
        PlayingData pd = null;
        if (File.Exists(Application.persistentDataPath + "/playingData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream fs = File.Open(Application.persistentDataPath + "/playingData.dat", FileMode.Open);
            try
            {
                pd = (PlayingData)bf.Deserialize(fs);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            finally
            {
                fs.Close();
            }
        }

        if (pd == null)
        {
            pd = new PlayingData();
        }
        return pd;
    }
}
