/*
 * Reads the whole log file from persistent data into a UI text when the scene starts, and on
 * Escape closes the stream and loads the StartPanel scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogLoad : MonoBehaviour
{
    public Text logMsg;
    FileStream fileStream;

    // Start is called before the first frame update
    void Start()
    {
        // FileMode.Open throws if the log file does not exist yet.
        fileStream = new FileStream(Application.persistentDataPath + "/MyLog.txt", FileMode.Open, FileAccess.Read);
        string msg;
        using (StreamReader reader = new StreamReader(fileStream))
        {
            msg = reader.ReadToEnd();
            reader.Close();
        }
        logMsg.text = msg;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            fileStream.Close();
            SceneManager.LoadScene("StartPanel");
        }
    }
}
