/*
 * Tints this object's Image every frame to show whether the GamePlayManager accepts input right
 * now: onColor while input is enabled and offColor while it is not.
 */
using UnityEngine;
using UnityEngine.UI;


public class Indicator : MonoBehaviour
{
    public Color onColor;
    public Color offColor;

    private GamePlayManager gamePlayManager;
    // Use this for initialization
    void Start()
    {
        // Looked up once by tag, so an object tagged GamePlayManager must be active when Start
        // runs, or every Update will fail.
        gamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gamePlayManager.IsInputEnable())
        {
            this.gameObject.GetComponent<Image>().color = onColor;
        }
        else
        {
            this.gameObject.GetComponent<Image>().color = offColor;
        }
    }
}
