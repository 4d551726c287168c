using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowLogButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowLogWindow()
    {
        // Closes MyLog's stream before the LogView scene is loaded.
        MyLog.CloseStream();
        SceneManager.LoadScene("LogView");
    }
}
