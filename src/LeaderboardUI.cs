/*
 * Leaderboard screen. Start hides all status texts and then shows one of them: not available, sign
 * in, or loading. The choice depends on whether SocialWrapper is available and whether the user is
 * signed in. OnDataReturn hides loading and adds one row per entry. SignIn forwards to
 * SocialWrapper.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class LeaderboardUI : MonoBehaviour {

    public GameObject notAvailableText;
    public GameObject signinText;
    public GameObject leaderboardLoadingText;

    public RectTransform tableContainer;
    public GameObject leaderboardRowPrefab;

    void Start()
    {
        // Every status text is hidden first, so only the branch taken below decides which one is
        // visible.
        leaderboardLoadingText.SetActive(false);
        notAvailableText.SetActive(false);
        signinText.SetActive(false);

        leaderboardLoadingText.SetActive(false);

        if (!SocialWrapper.instance.IsAvailable())
        {
            notAvailableText.SetActive(true);
        }
        else
        {
            if (!SocialWrapper.instance.IsAuthenticated())
            {
                signinText.SetActive(true);
            }
            else
            {
                leaderboardLoadingText.SetActive(true);
                signinText.SetActive(false);
                print("!!!!!!! I shouldnt exist !!!!!!!!!");
            }
        }
    }

    void OnDataReturn(LeaderboardEntry[] entries)
    {
        leaderboardLoadingText.SetActive(false);
        print("... leaderboard score request returned!");
        // Rows are added after any existing ones without clearing them. Constructor is called by
        // name through SendMessage, so renaming it on LeaderboardRowUI breaks this step.
        foreach (LeaderboardEntry e in entries)
        {
            GameObject row = GameObject.Instantiate(leaderboardRowPrefab, tableContainer);
            row.SendMessage("Constructor", e);
        }
    }

    public void SignIn()
    {
        SocialWrapper.instance.SignIn();
    }
}
