/*
 * Room cover that starts black and, the first time the player enters, fades its sprite alpha from
 * 1 down to about 0 in 0.05 steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MystryRoom : MonoBehaviour
{
    public bool fadedOut;
    private SpriteRenderer rend;
    // Start is called before the first frame update
    void Start()
    {
        rend = gameObject.GetComponent<SpriteRenderer>();
        rend.color = Color.black;
        fadedOut = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player") && !fadedOut)
        {
            StartCoroutine(FadeAway());
            fadedOut = true;
        }
    }

    IEnumerator FadeAway()
    {
        // Around 20 steps; each wait is at least 0.01 s and no shorter than one frame.
        for (float f = 1f; f >= -0.05f; f -= 0.05f)
        {
            Color c = rend.color;
            c.a = f;
            rend.color = c;
            yield return new WaitForSeconds(.01f);
        }
    }
}
