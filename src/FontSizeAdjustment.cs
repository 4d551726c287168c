using UnityEngine;
using UnityEngine.UI;

public class FontSizeAdjustment : MonoBehaviour
{
    Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        int currentFontSize = text.fontSize;
        int height = Screen.height;
        // Scales from a 720-pixel-high reference: size 20 at 1080 high gives ceil(30) - 1 = 29.
        float fontSizeRatio = height / 720.0f;
        text.fontSize = (int)Mathf.Ceil(currentFontSize * fontSizeRatio) - 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
