/*
 * Serializable holder pairing a room with three integer scores, for closed doors, path length and
 * common paths, each set and read through its own accessor; nothing here computes them.
 */
using System;
using UnityEngine;


[Serializable]
public class RoomQuality    {

    private GameObject room;
    /// <summary>
    /// All three counts start at zero until set.
    /// </summary>
    private int closedDoors;
    private int pathLength;
    private int commonPaths;

    public RoomQuality()
    {

    }

    public void setRoom(GameObject room)
    {
        this.room = room;
    }

    public GameObject getRoom()
    {
        return this.room;
    }

    public void setClosedDoors(int closedDoors)
    {
        this.closedDoors = closedDoors;
    }

    public int getClosedDoors()
    {
        return this.closedDoors;
    }

    public void setPathLength(int pathLength)
    {
        this.pathLength = pathLength;
    }

    public int getPathLength()
    {
        return this.pathLength;
    }

    public void setCommonPaths(int commonPaths)
    {
        this.commonPaths = commonPaths;
    }

    public int getCommonPaths()
    {
        return this.commonPaths;
    }
}
