/*
 * UI button hooks that open the leaderboard or achievements view through SocialWrapper.instance.
 */
using UnityEngine;

public class SocialActions : MonoBehaviour {

    public void ShowLeaderboard()
    {
        SocialWrapper.instance.ShowLeaderboard();
    }

    public void ShowAchievements()
    {
        SocialWrapper.instance.ShowAchievements();
    }

}
