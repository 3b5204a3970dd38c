/*
 * Starts a new game, lets it run ten seconds, then checks the money and star labels, the log, the
 * first tutorial text, the shop floor, the two benches and the one guard still far to the left.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameAddsTheShopFloorAndSendsTheWardenIn()
	{
		using (Play play = new Play())
		{
			play.Do("wait 10");
			string screen = play.Screen();
			Assert.Contains("MoneyLabel: 82,032,040", screen);
			// Carriage returns are dropped so the trailing newline ends the label on any line
			// ending, and a longer star count cannot match.
			Assert.Contains("BuxLabel: 0\n", screen.Replace("\r", ""));
			Assert.Contains("Spawning Warden...", play.Log);
			Assert.Contains("TutorialMenu_Message: " + play.Get<Data>("data").tutorialText[0].Replace("\n", " / "), screen);
			GameManager manager = play.Manager;
			Assert.Equal(2, manager.numFloors);
			Assert.Equal("Floor Shop", manager.floor[2].floorType);
			Assert.Equal(2, manager.workBenches.Count);
			Guard warden = Assert.Single(manager.guardList);
			Assert.True(warden.transform.position.x < -1500, "the warden walks in from the door");
		}
	}
}
