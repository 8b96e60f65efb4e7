/*
 * Holds the state of a round in statics: score, lives, planets advanced and two multipliers. The
 * static multiplier rises with each landing; the time multiplier rises with fast landings and
 * falls with slow laps. Game calls these methods as things happen, and each change is broadcast
 * through static events. At game over, the high score, most planets and best time are stored in
 * PlayerPrefs, and results are turned into stars.
 */
using UnityEngine;

public class Score {

    public delegate void FlatEvent();
    public static event FlatEvent OnScoreChange;
    public static event FlatEvent OnLivesChange;
    public delegate void PositionEvent(Vector3 planetPosition, Vector3 playerPosition);
    public static event PositionEvent OnPlanetsChange;
    public static event FlatEvent OnSkip;
    public static event FlatEvent OnFast;
    public static event FlatEvent OnMultplierChange;
    public static event FlatEvent OnRow;
    public static event FlatEvent OnGameOver;

    /// <summary>
    /// Lives start at 3, and AddLife caps them at 5.
    /// </summary>
    public static int lives = 3;
    public static int planets;
    public static int score;

    static int timeMultiplier = 1;
    static int staticMultiplier = 1;
    /// <summary>
    /// Set by the first fast landing after a reset, so the so-fast effect and sound play once per
    /// streak.
    /// </summary>
    static bool soFastStreak;

    public static int lastAddedScore = 0;
    public static bool wasHighScore = false;

    /// <summary>
    /// Raises the event only when it has at least one subscriber.
    /// </summary>
    private static void Fire(FlatEvent e)
    {
        if (e != null)
        {
            e();
        }
    }

    public static void Reset()
    {
        score = 0;
        lives = 3;
        planets = 0;
        timeMultiplier = 1;
        staticMultiplier = 1;
        wasHighScore = false;
    }

    public static void IncreaseStatic()
    {
        // Game calls this before LandedPlanet, so each landing is scored with the raised value.
        staticMultiplier++;
        ShowMultiplier();
        if (IsSpecialMode())
            return;
        Achievements.instance.OnMultiplierChange( (int)GetMultiplier() );
    }

    public static void ResetSoFast()
    {
        soFastStreak = false;
    }

    public static void IncreaseTime()
    {
        // The time multiplier steps 1, 2, 5, 8, 11 and so on.
        if (timeMultiplier > 1)
            timeMultiplier += 3;
        else
            timeMultiplier++;
        ShowMultiplier();
        if (!soFastStreak)
        {
            Fire(OnFast);
            Sound.instance.SoundSoFast();
            soFastStreak = true;
        }

        Achievements.instance.OnMultiplierChange((int)GetMultiplier());
    }

    public static void DecreaseTime()
    {
        // Each slow lap takes 2 off without going below 1: 8 becomes 6, and 2 drops to 1.
        if (timeMultiplier > 2)
        {
            timeMultiplier -= 2;
            ShowMultiplier();
        }
        else if (timeMultiplier != 1)
        {
            timeMultiplier = 1;
            ShowMultiplier();
        }
    }

    public static void LandedPlanet(int distance, Vector3 planetPosition, Vector3 playerPosition)
    {
        planets += distance;
        int bonus = 100;
        if (distance > 1)
        {
            bonus = 400;
            Fire(OnSkip);
            Sound.instance.SoundSkipped();
        }

        // The time part counts only above 1. A 2-planet skip with staticMultiplier 3 and
        // timeMultiplier 5 scores 400 x 8 = 3200; with timeMultiplier 1 it scores 400 x 3.
        int multipliers = staticMultiplier + (timeMultiplier > 1 ? timeMultiplier : 0);
        score += bonus * multipliers;
        lastAddedScore = bonus * multipliers;

        Fire(OnScoreChange);

        if (OnPlanetsChange != null)
        {
            OnPlanetsChange(planetPosition, playerPosition);
        }

        if (IsSpecialMode())
        {
            return;
        }
    }

