/*
 * An ordered list of rooms starting at one room, with helpers the room ranking uses to compare
 * path prefixes and count closed links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class Path
{
    private System.Collections.ArrayList rooms = new System.Collections.ArrayList();

    public void addRoom(GameObject room)
    {
        rooms.Add(room);
    }

    public ArrayList getRooms()
    {
        return rooms;
    }


    public void removeRoom(GameObject room)
    {
        // Removes the first matching entry; paths built by the search never hold a room twice.
        rooms.Remove(room);
    }

    public GameObject getLastRoom()
    {
        if (rooms.Count == 0)
        {
            return null;
        }
        return (GameObject)rooms.ToArray()[rooms.Count - 1];
    }

    public Path clone()
    {
        // Copies the list of references; the room objects themselves are shared.
        Path p = new Path();
        foreach (GameObject r in rooms)
        {
            p.addRoom(r);
        }
        return p;
    }

    public bool sameUpTo(GameObject room, Path testPath)
    {
        // Compares only the rooms before room's position on this path. If room is not on this
        // path, the loop does not run and the result is true.
        for (int j = 0; j < getRooms().IndexOf(room); j++)
        {
            if (getRooms().ToArray()[j] != testPath.getRooms().ToArray()[j])
            {
                return false;
            }
        }
        return true;
    }

    public int totalClosedDoorsToRoom(GameObject room)
    {
        int totalResult = 0;
        // Counts each step j to j+1 before room whose link is not open. For A,B,C and room C, with
        // A–B closed and B–C open, the result is 1. A room not on the path gives 0.
        for (int j = 0; j < getRooms().IndexOf(room); j++)
        {
            if (!((GameObject)getRooms().ToArray()[j]).GetComponent<RoomScript>().isLinkRoomOpen((GameObject)getRooms().ToArray()[j + 1]))
            {
                totalResult++;
            }
        }
        return totalResult;
    }
}
