using System.Collections;
using System;
using UnityEngine;


/// <summary>
/// Builds the waypoints a walker follows from one room to a linked room through the open gate
/// between them.
/// </summary>
[Serializable]
public class CoordinatesGenerator
{

    public CoordinatesGenerator()
    {

    }

    /// <summary>
    /// Returns one to three Vector2 points in order, always ending on the target room centre.
    /// </summary>
    public static ArrayList GetCoordinatesToRoom(GameObject fromRoom, GameObject toRoom)
    {
        ArrayList coordinates = new ArrayList();

        // The rooms must share an open gate; the gate's position and rotation decide the route.
        GameObject gateToMove = fromRoom.GetComponent<RoomScript>().getOpenGateToRoom(toRoom);

        // A gate rotated to any angle other than 0 or 90 (within a hundredth of a degree, as the
        // rotation reads back with float error) gets no bend points, only the final room centre.
        if (Mathf.Abs(Mathf.DeltaAngle(gateToMove.transform.eulerAngles.z, 0)) < 0.01f) //Horizental Gate
        {

            // Slides sideways to line up with the gate before crossing; skipped when already
            // aligned so no zero-length step is added.
            if (gateToMove.transform.position.x != fromRoom.transform.position.x) //if x values are different
            {
                Vector2 c1 = new Vector2();
                c1.x = gateToMove.transform.position.x;
                c1.y = fromRoom.transform.position.y;

                coordinates.Add(c1);
            }

            // Second bend point on the far side of the gate, for example gate x 3, target room at
            // (5, 2) gives (3, 2) then (5, 2).
            if(gateToMove.transform.position.x != toRoom.transform.position.x)
            {
                Vector2 c2 = new Vector2();
                c2.x = gateToMove.transform.position.x;
                c2.y = toRoom.transform.position.y;

                coordinates.Add(c2);
            }
        }

        // Same as the horizontal case with the axes swapped: line up on the gate's y, cross, then
        // go to the room.
        if (Mathf.Abs(Mathf.DeltaAngle(gateToMove.transform.eulerAngles.z, 90)) < 0.01f) //Vertical Gate
        {
            if (gateToMove.transform.position.y != fromRoom.transform.position.y) //if y values are different
            {
                Vector2 c1 = new Vector2();
                c1.x = fromRoom.transform.position.x;
                c1.y = gateToMove.transform.position.y;

                coordinates.Add(c1);
            }

            if (gateToMove.transform.position.y != toRoom.transform.position.y)
            {
                Vector2 c2 = new Vector2();
                c2.x = toRoom.transform.position.x;
                c2.y = gateToMove.transform.position.y;

                coordinates.Add(c2);
            }
        }


        Vector2 c3 = new Vector2();
        c3.x = toRoom.transform.position.x;
        c3.y = toRoom.transform.position.y;

        coordinates.Add(c3);

        return coordinates;
    }
}
