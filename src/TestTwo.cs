using UnityEngine;

public class TestTwo : MonoBehaviour
{
    private Canvas canvas;

    // Start is called before the first frame update
    void Start()
    {
        canvas = FindObjectOfType<Canvas>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonUp("Fire1"))
        {
            // Prints the name of the Canvas found in Start.
            Debug.Log(canvas.name);
        }
    }
}
