/*
 * Holds per-level settings on the scene object tagged LevelSpecificData. Other scripts read these
 * fields and change some of them during play, such as the key counts and the pending tutorials
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSpecificDataScript : MonoBehaviour
{
    public int zoomMax;
    public int keysAvailable;
    public int offerKeys;
    public int keysOnEachOffer;


    public float xBoundMin;
    public float xBoundMax;
    public float yBoundMin;
    public float yBoundMax;
    public List<int> tutorialsToShow = new List<int>();


    public int scoreThresholdOne;
    public int scoreThresholdTwo;
    public bool isGiftGiven;

    public Gift giftOnSuccess;
    public Gift sureGift;


}
