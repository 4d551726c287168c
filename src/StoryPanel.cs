/* 
    This file is part of the story screen
*/


using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows storyFrames one at a time, then loads levelToMove through the LevelLoader on this object.
/// </summary>
public class StoryPanel : MonoBehaviour
{
    public StoryFrame[] storyFrames;
    public string levelToMove;
    
    public Image leftImage;
    public Image rightImage;
    public Text dialogText;

    private int StoryFrameIndex = 0;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        StoryFrameIndex = 0;
        // storyFrames needs at least one frame or this index throws.
        DrawStoryFrame(storyFrames[StoryFrameIndex]);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /*
        This method display story frame
    */
    public void DrawStoryFrame(StoryFrame storyFrame)
    {
        // The flags are checked separately: if both are set the right speaker wins, and if neither
        // is set the dialog text stays from the previous frame.
        if (storyFrame.leftSpeaking)
        {
            LeftSpeaking(storyFrame.Dialog);
        }
        if(storyFrame.rightSpeaking)
        {
            RightSpeaking(storyFrame.Dialog);
        }

        leftImage.sprite = storyFrame.leftImage;
        rightImage.sprite = storyFrame.rightImage;
    }

    /*
        This method is used when left character is speaking 
    */
    public void LeftSpeaking(string dialog)
    {
        anim.SetBool("leftSpeaking", true);
        anim.SetBool("rightSpeaking", false);
        dialogText.text = dialog;
    }

    /*
        This method is used when right character is speaking
    */
    public void RightSpeaking(string dialog)
    {
        anim.SetBool("rightSpeaking", true);
        anim.SetBool("leftSpeaking", false);
        dialogText.text = dialog;
    }

    /*
        This method is used when next button is clicked
    */
    public void NextButtonClicked()
    {
        // Moving past the last frame loads the level instead of drawing.
        StoryFrameIndex++;
        if(StoryFrameIndex >= storyFrames.Length)
        {
            loadLevel();
        }
        else
        {
            DrawStoryFrame(storyFrames[StoryFrameIndex]);
        }
    }

    /*
        This method is used when skip button is clicked
    */
    public void SkipButtonClicked()
    {
        loadLevel();
    }

    /*
        This function loads the game level
    */
    public void loadLevel()
    {
        // Next it calls the method to move to the game's screen
        gameObject.GetComponent<LevelLoader>().LoadLevel(levelToMove);
    }

}

/// <summary>
/// Serializable so the frames can be edited as an array in the Inspector.
/// </summary>
[System.Serializable]
public class StoryFrame
{
    public bool leftSpeaking;
    public bool rightSpeaking;
    public string Dialog;
    public Sprite leftImage;
    public Sprite rightImage;
}
