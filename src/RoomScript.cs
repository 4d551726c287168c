/*
 * Describes a room's links to neighbouring rooms and stores path qualities for it, so other code
 * can find open neighbours, find the open gate toward a neighbour and compare rooms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomScript : MonoBehaviour
{
    public LinkedRoom[] linked_rooms;
    public int capacity;

    private List<PathQuality> pathquality = new List<PathQuality>();

    public ArrayList getAllOpenLinkedRoom()
    {
        ArrayList openRooms = new ArrayList();

        for (int i = 0; i < linked_rooms.Length; i++)
            if (linked_rooms[i].IsLinkedRoomOpen())
                openRooms.Add(linked_rooms[i]);

        return openRooms;

    }

    /// <summary>
    /// Callers must pass a room that appears in linked_rooms; the first open gate on the first
    /// matching link is returned, or null when all its gates are closed.
    /// </summary>
    public GameObject getOpenGateToRoom(GameObject RoomToMove)
    {
        LinkedRoom selectedLinkedRoom = null;
        foreach (LinkedRoom linkedRoom in linked_rooms)
        {
            if (linkedRoom.Room == RoomToMove)
            {
                selectedLinkedRoom = linkedRoom;
                break;
            }
        }
        foreach (GameObject gate in selectedLinkedRoom.gates)
        {
            if (gate.GetComponent<GateScript>().isOpen)
            {
                return gate;
            }
        }
        return null;
    }

    public bool isLinkRoomOpen(GameObject room)
    {
        // A room counts as open to itself.
        if (this.gameObject == room) return true;
        foreach (LinkedRoom linkedRoom in getAllOpenLinkedRoom())
            if (linkedRoom.Room == room) return true;
        return false;
    }

    /// <summary>
    /// Replaces the stored qualities with the contents of the list, which must hold only
    /// PathQuality items.
    /// </summary>
    public void setPathQuality(ArrayList pathquality)
    {
        this.pathquality.Clear();
        foreach (PathQuality path in pathquality)
        {
            this.pathquality.Add(path);
        }
    }

    public List<PathQuality> getPathsQualities()
    {
        return pathquality;
    }

    /// <summary>
    /// Compares entry by entry over the shorter list: the first entry with more closed doors, or
    /// equal doors and a longer path, makes this room return true. For example, [(2 doors, length
    /// 5)] against [(1, 9)] gives true, and equal shared entries give false whatever the list
    /// lengths.
    /// </summary>
    public bool isBetter(GameObject sRoom)
    {
        int minimum = (getPathsQualities().Count > sRoom.GetComponent<RoomScript>().getPathsQualities().Count) ?
            sRoom.GetComponent<RoomScript>().getPathsQualities().Count : getPathsQualities().Count;
        for (int counter = 0; counter < minimum; counter++)
        {
            PathQuality pq1 = getPathsQualities().ToArray()[counter];
            PathQuality pq2 = sRoom.GetComponent<RoomScript>().getPathsQualities().ToArray()[counter];
            if (pq1.getClosedDoors() > pq2.getClosedDoors()) return true;
            else if (pq1.getClosedDoors() < pq2.getClosedDoors()) return false;
            if (pq1.getPathLength() > pq2.getPathLength()) return true;
            else if (pq1.getPathLength() < pq2.getPathLength()) return false;
        }
        return false;
    }
}
