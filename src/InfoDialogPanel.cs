/*
 * Shows a text message by activating this panel and setting its Text, and hides it again by
 * deactivating the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoDialogPanel : MonoBehaviour
{
    public Text text;

    public void ShowInfo(string info)
    {
        this.gameObject.active = true;
        text.text = info;
        this.gameObject.active = true;
    }

    public void RemoveInfo()
    {
        this.gameObject.active = false;
    }
}
