using UnityEngine;

public class RoomSize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Logs the collider size in local units, before scale.
        Debug.Log(gameObject.GetComponent<BoxCollider2D>().size);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