    public static void InARow()
    {
        // The in-a-row effect and sound play only while a life can still be gained.
        if (lives < 5)
        {
            Fire(OnRow);
            Sound.instance.SoundOneUp();
        }
    }

    static bool IsSpecialMode()
    {
        return Game.instance.gameMode != Game.GameMode.normal;
    }

    public static void GameOver()
    {
        // Timed runs do not report score or planets to SocialWrapper.
        if ( !IsSpecialMode() )
        {
            SocialWrapper.instance.ReportScore(score);
            SocialWrapper.instance.ReportPlanets(planets);
        }

        if (score > GetHighScore())
        {

            wasHighScore = true;
            Debug.Log("it was a highscore!!");
            PlayerPrefs.SetInt("highscore", score);
        }

        if (planets > GetHighPlanets())
        {
            Debug.Log("it was a high planets!!");
            PlayerPrefs.SetInt("highplanets", planets);
        }

        Sound.instance.SoundGameOver();

        Fire(OnGameOver);
    }

    public static void GameOverTimed()
    {
        staticMultiplier = 1;
        timeMultiplier = 1;
        soFastStreak = false;


        SocialWrapper.instance.ReportTime(Game.instance.timer);

        // A lower time is better. With no saved time the bar is 9999, so any run under 9999
        // seconds is stored.
        if (Game.instance.timer < GetBestTime())
        {
            Debug.Log("WAS BEST TIME");
            wasHighScore = true;
            PlayerPrefs.SetFloat("besttime", Game.instance.timer);
        }
        Sound.instance.SoundGameOver();

        Fire(OnGameOver);
    }

    public static int GetHighScore()
    {
        if (PlayerPrefs.HasKey("highscore"))
            return PlayerPrefs.GetInt("highscore");
        else
            return 0;
    }

    public static int GetHighPlanets()
    {
        if (PlayerPrefs.HasKey("highplanets"))
            return PlayerPrefs.GetInt("highplanets");
        else
            return 0;
    }

    public static float GetBestTime()
    {
        if (PlayerPrefs.HasKey("besttime"))
            return PlayerPrefs.GetFloat("besttime");
        else
            return 9999;
    }

    public static void AddLife(int amount)
    {
        // Timed mode leaves lives unchanged.
        if (IsSpecialMode()) {
            return;
        }
        lives += amount;
        lives = Mathf.Min(lives, 5);
        Fire(OnLivesChange);
    }

    public static void ResetTime()
    {
        timeMultiplier = 1;
    }

    public static void PlayerDied()
    {
        staticMultiplier = 1;
        timeMultiplier = 1;
        soFastStreak = false;
        ShowMultiplier();
    }

    public static void Fast()
    {
        Fire(OnFast);
    }

    public static float GetMultiplier()
    {
        float add = 0;
        if (timeMultiplier > 1)
            add = timeMultiplier;
        return staticMultiplier + add;
    }

    static void ShowMultiplier()
    {
        Fire(OnMultplierChange);
    }

    public static int GetStarsFromScore()
    {
        // Gives one star per 200 points plus 25, so 10000 points give 75 stars.
        int stars = 25 + (int)(score * 0.005f);

        return stars;
    }

    public static int GetStarsFromTime(float time)
    {
        // magic number 30 to 180 = seconds
        float min = 30;
        float max = 180;
        // An ease-out over 30 to 180 seconds: 30 s or less gives 500 stars and 180 s or more gives
        // 25. For 105 s, the fraction 0.5 becomes 0.75, Lerp gives 143.75, and the result is
        // truncated to 143.
        float percent = Mathf.Clamp(time, min, max);
        percent = (percent - min) / (max - min);
        percent = 1 - Mathf.Pow(1 - percent, 2);
        int stars = (int)Mathf.Lerp(500, 25, percent);

        return stars;
    }
}
