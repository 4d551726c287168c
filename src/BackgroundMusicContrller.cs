/*
 * Keeps one persistent music player across scene loads and switches between five tracks held by
 * child AudioSources. Awake makes the first instance the shared one and destroys later copies.
 * Start binds children 0 to 4 to the tracks and seeds default volume preferences, and Update then
 * applies the stored melody volume to every track each frame. Scenes call the Play methods to move
 * between menu, gameplay and result music.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMusicContrller : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances destroy themselves, so this keeps
    /// pointing at the object preserved by DontDestroyOnLoad.
    /// </summary>
    public static BackgroundMusicContrller bckMusicCont;
    // Start is called before the first frame update

    private AudioSource showUp;
    private AudioSource menuSound; //plays while in one of the menu panels
    private AudioSource gamePlayMusic; //plays when in gameplay
    private AudioSource successMusic; //plays when player is successfull on a mission
    private AudioSource failMusic; //plays when player fails his mission

    private List<AudioSource> allMelodies = new List<AudioSource>();
    void Awake()
    {
        if (bckMusicCont == null)
        {
           
            bckMusicCont = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (bckMusicCont != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Relies on child order: 0 show-up, 1 menu, 2 gameplay, 3 success, 4 fail; each of these
        // children must carry an AudioSource.
        showUp = gameObject.transform.GetChild(0).GetComponent<AudioSource>();
        menuSound = gameObject.transform.GetChild(1).GetComponent<AudioSource>();
        gamePlayMusic = gameObject.transform.GetChild(2).GetComponent<AudioSource>();
        successMusic = gameObject.transform.GetChild(3).GetComponent<AudioSource>();
        failMusic = gameObject.transform.GetChild(4).GetComponent<AudioSource>();

        allMelodies.Add(showUp);
        allMelodies.Add(menuSound);
        allMelodies.Add(gamePlayMusic);
        allMelodies.Add(successMusic);
        allMelodies.Add(failMusic);

        // Defaults are written only when both keys are absent; if just one of them exists, nothing
        // is written here.
        if(!PlayerPrefs.HasKey("MelodyVolume") && !PlayerPrefs.HasKey("SoundVolume"))
        {
            PlayerPrefs.SetFloat("MelodyVolume", 1);
            PlayerPrefs.SetFloat("SoundVolume", 1);
            PlayerPrefs.Save();
        }
    }

    // Update is called once per frame
    void Update()
    {
        foreach(var melody in allMelodies)
        {
            // Read again every frame, so a change to the saved preference takes effect without any
            // call into this class.
            melody.volume = PlayerPrefs.GetFloat("MelodyVolume");
        }
    }

    public void PlayShowUp()
    {
        if (menuSound.isPlaying)
        {
            menuSound.Stop();
        }
        if (gamePlayMusic.isPlaying)
        {
            gamePlayMusic.Stop();
        }
        // Play is called even when this track is already playing, which restarts it from the
        // beginning.
        showUp.Play();
    }

    public void PlayMenuSound()
    {
        if (gamePlayMusic.isPlaying)
        {
            gamePlayMusic.Stop();
        }
        // The guard lets menu music keep running across menu scenes instead of restarting each
        // time a scene asks for it.
        if (!menuSound.isPlaying)
        {
            menuSound.Play();
        }
    }

    public void PlayGamePlayMusic()
    {
        if (menuSound.isPlaying)
        {
            menuSound.Stop();
        }
        if (!gamePlayMusic.isPlaying)
        {
            gamePlayMusic.Play();
        }
    }

    public void PlaySuccessMusic()
    {
        // Only gameplay music is stopped; menu music, if it is playing, keeps playing alongside
        // the result track.
        if (gamePlayMusic.isPlaying)
        {
            gamePlayMusic.Stop();
        }
        if (!successMusic.isPlaying)
        {
            successMusic.Play();
        }
    }

    public void PlayFailMusic()
    {
        if (gamePlayMusic.isPlaying)
        {
            gamePlayMusic.Stop();
        }
        if (!failMusic.isPlaying)
        {
            failMusic.Play();
        }
    }
    public bool isMenuSoundPlaying()
    {
        return menuSound.isPlaying;
    }
}
