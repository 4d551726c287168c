using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs GeneralPanelActivation on this object; the screen name must be a scene in the build
/// settings.
/// </summary>
public class ScreenChanger : MonoBehaviour
{
    /*
        This function loads the given screen
     */
    public void LoadScreen(string screen)
    {
        // First it bring loading panel to froont
        gameObject.GetComponent<GeneralPanelActivation>().ShowLoadingPanel();

        // These loads the new screen
        SceneManager.LoadScene(screen);
    }
}
