/*
 * Wraps a room with a stack of its linked rooms, pushed in list order so the last linked room is
 * offered first; getChoice pops one, so each is handed out once.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


[Serializable]
public class StackRoom
{

    private GameObject room;
    private Stack<LinkedRoom> choices = new Stack<LinkedRoom>();


    public StackRoom(GameObject room)
    {
        this.room = room;
        foreach (LinkedRoom LR in this.room.GetComponent<RoomScript>().linked_rooms)
        {
            choices.Push(LR);
        }
    }

    public GameObject getRoom()
    {
        return room;
    }

    public Stack<LinkedRoom> getChoices()
    {
        return this.choices;
    }

    public bool isChoice()
    {
        if (choices.Count > 0)
            return true;
        return false;
    }

    public LinkedRoom getChoice()
    {
        return choices.Pop();
    }

    public GameObject peek()
    {
        // Stack.Peek throws on an empty stack, so check isChoice first.
        return (choices.Peek().Room);
    }
 
}
