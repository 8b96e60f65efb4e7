/*
 * Checks that the start button begins a game in orbit, 1 to 1.3 units from the planet that was
 * current on the menu, and swaps the menu for the normal score UI.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartButtonStartsTheGameWithTheShipOrbitingTheFirstPlanet()
	{
		Play.Fresh();
		GameObject first = Game.instance.currentPlanet;
		Play.Run("wait 1", "click startButton", "wait 2");

		Assert.True(Game.instance.active);
		Assert.Equal(Game.PlayerMode.orbit, Game.instance.playerMode);
		Assert.Same(first, Game.instance.currentPlanet);
		float distance = (Game.instance.player.transform.position - first.transform.position).magnitude;
		Assert.InRange(distance, 1f, 1.3f);
		Assert.NotNull(Play.Find<NormalScoreUI>());
		Assert.Null(Play.Find<NewMainMenuController>());
		Play.Clean();
	}
}
