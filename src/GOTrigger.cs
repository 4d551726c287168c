using UnityEngine;

public class GOTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only logs the other object's name; needs a 2D trigger collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("on trigger called from go " + collision.transform.gameObject.name);
    }
}
