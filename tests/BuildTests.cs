using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void UnlockedShipsAndTheCurrentShipComeBackAfterARestart()
	{
		Play.Fresh();
		Assert.False(Unlocks.IsUnlocked("42"));
		Unlocks.Unlock("42");
		Unlocks.PickCurrentShip("42");
		Play.Restart();
		Assert.True(Unlocks.IsUnlocked("42"));
		Assert.False(Unlocks.IsUnlocked("43"));
		Assert.Equal("42", Unlocks.currentShipID);
		Play.Clean();
	}

	[Fact]
	public void ALandingScores100TimesTheStaticPlusTheTimeMultiplierOnceThatPassesOne()
	{
		Play.Fresh();
		Play.Run("click startButton");
		Action[] before = { () => { }, Score.IncreaseStatic, Score.IncreaseTime, Score.IncreaseTime, Score.DecreaseTime, Score.DecreaseTime };
		int[] added = { 100, 200, 400, 700, 500, 200 };
		for (int i = 0; i < added.Length; i++)
		{
			before[i]();
			Score.LandedPlanet(1, Vector3.zero, Vector3.up);
			Assert.Equal(added[i], Score.lastAddedScore);
			Assert.Equal(added.Take(i + 1).Sum(), Score.score);
		}
		Play.Clean();
	}

	static string[] Posted()
	{
		return Play.Log.Split('\n').Where(l => l.StartsWith("---- posting acheivement! ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1).Trim()).ToArray();
	}

	[Fact]
	public void AnAchievementPostsOnlyTheHighestTierReachedAndEachTierOnceAlsoAfterARestart()
	{
		Play.Fresh();
		AchievementData multiplier = Resources.Load<AchievementDatabase>("Achievement Database").achievements.Single(a => a.name == "multiplier");
		Achievements.instance.OnMultiplierChange(multiplier.silver);
		Achievements.instance.OnMultiplierChange(multiplier.silver);
		Assert.Equal(new[] { multiplier.silverIDAndroid }, Posted());
		Play.Restart();
		Achievements.instance.OnMultiplierChange(multiplier.silver);
		Achievements.instance.OnMultiplierChange(multiplier.gold);
		Assert.Equal(new[] { multiplier.goldIDAndroid }, Posted());
		Play.Clean();
	}
}
