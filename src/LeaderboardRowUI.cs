/*
 * Fills one leaderboard row from a LeaderboardEntry and highlights the player's own row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRowUI : MonoBehaviour {

    public Text rank, user, score;

    public void Constructor(LeaderboardEntry entry)
    {

        rank.text = entry.rank.ToString();
        user.text = entry.user;
        score.text = entry.score.ToString();

        // All three cells turn yellow only for the entry flagged as the current user.
        if(entry.isUser)
        {
            rank.color = Color.yellow;
            user.color = Color.yellow;
            score.color = Color.yellow;
        }
    }

}
