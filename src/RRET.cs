/*
 * Zooms the main orthographic camera: releasing Fire1 widens the view by one unit, and releasing
 * Fire2 narrows it by one.
 */
using UnityEngine;

public class RRET : MonoBehaviour
{
    private Camera camera;
    void Start()
    {
        camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Fire1"))
        {
            camera.orthographicSize++;
        }
        if (Input.GetButtonUp("Fire2"))
        {
            camera.orthographicSize--;
        }
    }
}
