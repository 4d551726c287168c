/*
 * Decides once per calendar day whether the daily gift is still available, keeping the last gift
 * date in a binary file under the persistent data path. Start reloads the date, and so does every
 * Update until the gift counts as given. GetGift stamps today's date and draws a random power gift
 * from the GiftsManager found by tag.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class DailyGiftManager : MonoBehaviour
{
    public static DailyGiftManager dgm;

    public bool isGiftGiven;

    private void Awake()
    {
        if(dgm == null)
        {
            DontDestroyOnLoad(this.gameObject);
            dgm = this;
        }else if(dgm != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    void Init()
    {
        isGiftGiven = GetIsGiftGiven();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isGiftGiven)
        {
            // Polls the file each frame until the stored date matches today, for example after
            // GetGift saves one.
            isGiftGiven = GetIsGiftGiven();
        }
    }

    private bool GetIsGiftGiven()
    {
        DailyGift dg = null;

        try
        {
            dg = GetDailyGift();
        }
        catch (System.Exception e)
        {
            MyLog.Write("problem is here " + e.Message);
        }
        
        if (dg == null)
        {
            // A missing or unreadable file is replaced by one holding the default DateTime, far in
            // the past, so the gift counts as not given.
            dg = new DailyGift();
            dg.giftGivenDate = new System.DateTime();
            SaveDailyGift(dg);
        }

        // TimeSpan text has a day part only when whole days differ. The same date gives
        // "00:00:00", one piece, so the gift is given; yesterday gives "1.00:00:00", two pieces,
        // so it is not.
        string[] days = System.DateTime.Now.Date.Subtract(dg.giftGivenDate.Date).ToString().Split('.');

        if (days.Length > 1)
        {
            return false;
        }

        return true;

    }

    public void SaveDailyGift(DailyGift dailyGift)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates the file, so each save replaces the previous record.
        FileStream fs = File.Create(Application.persistentDataPath + "/dailyGift.dat");

        try
        {
            bf.Serialize(fs, dailyGift);
        }
        catch (System.Runtime.Serialization.SerializationException e)
        {
            Debug.Log(e.Message);
        }
        finally
        {
            fs.Close();
        }
    }

    public DailyGift GetDailyGift()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = null;

        try
        {
            fs = File.Open(Application.persistentDataPath + "/dailyGift.dat", FileMode.Open);
        }catch(FileNotFoundException e)
        {
            MyLog.Write(e.Message);
        }
        

        DailyGift dg = null;

        // fs stays null when the file is missing, and the method then returns null.
        if(fs != null)
        {
            try
            {
                dg = (DailyGift)bf.Deserialize(fs);

            }
            catch (System.Runtime.Serialization.SerializationException e)
            {
                MyLog.Write(e.Message);
            }
            
            fs.Close();
        }

        return dg;


    }

    public Gift GetGift()
    {
        DailyGift dg = new DailyGift();
        dg.giftGivenDate = System.DateTime.Now;
        SaveDailyGift(dg);

        GameObject giftManager = GameObject.FindGameObjectWithTag("GiftsManager");
        return giftManager.GetComponent<GiftsManager>().GetSinglePowerGift();
    }

}

[System.Serializable]
public class DailyGift
{
    public System.DateTime giftGivenDate;


}
