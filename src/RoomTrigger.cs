using UnityEngine;

public class RoomTrigger : MonoBehaviour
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
    /// Logs the entering object's name; fires only for 2D trigger colliders.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("On Trigger enter called from Room " + collision.transform.gameObject.name);
    }
}
