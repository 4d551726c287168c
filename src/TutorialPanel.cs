/*
 * Steps through tutorial pages. Each entry in tutorialIndexes picks the animation and instruction
 * at the same index, OkClicked advances, and after the last one the main panel shows, the game
 * resumes and this panel hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour
{
    public GameObject mainPanel;
    public Text instruction;
    public List<GameObject> animations = new List<GameObject>();
    public List<string> instructions = new List<string>();
    public List<int> tutorialIndexes = new List<int>();

    private int tutorialIndexPointer;

    // Start is called before the first frame update
    void Start()
    {
        ShowTutorial(tutorialIndexes[tutorialIndexPointer]);
        tutorialIndexPointer = 0;
    }

    public void OkClicked()
    {
        tutorialIndexPointer++;
        if(tutorialIndexPointer < tutorialIndexes.Count)
        {
            ShowTutorial(tutorialIndexes[tutorialIndexPointer]);
        }
        else
        {
            mainPanel.active = true;
            GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>().ResumeGame();
            gameObject.active = false;
        } 

    }

    public void ShowTutorial(int index)
    {
        foreach(GameObject go in animations)
        {
            go.active = false;
        }

        // The index must be valid in both lists; every other animation was hidden first, so only
        // this one shows.
        animations[index].active = true;
        instruction.text = instructions[index];
    }

}
