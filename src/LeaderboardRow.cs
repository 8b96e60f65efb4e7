/*
 * Holds the two text cells of one leaderboard row, which the leaderboard submenu fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRow : MonoBehaviour {

    public Text leftColumn;
    public Text rightColumn;
}
