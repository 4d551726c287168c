/*
 * Each entry by the player calls OpenOnlyThisGate on the GateScript of every gate in triggerGates;
 * entering again repeats it.
 */
using UnityEngine;

public class TriggerRoom : MonoBehaviour
{
    public GameObject[] triggerGates;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            foreach(GameObject triggerGate in triggerGates)
            {
                triggerGate.GetComponent<GateScript>().OpenOnlyThisGate();
            }
        }
    }
}
