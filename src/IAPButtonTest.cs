using UnityEngine;

public class IAPButtonTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sends the message to both the Unity console and MyLog.
    /// </summary>
    public void LogMsg(string msg)
    {
        Debug.Log(msg);
        MyLog.Write(msg);
    }
}
