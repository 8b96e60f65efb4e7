/*
 * Shows a message at full opacity for maxShowTime and then fades it out at fadeSpeed per unit of
 * Clock.instance.realTime. dontFade stops the countdown, so the text stays shown. Explode resets
 * the scale to 0, and it then grows back to 1 at six units per unit of realTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeText : MonoBehaviour {

    Text textObject;
    float timer, alpha;
    public bool dontFade;

    public Color col;
    public float fadeSpeed = 1f;
    public float maxShowTime = 2f;

    float scale = 1f;

    void Start()
    {
        textObject = GetComponentInChildren<Text>();
    }

    void Update()
    {

        // Grows only while below 1 and clamps to exactly 1, so the scale never overshoots.
        if (scale < 1f)
        {
            scale += Clock.instance.realTime * 6f;

            if (scale >= 1f) scale = 1f;

            transform.localScale = Vector3.one * scale;
        }


        // While the timer runs the text stays opaque. Afterwards alpha falls linearly: with
        // fadeSpeed 1 it takes one unit of realTime to reach 0.
        if (timer > 0f)
        {
            alpha = 1f;
            if (!dontFade)
            {
                timer -= Clock.instance.realTime;
                
            }


        } else
        {
            alpha = Mathf.Max(0f, alpha - fadeSpeed * Clock.instance.realTime);
        }

        col.a = alpha;
        textObject.color = col;

    }


    public void Explode()
    {
        scale = 0f;
    }


    public void ShowText(string s)
    {
        // textObject is found in Start, so calls made before Start leave the text and timer
        // unchanged.
        if(textObject != null)
        {
            textObject.text = s;
            timer = maxShowTime;
        }

    }




}
