using UnityEngine;

/// <summary>
/// Opens the shop through the first Canvas found.
/// </summary>
public class ShoppingButtonScript : MonoBehaviour {

    Canvas MainCanvas;

	// Use this for initialization
	void Start () {
        MainCanvas = (Canvas)FindObjectOfType(typeof(Canvas));
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowShoppingPanel()
    {
        MainCanvas.GetComponent<GeneralPanelActivation>().ShowShoppingPanel();
    }
}
