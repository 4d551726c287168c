using UnityEngine;

public class BlueGateScript : MonoBehaviour
{
    public GameObject gate;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Returns the gate assigned in the Inspector, or null if unassigned.
    /// </summary>
    public GameObject GetGate()
    {
        return gate;
    }
}
