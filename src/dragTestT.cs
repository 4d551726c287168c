using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds a pointer event reference that it only ever writes to the log.
/// </summary>
public class dragTestT : MonoBehaviour
{
    private BaseEventData pointerEventData;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Logs the stored event data, which nothing here ever assigns.
    /// </summary>
    public void ShowPointerEventData()
    {
        Debug.Log(pointerEventData);
    }

  
}
