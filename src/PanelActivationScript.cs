using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelActivationScript : MonoBehaviour
{
    //This is the first panel that appeas 
    public GameObject StartScreenPanel;
    /// <summary>
    /// Found by the BackgroundMusic tag; without that tagged object Start throws before any music
    /// plays.
    /// </summary>
    private BackgroundMusicContrller musicC;

    // Start is called before the first frame update
    void Start()
    {
        StartScreenPanel.active = true;  // this will activate start panel

        //getting reference to the audio object
        musicC = GameObject.FindGameObjectWithTag("BackgroundMusic").GetComponent<BackgroundMusicContrller>();
        musicC.PlayShowUp();    // this will play show up clip
        StartCoroutine(WaitingForSecs(1.5f));   // wait for 1.5 secs to play menu sound
    }

    // this will wait 1.5 secs and start playing menu sound
    IEnumerator WaitingForSecs(float secs)
    {
        // WaitForSeconds uses scaled time, so a zero timeScale holds back the menu sound.
        yield return new WaitForSeconds(secs);
        musicC.PlayMenuSound();
    }
}
