/*
 * Acts as the shared scene clock. Each frame Update sets Time.timeScale from the pause flag and
 * the game's progress, and stores in realTime the unscaled seconds since the previous frame, which
 * Game adds to its timed-mode timer.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    public delegate void ClockEvent(bool state);
    public static event ClockEvent OnPause;

    public static Clock instance;

    public float realTime;
    public bool paused;
    float lastRealtime;

    void Start()
    {
        // The first Clock to start remains the shared instance; any later one leaves it unchanged.
        if (instance != null) {
            return;
        }

        instance = this;
    }

    public static void TogglePause()
    {
        instance.paused = !instance.paused;
        if (OnPause != null)
        {
            OnPause(instance.paused);
        }
    }

    void Update()
    {
        if (paused)
        {
            Time.timeScale = 0;
        }
        else
        {
            if (Game.instance != null)
            {
                if (Game.instance.playerMode == Game.PlayerMode.dead)
                {
                    Time.timeScale = 1;
                } else {
                    float bonus = Score.GetMultiplier() / 400;
                    // The game speeds up as it progresses: with 100 planets and a multiplier of 5,
                    // timeScale is 1 + 0.27 + 0.0125 = 1.2825.
                    Time.timeScale = 1 + Score.planets * 0.0027f + bonus;
                }
            }
            else
            {
                Time.timeScale = 1;
            }
            
        }

        realTime = Time.realtimeSinceStartup - lastRealtime;
        lastRealtime = Time.realtimeSinceStartup;
    }
}
