/*
 * Tracks which room a goblin stands in, updating it as the goblin's collider enters a room and
 * calling the player's LookOut when that room is the player's. Touching the player pauses both,
 * starts the attack and calls the player's DramaticDeath. The goblin's own DramaticDeath plays its
 * death and, two seconds later, through a flag the coroutine sets and Update reads, destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonScript : MonoBehaviour
{
    public GameObject Room;
    public AudioSource goblinDieing;
    public AudioSource goblinAttacking;

    private bool detectDeatch;
    private bool deathAnimStarted;
    private bool deathAnimComplete;
    private GoblinAKADragonAnimController animC;

    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        // Snaps onto the room assigned in the editor, so Room must be set before play.
        this.gameObject.transform.position = this.Room.transform.position;
        player = GameObject.FindGameObjectWithTag("Player");

        animC = this.GetComponent<GoblinAKADragonAnimController>();
    }

    // Update is called once per frame
    void Update()
    {
        goblinDieing.volume = PlayerPrefs.GetFloat("SoundVolume");
        goblinAttacking.volume = PlayerPrefs.GetFloat("SoundVolume");


        if (deathAnimComplete)
        {
            deathAnimComplete = false;
            Destroy(this.gameObject);
        }
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log(collision.gameObject.tag + " is collided with dragon");
        if (collision.transform.gameObject.tag == "Room")
        {
            this.Room = collision.transform.gameObject;

            if (player.GetComponent<PlayerScript>().Room == this.Room)
            {
                player.GetComponent<PlayerMovement>().LookOut(true, this.gameObject);
            }
        }
        else if (collision.transform.gameObject == player && !deathAnimStarted)
        {
            // The deathAnimStarted check keeps a dying goblin from attacking.
            this.gameObject.GetComponent<DragonMovement>().PauseMovement();
            player.GetComponent<PlayerMovement>().PauseMovement();

            animC.StartAttacking();
            goblinAttacking.Play();

            player.GetComponent<PlayerScript>().DramaticDeath();

        }

    }

    public void DramaticDeath()
    {
        this.deathAnimStarted = true;

        animC.KillGoblin();
        goblinDieing.Play();

        StartCoroutine(WaitingForSecs(2.0f));
    }

    IEnumerator WaitingForSecs(float secs)
    {
        yield return new WaitForSeconds(secs);
        // Only raises the flag; Update does the destroy on its next frame.
        deathAnimComplete = true;
    }


}
