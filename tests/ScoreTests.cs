/*
 * Checks the points that one planet landing adds as the static and time multipliers rise and fall,
 * calling Score's static methods directly and checking both the last addition and the running
 * total.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreTests
{
	[Fact]
	public void ALandingScores100TimesTheStaticPlusTheTimeMultiplierOnceThatPassesOne()
	{
		Play.Fresh();
		Play.Run("click startButton");
		Action[] before = { () => { }, Score.IncreaseStatic, Score.IncreaseTime, Score.IncreaseTime, Score.DecreaseTime, Score.DecreaseTime };
		// Each entry is the score expected after the matching step in before, and the running
		// total is checked as the sum of the entries so far.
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
}
