using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A placeholder with no behaviour.
/// </summary>
public class SlideTwoScript : MonoBehaviour
{
   


    // Start is called before the first frame update
    void Start()
    {
      
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
