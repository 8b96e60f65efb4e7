/*
 * Makes a Text pulse while Blink(true) is set and holds it plain white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour {

    Text t;
    float blinkTimer = 0.3f;
    bool visible;
    bool blinking;

    void Start()
    {
        t = GetComponent<Text>();
    }

    void Update()
    {
        if(!blinking)
        {
            t.color = Color.white;
            return;
        }

        // Each time the timer runs out the state flips. Visible then lasts 0.35 s and dimmed lasts
        // 0.10 s, and the first flip comes 0.3 s after blinking starts. Between flips the colour
        // is left as it is.
        blinkTimer -= Time.deltaTime;
        if(blinkTimer <= 0)
        {
            visible = !visible;

            if (visible)
            {
                blinkTimer = 0.35f;
            }
            else
            {
                blinkTimer = 0.10f;
            }

            if (visible)
            {
                t.color = Color.white;
            } else
            {
                t.color = new Color(255, 255, 255, 0.70f);
            }
        }

    }

    public void Blink(bool blink)
    {
        blinking = blink;
    }
}
