/*
 * Holds the player's current Room, kept up to date by room triggers, and answers whether a gate or
 * room is reachable from it. It removes the player either two seconds after the death animation
 * starts or once a given particle system stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public GameObject Room;
    private bool deathAnimComplete;
    private PlayerAnimController animC;
    private bool killAfterParticleSystem;
    private ParticleSystem particleSystemBeforeDeath;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.position = Room.transform.position;
        animC = gameObject.GetComponent<PlayerAnimController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (deathAnimComplete)
        {
            Destroy(gameObject);
        }

        // If the given particle system has already stopped, the player is removed on the next
        // frame.
        if(killAfterParticleSystem && !particleSystemBeforeDeath.isPlaying)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.gameObject.tag == "Room")
        {
            Room = (collision.transform).gameObject;
        }
        else if (collision.transform.gameObject.tag == "Dragon")
        {
            Debug.Log("Dragon collided");
        }
    }

    /// <summary>
    /// Any gate on any link of the current room counts, whether open or not.
    /// </summary>
    public bool IsGateAccessable(GameObject gate)
    {
        LinkedRoom[] linkedRooms = Room.GetComponent<RoomScript>().linked_rooms;
        foreach(LinkedRoom linkedRoom in linkedRooms)
        {
            foreach(GameObject g in linkedRoom.gates)
            {
                if(g.Equals(gate))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the gate check, only links reported open by RoomScript count.
    /// </summary>
    public bool IsRoomAvailable(GameObject room)
    {
        ArrayList linkedOpenRooms = Room.GetComponent<RoomScript>().getAllOpenLinkedRoom();
        foreach(LinkedRoom linkedRoom in linkedOpenRooms)
        {
            if (linkedRoom.Room.Equals(room)) return true;
        }
        return false;
    }

    /// <summary>
    /// The animation starts now; WaitingForSecs then waits a fixed two seconds before Update
    /// removes the player.
    /// </summary>
    public void DramaticDeath()
    {
        animC.KillPlayer();
        StartCoroutine(WaitingForSecs(2));
    }

    public void DeathAfterParticleSystem(ParticleSystem ps)
    {
        killAfterParticleSystem = true;
        particleSystemBeforeDeath = ps;
    }

    IEnumerator WaitingForSecs(float secs)
    {
        yield return new WaitForSeconds(2);
        deathAnimComplete = true;
    }
}
