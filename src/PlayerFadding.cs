/*
 * Fades the player's sprite alpha between 0 and 1 by coroutines in 0.05 steps every 0.05 s, about
 * one second each way, and reports when a fade-out has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerFadding : MonoBehaviour
{
    private SpriteRenderer rend;
    float alfa;
    Color color;

    private bool fadeInDone;
    private bool fadeOutDone;

    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<SpriteRenderer>();
        color = rend.color;
        alfa = color.a;
        fadeInDone = false;
        fadeOutDone = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void FadeIn()
    {
        StartCoroutine(fadeIn());
    }
    public void FadeOut()
    {
        StartCoroutine(fadeOut());
    }
    IEnumerator fadeIn()
    {
        for (float f = 0f; f <= 1.1f; f += 0.05f)
        {
            Color c = rend.color;
            c.a = Mathf.Clamp(f, 0f, 1f);
            rend.color = c;
            yield return new WaitForSeconds(.05f);
        }
    }
    IEnumerator fadeOut()
    {
        // StartCoroutine runs up to the first yield at once, so the flag is already false when
        // FadeOut returns and a true left from an earlier fade cannot be read by a caller polling
        // IsFaddingOutDone.
        fadeOutDone = false;
        for (float f = 1f; f >= -0.05f; f -= 0.05f)
        {
            Color c = rend.color;
            c.a = Mathf.Clamp(f, 0f, 1f);
            rend.color = c;
            yield return new WaitForSeconds(.05f);
        }
        fadeOutDone = true;
    }

    public bool IsFaddingOutDone()
    {
        return fadeOutDone;
    }
}
