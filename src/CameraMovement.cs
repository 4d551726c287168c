/*
 * Glides the camera toward a target point at a fixed speed each frame and flags when it lands.
 * Callers set the target with MoveToPosition, can pause and resume the glide, and poll
 * IsMovementDone, which stays false from each new target until arrival.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    //Movement related variables
    private GameObject player;

    private bool moveCamera;
    private Vector3 newPosition;
    private float speed;
    private bool cameraMovementDone;


    // Awake runs before any Start, so CameraStart's MoveToPosition is not reset here.
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        moveCamera = false;
        newPosition = new Vector3();
        speed = 5;
        cameraMovementDone = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveCamera)
        {
            float remainingMovementDistance = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, newPosition, remainingMovementDistance);

            // MoveTowards lands exactly on the target once a frame's step covers the gap, so the
            // exact comparison does end the glide.
            if (this.gameObject.transform.position.Equals(newPosition))
            {
                moveCamera = false;
                cameraMovementDone = true;
            }
        }
        else
        {
            return;
        }

    }

    public void PauseMovement()
    {
        moveCamera = false;
    }

    public void ResumeMovement()
    {
        moveCamera = true;
    }


    public void MoveToPosition(Vector2 position)
    {
        moveCamera = true;
        newPosition.x = position.x;
        newPosition.y = position.y;
        // Only x and y come from the target; keeping the current z stops the glide from changing
        // the camera's depth.
        newPosition.z = this.gameObject.transform.position.z;
        cameraMovementDone = false;
    }


    public bool IsMovementDone()
    {
        return cameraMovementDone;
    }
}
