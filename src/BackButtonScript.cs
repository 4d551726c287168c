/*
    This script is used when back button that is in top left corner
    of all panels is clicked
 */

using UnityEngine;

public class BackButtonScript : MonoBehaviour
{
    private Canvas MainCanvas;   //Main Canvas object which is in every scene
    public GameObject MainPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Takes whichever Canvas is found first, which must carry GeneralPanelActivation.
        MainCanvas = FindObjectOfType<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape asks to quit only while MainPanel is active; on other panels it does nothing
        // here.
        if (Input.GetKeyUp(KeyCode.Escape) && MainPanel.active)
        {
            ConfirmGameQuit();
        }
    }

    /*
        This function gets called when quit button is clicked
    */
    public void ConfirmGameQuit()
    {
        // QuitGame is passed to the dialogue panel as a callback instead of being called here.
        MainCanvas.GetComponent<GeneralPanelActivation>().ShowDialoguePanel("Do you want to quit game", null, MainPanel, QuitGame);
    }

    /*
        This function closes the game
     */
    public void QuitGame()
    {
        Application.Quit();
    }
}
