/*
 * Loads the sound and melody volumes from PlayerPrefs into two sliders. It then either saves the
 * slider values or restores the stored ones, and returns to the previous panel through
 * GeneralPanelActivation on the first Canvas found.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavePlayerSettings : MonoBehaviour
{

    Canvas MainCanvas;

    public Slider soundVolume;
    public Slider melodyVolume;

    // Use this for initialization
    void Start()
    {
        MainCanvas = (Canvas)FindObjectOfType(typeof(Canvas));
        // GetFloat returns 0 when a key has never been saved.
        soundVolume.value = PlayerPrefs.GetFloat("SoundVolume");
        melodyVolume.value = PlayerPrefs.GetFloat("MelodyVolume");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SaveSettings()
    {
        PlayerPrefs.SetFloat("SoundVolume", soundVolume.value);
        PlayerPrefs.SetFloat("MelodyVolume", melodyVolume.value);
        PlayerPrefs.Save();

        MainCanvas.GetComponent<GeneralPanelActivation>().BackFromSettingsPanel();
    }

    public void CancelOperation()
    {
        soundVolume.value = PlayerPrefs.GetFloat("SoundVolume");
        melodyVolume.value = PlayerPrefs.GetFloat("MelodyVolume");

        MainCanvas.GetComponent<GeneralPanelActivation>().BackFromSettingsPanel();
    }
}
