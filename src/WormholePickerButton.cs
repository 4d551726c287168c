using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys out and disables the child button unless a wormhole is found, input is enabled and no
/// transfer is pending.
/// </summary>
public class WormholePickerButton : MonoBehaviour
{

    Button button;
    Image ringOne;
    Image ringTwo;

    bool wormHoleFound=false;
    bool disableButton = false;

    GamePlayManager gamePlayManager;

     GameObject callingWormHole;

    void Start()
    {
        // Expects child 0 to hold the Button, with the two ring Images as its first two children.
        button = this.gameObject.transform.GetChild(0).GetComponent<Button>();
        ringOne = this.gameObject.transform.GetChild(0).GetChild(0).GetComponent<Image>();
        ringTwo = this.gameObject.transform.GetChild(0).GetChild(1).GetComponent<Image>();
        gamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-evaluated every frame, so the button follows input lock changes without extra calls.
        if (wormHoleFound && gamePlayManager.IsInputEnable() && !disableButton)
        {
            button.enabled = true;
        }
        else
        {
            button.enabled = false;
        }

        if (button.enabled == true)
        {
            Color newColor = Color.white;
            newColor.a = 1;

            ringOne.color = newColor;
            ringTwo.color = newColor;
            button.GetComponent<Image>().color = newColor;

        }
        else
        {
            Color newColor = Color.black;
            newColor.a = 0.5f;
            ringOne.color = newColor;
            ringTwo.color = newColor;
            button.GetComponent<Image>().color = newColor;
        }
    }

    /// <summary>
    /// Called every physics step while the player stays in a hole, so it leaves a pending
    /// transfer's lock alone.
    /// </summary>
    public void WormholeFound()
    {
        wormHoleFound = true;

    }

     public void WormholeLost()
    {
        wormHoleFound = false;
        // Clears the pending-transfer lock too, so a later find can enable the button again.
        disableButton = false;
    }

    public void SetCallingWormhole(GameObject cWH)
    {
         callingWormHole = cWH;
    }

    /// <summary>
    /// Requires SetCallingWormhole first; callingWormHole is null until then. Disables the button
    /// until the player leaves the hole (WormholeLost).
    /// </summary>
    public void StartTransfer()
    {
        callingWormHole.GetComponent<WormHoleScript>().transferPermission = true;
        disableButton = true;
    }
}
