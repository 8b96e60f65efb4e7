/*
 * Checks the in-menu leaderboards and the achievement reports against the local social platform
 * that Play.Fresh resets. Scores are reported through SocialWrapper before the submenu opens.
 * Board reads the title and the two columns of the board shown, and Rows counts the active
 * LeaderboardRow objects. The tests expect the boards in the order High Score, Most Planets, Best
 * Time, stepped through with next or a backwards drag, and expect the first board to match the
 * current character. Other tests cover sign-in on first use, empty and offline boards, and a late
 * result for a board that is no longer shown.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	static int Rows() { return Runtime.GameObjects.Count(g => g.activeInHierarchy && g.GetComponent<LeaderboardRow>() != null); }

	static void Board(string title, string user, string score)
	{
		Assert.Equal(title, Play.Text("title"));
		Assert.Equal(user, Play.Text("leftColumn"));
		Assert.Equal(score, Play.Text("rightColumn"));
	}

	[Fact]
	public void LeaderboardsOpenOnTheCharactersBoardAndSwitchWithNextAndFlick()
	{
		Play.Fresh();
		SocialWrapper.instance.ReportScore(1234);
		// The lower second score does not replace 1234, which the board shows with a group
		// separator.
		SocialWrapper.instance.ReportScore(200);
		SocialWrapper.instance.ReportPlanets(7);
		// A time of 59.32 seconds is shown as 00:59:32, that is minutes, seconds and hundredths.
		SocialWrapper.instance.ReportTime(59.32f);
		Play.Run("wait 1", "click modeLeaderboardsButton");
		Board("High Score", "LOCAL USER", "1,234");
		Assert.Equal(2, Rows());
		Play.Run("click nextButton");
		Board("Most Planets", "LOCAL USER", "7");
		Play.Run("click nextButton");
		Board("Best Time", "LOCAL USER", "00:59:32");
		Play.Run("drag -300");
		Board("Most Planets", "LOCAL USER", "7");
		Assert.Equal(1, Rows());

		// Choosing character 1 before reopening makes the leaderboards start on Best Time, the
		// board of that character's timed mode.
		Play.Run("click modeCharactersButton", "click nextButton", "click modeLeaderboardsButton");
		Assert.Equal(1, Character.Current());
		Board("Best Time", "LOCAL USER", "00:59:32");
		Play.Clean();
	}

	[Fact]
	public void AClassicGameOverPutsScoreAndPlanetsOnTheBoards()
	{
		Play.Fresh();
		Play.Run("wait 1", "click startButton", "wait 2");
		// Tap when the ship heads for a planet until it lands once, then tap it away from every planet until the game is over.
		for (int f = 0; f < 3000 && Score.GetHighScore() == 0; f++)
		{
			Transform s = Game.instance.player.transform;
			// For each planet other than the current one, ahead holds its offset from the ship at
			// the moment the ship, moving along its heading at 6 units per second, reaches the
			// planet's depth on that heading, with the planet shifted by its scroll speed over
			// that time.
			var ahead = Runtime.GameObjects.Select(o => o.GetComponent<Planet>()).Where(p => p != null && p.gameObject != Game.instance.currentPlanet)
				.Select(p => p.transform.position + Vector3.right * p.scrollingSpeed * Vector3.Dot(s.up, p.transform.position - s.position) / 6f - s.position);
			// Before the first landing it taps when a planet lies ahead within 0.4 of the heading
			// line; after that it taps only when every planet is behind, so the ship flies off and
			// the game ends.
			bool tap = Game.instance.playerMode == Game.PlayerMode.orbit && (Score.planets == 0
				? ahead.Any(d => Vector3.Dot(s.up, d) > 0 && Vector3.Cross(s.up, d).magnitude < 0.4f)
				: ahead.All(d => Vector3.Dot(s.up, d) < 0));
			Play.Run(tap ? "tap" : "wait 0.016");
		}
		// The loop stops as soon as a high score is recorded, so this fails if 3000 steps pass
		// without one.
		Assert.True(Score.GetHighScore() > 0);
		Play.Run("wait 5", "click modeLeaderboardsButton");
		// The same format string is used as on the board, so the expected text matches the board
		// exactly.
		Board("High Score", "LOCAL USER", Score.GetHighScore().ToString("#,###0.#"));
		Play.Run("click nextButton");
		Board("Most Planets", "LOCAL USER", Score.GetHighPlanets().ToString());
		Play.Clean();
	}

	[Fact]
	public void AClaimedTierReachesThePlatformAndIsNotReportedAgainAfterARestart()
	{
		Play.Fresh();
		Play.Run("wait 1");
		// A multiplier of 20 reaches the silver tier directly, and bronze is never reported.
		Achievements.instance.OnMultiplierChange(20);
		// A death between fast landings starts the count in a row again.
		Achievements.instance.OnLandedFast();
		Achievements.instance.OnLandedFast();
		Achievements.instance.OnPlayerDied();
		Achievements.instance.OnLandedFast();
		Achievements.instance.OnLandedFast();
		Play.Run("click modeInfoButton", "click achievementsButton");
		Assert.Contains("Achievement ach_multiplier_silver: 100%", Play.Log);
		Assert.DoesNotContain("ach_multiplier_bronze", Play.Log);
		Assert.DoesNotContain("ach_fastinarow", Play.Log);
		// This makes three fast landings since the death, enough for the bronze in-a-row tier.
		Achievements.instance.OnLandedFast();
		Assert.Contains("posting acheivement! ach_fastinarow_bronze", Play.Log);
		Play.Restart();
		Achievements.instance.OnMultiplierChange(20);
		Play.Run("wait 1", "click modeInfoButton", "click achievementsButton");
		// After Restart, the repeated multiplier change reports no progress, yet the platform
		// still lists silver at 100%.
		Assert.DoesNotContain("reported progress", Play.Log);
		Assert.Contains("Achievement ach_multiplier_silver: 100%", Play.Log);
		Play.Clean();
	}

	[Fact]
	public void SocialButtonsSignInFirstThenOpenThePlatformScreens()
	{
		Play.Fresh();
		Social.ResetLocalPlatform();
		// The reset platform starts signed out, so the first leaderboard click signs in instead of
		// showing the boards.
		Play.Run("wait 1", "click modeInfoButton", "click leaderboardButton");
		Assert.True(Social.localUser.authenticated);
		Assert.DoesNotContain("Leaderboards: none", Play.Log);
		SocialWrapper.instance.ReportScore(500);
		Play.Run("click leaderboardButton", "click achievementsButton");
		// Once signed in, the same button lists the reported score.
		Assert.Contains("1. Local User: 500", Play.Log);
		Play.Clean();
	}

	[Fact]
	public void AnEmptyBoardSignsInAndSaysSoAndOfflineSaysNoNetwork()
	{
		Play.Fresh();
		Social.ResetLocalPlatform();
		Play.Run("wait 1", "click modeLeaderboardsButton");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("High Score", Play.Text("title"));
		// With no scores reported, the open board signs in and then shows the load failure
		// message.
		Assert.Equal("Couldn't load scores", Play.Text("statusText"));

		// Left, signed out and opened again: only the open submenu fetches on the next sign-in.
		Play.Run("click modeCharactersButton");
		Social.ResetLocalPlatform();
		Play.Run("click modeLeaderboardsButton");
		// Splitting on the phrase and subtracting one counts its occurrences: one from the first
		// open and one from the reopen, so the submenu that was left made no fetch of its own.
		Assert.Equal(2, Play.Log.Split("zero scores").Length - 1);

		SocialWrapper.instance.ReportScore(300);
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.Run("click modeCharactersButton", "click modeLeaderboardsButton");
		Assert.Equal("Leaderboards", Play.Text("title"));
		Assert.Equal("No Network\nConnection :(", Play.Text("statusText"));
		// Offline, the submenu shows the network message and no rows, even though a score was
		// reported.
		Assert.Equal(0, Rows());
		Play.Clean();
	}

	[Fact]
	public void AResultForABoardTheUserHasLeftIsDropped()
	{
		Play.Fresh();
		SocialWrapper.instance.ReportScore(1234);
		SocialWrapper.instance.ReportPlanets(7);
		Play.Run("wait 1", "click modeLeaderboardsButton", "click nextButton");
		// The local platform answers at once; a slower one answers the High Score request after the switch.
		LeaderboardsSubmenu submenu = Play.Find<LeaderboardsSubmenu>();
		// Binds a delegate to the open submenu's OnDataReturn by name, so the High Score data
		// arrives after the view has moved on to Most Planets.
		var late = (SocialWrapper.OnLeaderboardData)Delegate.CreateDelegate(typeof(SocialWrapper.OnLeaderboardData), submenu, "OnDataReturn");
		SocialWrapper.instance.LoadLeaderboardData(SocialWrapper.BOARD_HIGHSCORE, late);
		Play.Run("wait 0.1");
		Board("Most Planets", "LOCAL USER", "7");
		// The late result is dropped: the Most Planets board and its single row are unchanged.
		Assert.Equal(1, Rows());
		Play.Clean();
	}
}
