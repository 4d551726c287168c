using UnityEngine;

public class SettingButtonScript : MonoBehaviour
{
    Canvas MainCanvas;

    // Use this for initialization
    void Start()
    { 
        // Uses the first Canvas found; it must have GeneralPanelActivation or the click throws.
        MainCanvas = (Canvas)FindObjectOfType(typeof(Canvas));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowSettingsPanel()
    {
        MainCanvas.GetComponent<GeneralPanelActivation>().ShowSettingsPanel();
    }
}
