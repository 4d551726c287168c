using UnityEngine;

/// <summary>
/// Gate opened by triggers; it shows a shatter effect and hides its sprite, and is never closed
/// again here.
/// </summary>
public class TriggerGateScript : MonoBehaviour
{
    public GameObject gateShatter;
    private bool isOpen;

    // Start is called before the first frame update
    void Start()
    {
        isOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenGate()
    {
        isOpen = true;
        Instantiate(gateShatter, transform.position, transform.rotation);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    public bool IsGateOpen()
    {
        return isOpen;
    }
}
