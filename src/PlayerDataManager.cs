/*
 * Tracks when the player last opened the game and how many days in a row they have played, stored
 * in a binary file under the persistent data path. On Start, SetLastPlayed loads the record,
 * updates the dates and the streak and saves it, and then the record is reloaded into pD. Each
 * Fire1 release reloads it again.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;

public class PlayerDataManager : MonoBehaviour
{
    public static PlayerDataManager pdm;

    public string lastPlayed;
    public string prevPlayed;

    public PlayerData pD;
   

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

    }

    // Use this for initialization
    void Start()
    {
        Init();
        lastPlayed = pD.lastPlayed.ToString();
        prevPlayed = pD.prevLastPlayed.ToString();
    }

    void Init()
    {
        SetLastPlayed(System.DateTime.Now);
        pD = GetPlayerData();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            pD = GetPlayerData();
        }
    }

    public void SavePlayerData(PlayerData playerData)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = File.Create(Application.persistentDataPath + "/playerData.dat");
        try
        {
            bf.Serialize(fs, playerData);
        }catch (SerializationException e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            fs.Close();
        }

    }

    public PlayerData GetPlayerData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = null;

        try
        {
            fs = File.Open(Application.persistentDataPath + "/playerData.dat", FileMode.Open);
        }
        catch(FileNotFoundException e)
        {
            Debug.Log("sorry file is not there buddy " + e.Message);
        }
        

        PlayerData pd = null;

        // fs stays null when the file is missing, so null is returned, which SetLastPlayed treats
        // as a first launch.
        if (fs != null)
        {
            try
            {
                pd = (PlayerData)bf.Deserialize(fs);
            }
            catch(SerializationException e)
            {
                Debug.Log(e.Message);
            }

        }
            


        if (fs != null)
        {
            fs.Close();
        }

        return pd;


    }


    public void SetLastPlayed(System.DateTime time)
    {
        PlayerData pd = null;

        try
        {
            pd = GetPlayerData();

        }
        catch (System.Exception)
        {
            MyLog.Write("problem was here player data manager");
        }
            


        if (pd == null)
        {
            // meaning first time open
            pd = new PlayerData();
            pd.prevLastPlayed = new System.DateTime();

        }
        else
        {
            // prevLastPlayed moves only when the day changes, so reopening on the same date keeps
            // the previous day for the streak check.
            string[] days = time.Date.Subtract(pd.lastPlayed.Date).ToString().Split('.');
            if (days.Length > 1)
            {
                pd.prevLastPlayed = pd.lastPlayed;
            }
        }

        // The earlier lastPlayed is kept so PlayedAreadyToday can tell whether this date was
        // already counted.
        System.DateTime prevLastPlayed = pd.lastPlayed;
        pd.lastPlayed = time;


        // here I want to update daysInRow variable

        if (IsPlayedLastDay(pd) && !PlayedAreadyToday(pd, prevLastPlayed))
        {
            // Example: with the stored lastPlayed yesterday and now today, prevLastPlayed becomes
            // yesterday, the gap is 1 day and the earlier date differs, so daysInRow rises by one.
            // A second launch the same day leaves it unchanged, and a 3-day gap resets it to 0.
            pd.daysInRow++;
        }else if(!IsPlayedLastDay(pd))
        {
            pd.daysInRow = 0;
        }


        SavePlayerData(pd);

    }

    public bool IsPlayedLastDay(PlayerData playerData)
    {
        if (playerData != null)
        {
            // TimeSpan text starts with the whole-day count when the days differ, so "1.00:00:00"
            // parses to 1 and counts as consecutive.
            string[] days = playerData.lastPlayed.Date.Subtract(playerData.prevLastPlayed.Date).ToString().Split('.');
            if (int.Parse(days[0]) > 1)
                return false;

            

            return true;
        }

        return false;
    }

    public bool PlayedAreadyToday(PlayerData pdata,System.DateTime lastPlayed)
    {
        if (pdata.lastPlayed.Date.Equals(lastPlayed.Date))
            return true;


        return false;
    }



}

[System.Serializable]
public class PlayerData
{

    public System.DateTime lastPlayed;
    public System.DateTime prevLastPlayed;
    public int daysInRow;
}
