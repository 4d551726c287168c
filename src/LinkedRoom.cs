/*
 * A link to a neighbouring room through its gates. The link counts as open when any one gate is
 * open, and an empty gates array counts as closed.
 */
using System;
using UnityEngine;

[Serializable]
public class LinkedRoom
{
    public GameObject Room;
    public GameObject[] gates;

    public bool IsLinkedRoomOpen()
    {
        foreach (GameObject gate in gates)
        {
            if (gate.GetComponent<GateScript>().isOpen)
            {
                return true;
            }
        }
        return false;
    }
}
