/*
 * Deletes the three save files in the persistent data folder, blocking until each one is gone.
 */
using UnityEngine;

public class FileDel : MonoBehaviour
{
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void DeleteFiles()
    {

        string[] files = new string[3] { Application.persistentDataPath + "/dailyGift.dat", Application.persistentDataPath + "/playerData.dat", Application.persistentDataPath + "/playingData.dat" };
        bool deleted = false;
        foreach (string path in files)
        {
            DeleteFile(path);
            // Spins on the calling thread until File.Exists reports the file gone, so the method
            // does not return before each deletion is visible.
            while (!deleted)
            {
                if (!System.IO.File.Exists(path))
                {
                    deleted = true;
                }
            }
            deleted = false;
        }
        }

    public void DeleteFile(string filePath)
    {
        try
        {

            System.IO.File.Delete(filePath);

        }
        catch (System.IO.FileNotFoundException e)
        {
            Debug.Log(e.Message);
        }
    }
}
