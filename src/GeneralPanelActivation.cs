/*
 * Shows and hides menu panels by looking them up by tag in allPanels, so every listed panel
 * carrying a matching tag is affected. Settings and shopping panels are switched on or off on
 * their own, leaving the rest as they are. The main and dialogue panels are shown alone, with
 * every other listed panel switched off.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GeneralPanelActivation : MonoBehaviour
{
    public GameObject[] allPanels;
    public GameObject loadingPanel;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowSettingsPanel()
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("SettingsPanel"))
            {
                panel.active = true;
            }
        }
    }

    public void BackFromSettingsPanel()
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("SettingsPanel"))
            {
                panel.active = false;
            }
        }
    }

    /// <summary>
    /// Acts as the full reset of the menu: a panel is left active only if its tag is MainPanel.
    /// </summary>
    public void ShowMainPanel()
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("MainPanel"))
            {
                panel.active = true;
            }
            else panel.active = false;
        }
    }

    public void ShowShoppingPanel()
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("ShoppingPanel"))
            {
                panel.active = true;
            }

        }
    }

    public void BackFromShoppingPanel()
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("ShoppingPanel"))
            {
                panel.active = false;
            }

        }
    }

    public void ShowDialoguePanel(string message, GameObject nextPanel, GameObject backPanel, UnityAction operation)
    {
        foreach (GameObject panel in allPanels)
        {
            if (panel.tag.Equals("DialoguePanel"))
            {
                // The message goes into the first Text found on the panel or its children; the
                // next and back panels and the operation are handed to the panel's
                // DialoguePanelScript before it is shown.
                panel.GetComponentInChildren<Text>().text = message;
                DialoguePanelScript script = panel.GetComponent<DialoguePanelScript>();
                script.SetNextAndBackPanel(nextPanel, backPanel);
                script.SetOperation(operation);
                panel.active = true;
            }
            else panel.active = false;
        }
    }

    public void ShowLoadingPanel()
    {
        loadingPanel.active = true;
    }
}
