/*
 * Writes log messages, each followed by a blank line, to a text file, flushing after every write.
 */
using System.IO;
using UnityEngine;

public class MyLog
{
    /// <summary>
    /// Opened when MyLog is first used, replacing the file's earlier contents.
    /// </summary>
    private static StreamWriter sw = new  StreamWriter(Application.persistentDataPath + "/MyLog.txt");
    public MyLog()
    {

    }

    public static void Write(string msg)
    {
        try
        {
            sw.WriteLine(msg);
            sw.WriteLine();
            sw.Flush();

        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }

    }

    public static void CloseStream()
    {
        sw.Close();
    }
}
