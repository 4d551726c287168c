using UnityEngine;
using UnityEngine.SceneManagement;

public class LaunchScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The launch scene only forwards to StartPanel, which must be in the build.
        SceneManager.LoadScene("StartPanel");
    }

}
