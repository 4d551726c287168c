/*
 * Swaps shop sub-panels behind a hide animation. ShowPanel sets the hide bool, stores the target
 * and starts a 0.6 second wait, then the coroutine raises a flag and the next Update swaps panels
 * and clears the bool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShoppingPanelScript : MonoBehaviour
{
    private Canvas MainCanvas;
    public List<GameObject> panels = new List<GameObject>();
    private GameObject currentlyActivePanel;
    /// <summary>
    /// Only the coroutine sets this, and Update clears it, so the swap runs once on the main loop
    /// after the delay.
    /// </summary>
    private bool showPanel;
    private GameObject panelToShow;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        MainCanvas = FindObjectOfType<Canvas>();
        anim = gameObject.GetComponent<Animator>();

        panels[0].SetActive(true);
        currentlyActivePanel = panels[0];
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && gameObject.active)
        {
            BackToMainPanel();
        }

        if (showPanel)
        {
            showPanel = false;
            currentlyActivePanel.active = false;
            panelToShow.active = true;
            currentlyActivePanel = panelToShow;
            anim.SetBool("hidePanel", false);
        }
    }

    public void ShowPanel(int panelIndex)
    {
        showPanel = false;
        anim.SetBool("hidePanel", true);
        panelToShow = panels[panelIndex];

        gameObject.GetComponent<GameAssetIndicator>().showIndicator(panelIndex);

        StartCoroutine(WaitingForSec(0.6f));
    }

    IEnumerator WaitingForSec(float sec)
    {
        yield return new WaitForSeconds(sec);
        showPanel = true;
    }

    public void BackToMainPanel()
    {
        // From the first panel, Escape leaves the shop through the canvas; from any other panel it
        // animates back to panels[0].
        if (panels[0].active)
        {
            MainCanvas.GetComponent<GeneralPanelActivation>().BackFromShoppingPanel();
        }
        else
        {
            ShowPanel(0);
        }
    }
}
