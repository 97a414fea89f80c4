/*
 * Boots with no scene, finds each menu button's point in the show output, then clicks through Play
 * to check that Snake loads its level and Quit sets the quit flag.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void ShowsTheGamesAndClickingAButtonLoadsItsSceneOrQuits() {
		string shown = Play.Run(null, "show");
		Assert.Contains("Box: Games", shown);
		foreach (string game in new[] { "Snake", "Snake 3D", "Bricks", "Space Combat", "Credits", "Quit" })
			Assert.NotEmpty(Play.PointOf(shown, game));

		Assert.Contains("Loaded level Snake", Play.Then("mouse " + Play.PointOf(shown, "Snake"), "press Mouse0", "wait 0.04"));

		Play.Run(null, "mouse " + Play.PointOf(shown, "Quit"), "press Mouse0", "wait 0.1");
		Assert.True(Application.hasQuit);
	}
}
