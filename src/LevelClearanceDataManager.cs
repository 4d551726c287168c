/*
 * Keeps per-level clear and attempt flags in a binary file under the persistent data path, as a
 * SortedList keyed by level id. Awake makes the object a singleton that survives scene loads and
 * seeds the file with the first level when the file does not exist. Save overwrites the whole file
 * and Get reads it back.
 */
using System.Collections;
using System.Collections.Generic;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using UnityEngine;


public class LevelClearanceDataManager : MonoBehaviour
{

    // create data file if not created already
    // this has to be done carefully

    public static LevelClearanceDataManager lcdm;

    private void Awake()
    {
        // Singleton....
        if (lcdm == null)
        {
            DontDestroyOnLoad(this.gameObject);
            lcdm = this;
        }else if(lcdm != null)
        {
            Destroy(this.gameObject);
        }


        // create data file if not existed
        if (!File.Exists(Application.persistentDataPath + "/levelClearance.dat"))
        {
            // First level open...
            LevelClearanceData levelClearanceData = new LevelClearanceData();

            // This runs only when no file exists, so saved progress is not overwritten here; the
            // seed holds just the first level, not attempted and not cleared.
            levelClearanceData.levelClearances = new SortedList();

            LevelClearance lc = new LevelClearance();
            lc.success = false;
            lc.attempted = false;

            levelClearanceData.levelClearances.Add("E0101L01", lc);

            SaveLevelClearanceData(levelClearanceData);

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


    public void SaveLevelClearanceData(LevelClearanceData levelClearanceData)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates the file, so callers must pass the full data set, not just the
        // changed levels.
        FileStream fs = File.Create(Application.persistentDataPath + "/levelClearance.dat");

        try
        {
            bf.Serialize(fs, levelClearanceData );
        }catch(System.Exception e){
            Debug.Log(e.Message);
        }
        finally
        {
            fs.Close();
        }
    }

    public LevelClearanceData GetLevelClearanceData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream fs = null;


        LevelClearanceData lcd = null;


        // Any failure, from a missing file to unreadable data, is logged and yields null; the
        // finally block closes the stream if it was opened.
        try
        {
            fs = File.Open(Application.persistentDataPath + "/levelClearance.dat", FileMode.Open);
            lcd = (LevelClearanceData)bf.Deserialize(fs);
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }

        finally
        {
            if (fs != null)
            {
                fs.Close();
            }
        }


        return lcd;

    }



}

[System.Serializable]
public class LevelClearanceData
{
    public SortedList levelClearances;
}

[System.Serializable]
public class LevelClearance
{
    public bool success;
    public bool attempted;
}
