/*
 * At scene start, sends the camera gliding from where it was placed to the player's x and y,
 * keeping the camera's own depth.
 */
using UnityEngine;

public class CameraStart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        Vector3 newPosition = new Vector3();
        newPosition.x = player.transform.position.x;
        newPosition.y = player.transform.position.y;
        newPosition.z = this.gameObject.transform.position.z;

        this.gameObject.GetComponent<CameraMovement>().MoveToPosition(newPosition);
    }

}
