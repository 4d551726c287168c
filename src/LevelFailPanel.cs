/*
 * When it starts, unlocks the next-level button only if the level clearance data already holds an
 * entry under the GamePlayManager's next level name. Otherwise it shows the lock image and
 * disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailPanel : MonoBehaviour
{
    public GameObject lockImage;
    public Button nextLevelButton;

    private GamePlayManager gpm;
    private LevelClearanceDataManager lcdm;


    // Use this for initialization
    void Start()
    {

        gpm = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
        lcdm = GameObject.FindGameObjectWithTag("LevelClearanceDataManager").GetComponent<LevelClearanceDataManager>();



        // The test is membership alone, and the stored clearance value is never read. A level
        // counts as unlocked as soon as its name is a key.
        if (lcdm.GetLevelClearanceData().levelClearances.ContainsKey(gpm.nextLevelName))
        {
            lockImage.active = false;
            nextLevelButton.enabled = true;
        }
        else
        {
            lockImage.active = true;
            nextLevelButton.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
