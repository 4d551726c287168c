/*
 * Goal marker placed on its Room: when the player enters, it pauses the game and plays its sound
 * and every child particle system. Three seconds later it reports success to GamePlayManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetRoom : MonoBehaviour
{
    public GameObject Room;
    private List<ParticleSystem> sparks = new List<ParticleSystem>();
    public GamePlayManager gamePlayManager;
    private bool doneWaiting;
    private bool successReported;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.transform.position = Room.transform.position;
        // Every child is collected as a spark.
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            sparks.Add(this.gameObject.transform.GetChild(i).GetComponent<ParticleSystem>());
        }
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Volume follows the saved SoundVolume setting each frame.
        audioSource.volume = PlayerPrefs.GetFloat("SoundVolume");
        // The report is made from Update once the wait ends, and successReported keeps it to a
        // single call even if the player enters again.
        if (doneWaiting && !successReported)
        {
            gamePlayManager.ReportSuccess();
            successReported = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.gameObject.tag == "Player")
        {
            gamePlayManager.PauseGame();
            audioSource.Play();
            foreach(ParticleSystem spark in sparks)
            {
                spark.Play();
            }
            StartCoroutine(Wait(3));
        }
    }

    IEnumerator Wait(float secs)
    {
        yield return new WaitForSeconds(secs);
        doneWaiting = true;
    }
}
