/*
 * Drives a coloured gate through an animator bool on its second child, named after the gate type,
 * or through that child's TriggerGateScript for trigger gates. Update copies the open state into
 * isOpen each frame. OpenOrCloseGate toggles every gate in the scene sharing this gate's type and
 * spends one key when any toggled; OpenOnlyThisGate opens just this one at load when isOpen was
 * set in the editor.
 */
using System.Collections;
using UnityEngine;

public class GateScript : MonoBehaviour
{

    public string type;
    public bool isOpen;
    public GameObject childGate;

    private LevelSpecificDataScript levelSpecificData;

    public AudioSource gateAudio;
    // Start is called before the first frame update
    void Start()
    {
        // GetChild(1) is the second child, so the gate needs at least two children.
        childGate = this.gameObject.transform.GetChild(1).gameObject;
        // Before OpenOnlyThisGate, which plays it.
        gateAudio = this.gameObject.GetComponent<AudioSource>();

        if (isOpen)
        {
            this.OpenOnlyThisGate();
        }

        levelSpecificData = GameObject.FindWithTag("LevelSpecificData").GetComponent<LevelSpecificDataScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // isOpen is overwritten from the child each frame, so setting it after Start does not move
        // the gate.
        isOpen = getIsOpen();
        gateAudio.volume = PlayerPrefs.GetFloat("SoundVolume");
    }

    //Work With childGate
    private bool getIsOpen()
    {
        if (type == "BlueGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openBlueGate");
        }
        if (type == "RedGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openRedGate");
        }
        if (type == "GreenGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openGreenGate");
        }
        if (type == "BrownGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openBrownGate");
        }
        if (type == "YellowGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openYellowGate");
        }
        if (type == "PurpleGate")
        {
            return childGate.GetComponent<Animator>().GetBool("openPurpleGate");
        }
        if (type == "TriggerGate")
        {
            return childGate.GetComponent<TriggerGateScript>().IsGateOpen();
        }

        // A type matching none of the names reads as closed.
        return false;
    }

    /// <summary>
    /// Toggles rather than opens, so clicking an open gate closes it along with every other gate of
    /// its type, and that also costs a key. Trigger gates match no branch, so they neither change
    /// nor cost a key. For example, two blue gates, one open and one shut, swap states and
    /// keysAvailable falls by one.
    /// </summary>
    public void OpenOrCloseGate()
    {
        
        // Gates are matched by type string across the whole scene, so gate names and positions
        // play no part.
        GameObject[] gates = GameObject.FindGameObjectsWithTag("Gate");
        ArrayList filteredGates = new ArrayList();
        bool isOpened = false;

        foreach (GameObject gate in gates)
        {
            if (gate.GetComponent<GateScript>().type.Equals(type))
            {
                filteredGates.Add(gate);
            }
        }

        foreach (GameObject gate in filteredGates)
        {
            GateScript gateScript = gate.GetComponent<GateScript>();
            Animator animator = gateScript.childGate.GetComponent<Animator>();

            if (type == "BlueGate")
            {
                animator.SetBool("openBlueGate", !animator.GetBool("openBlueGate"));
                // The clicked gate's own source plays each time, not the matching gate's.
                gateAudio.Play();
                isOpened = true;
            }
            else if (type == "RedGate")
            {
                animator.SetBool("openRedGate", !animator.GetBool("openRedGate"));
                gateAudio.Play();
                isOpened = true;
            }
            else if (type == "GreenGate")
            {
                animator.SetBool("openGreenGate", !animator.GetBool("openGreenGate"));
                gateAudio.Play();
                isOpened = true;
            }
            else if (type == "YellowGate")
            {
                animator.SetBool("openYellowGate", !animator.GetBool("openYellowGate"));
                gateAudio.Play();
                isOpened = true;
            }
            else if (type == "BrownGate")
            {
                animator.SetBool("openBrownGate", !animator.GetBool("openBrownGate"));
                gateAudio.Play();
                isOpened = true;
            }
            else if (type == "PurpleGate")
            {
                animator.SetBool("openPurpleGate", !animator.GetBool("openPurpleGate"));
                gateAudio.Play();
                isOpened = true;
            }

        }

        if (isOpened)
        {
            levelSpecificData.keysAvailable--;
        }
        
    }

    //Used in loading gates that already open
    public void OpenOnlyThisGate()
    {
        Animator animator = childGate.GetComponent<Animator>();
        // A trigger gate leaves this null and opens through its child's script instead.
        string animationState = null;

        if (type == "BlueGate")
        {
            animationState = "openBlueGate";
        }
        else if (type == "GreenGate")
        {
            animationState = "openGreenGate";
        }
        else if (type == "RedGate")
        {
            animationState = "openRedGate";
        }
        else if (type == "BrownGate")
        {
            animationState = "openBrownGate";
        }
        else if (type == "YellowGate")
        {
            animationState = "openYellowGate";
        }
        else if (type == "PurpleGate")
        {
            animationState = "openPurpleGate";
        }
        else if (type == "TriggerGate")
        {
            if (!this.childGate.GetComponent<TriggerGateScript>().IsGateOpen())
                this.childGate.GetComponent<TriggerGateScript>().OpenGate();
        }

        if (animator != null)
            animator.SetBool(animationState, true);

        gateAudio.Play();
    }
}
