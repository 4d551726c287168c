/*
 * Holds the score of one path to a room: the number of closed links and the step count used for
 * ranking, plus the path itself. Fields that are never set stay 0 or null.
 */
using UnityEngine;
using System;

[Serializable]
public class PathQuality
{
    int closedDoors;
    int pathLength;
    Path path;

    public void setClosedDoors(int closedDoors)
    {
        this.closedDoors = closedDoors;
    }

    public int getClosedDoors()
    {
        return closedDoors;
    }

    public void setPathLength(int pathLength)
    {
        this.pathLength = pathLength;
    }

    public int getPathLength()
    {
        return pathLength;
    }

    public void setPath(Path path)
    {
        this.path = path;
    }

    public Path getPath()
    {
        return path;
    }

}
