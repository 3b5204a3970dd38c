using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>Parole requests, the governor's events and the guards' contraband searches.</summary>
public class ParoleEventsSearchTests
{
	readonly ITestOutputHelper output;
	public ParoleEventsSearchTests(ITestOutputHelper output) { this.output = output; }

	// A new game with the tutorial skipped and the first mission message closed.
	static Play NewGame()
	{
		Play play = new Play();
		play.Do("wait 5", "DisableTutorial", "ConfirmButton", "wait 5", "DisableMenu", "wait 1");
		return play;
	}

	// Floors built up to seven, then the Warden's Quarters bought: the billing stand-in pays only
	// from this test's own call on, and the game's purchase callback builds the floor.
	static void BuyWardensQuarters(Play play)
	{
		while (play.Manager.numFloors < 7)
			play.Do("FloorMenu1_BuyButton", "wait 1", "DisableMenu");
		GoogleIAB.Pay();
		play.Do("FloorMenu0_BuyButton", "wait 1", "DisableMenu");
	}

	// Prisoners hired as the offers come, until there are at least n.
	static void Hire(Play play, int n)
	{
		for (int i = 0; i < 20 && play.Manager.prisonerList.Count < n; i++)
			play.Do("wait 20", "DisableMenu", "PeopleButton", "GetPrisoner", "GetPrisoner", "GetPrisoner", "DisableMenu", "wait 7");
	}

	// The game played on for that long, each menu that pops up closed.
	static void Play(Play play, int seconds)
	{
		for (int i = 0; i < seconds; i += 5)
			play.Do(Time.timeScale == 0 ? "DisableMenu" : "wait 0", "wait 5");
	}

	// A text as "screen" shows it.
	static string Shown(string text) { return text.Replace("\n", " / "); }

	static Data GameData(Play play) { return play.Get<Data>("data"); }

	// The screen point of the first active tagged object of that name, as "screen" shows it.
	static string PointOf(Play play, string tag, string name)
	{
		Match m = Regex.Match(play.Screen(), @"\[" + tag + @"\] " + Regex.Escape(name) + @" at (-?\d+ -?\d+)");
		Assert.True(m.Success, "no " + name + " on screen");
		return m.Groups[1].Value;
	}

	[Fact]
	public void AParoleRequestComesOnItsTimerAndIsJudgedFromTheRapSheet()
	{
		using (Play play = NewGame())
		{
			BuyWardensQuarters(play);
			Hire(play, 6);
			play.Do("DisableMenu", "wait 20");
			Assert.Contains("Created parole request...", play.Log);
			GameManager manager = play.Manager;
			Prisoner request = Assert.Single(manager.paroleRequest);
			Assert.Contains("ParoleRequest0_Name: " + request.inmateName, play.Do("InfoButton", "screen"));

			string sheet = play.Do("ParoleRequest0_Button", "screen");
			Assert.Contains("RapSheet_Name: " + request.inmateName, sheet);
			Assert.Contains("RapSheet_Crime: " + request.rapSheet.crime, sheet);
			bool correct = play.Get<bool>("correctVerdict");
			Assert.Contains("RapSheet_Remarks: " + (correct ? request.rapSheet.paroleRemarkGrant : request.rapSheet.paroleRemarkDeny), sheet);

			int bux = play.Get<int>("bux");
			string verdict = play.Do("RapSheetButtonGrant", "screen");
			Assert.Contains("EventMenu_MessageBody: " + Shown(correct ? GameData(play).paroleTextGrantGood : GameData(play).paroleTextGrantBad), verdict);
			play.Do("DisableMenu");
			Play(play, 60);
			Assert.Equal(bux + (correct ? 1 : 0), play.Get<int>("bux"));
			Assert.Contains("Prisoner was paroled...", play.Log);
			Assert.Contains("Destroying gameobject for prisoner " + request.inmateName, play.Log);
			Assert.DoesNotContain(request, manager.prisonerList);
			Assert.Empty(manager.paroleRequest);
		}
	}

	[Fact]
	public void AnEventOnItsTimerIsAcceptedAndRunsToItsResult()
	{
		using (Play play = NewGame())
		{
			play.Do("wait 110");
			EventClass offer = play.Get<EventClass>("activeEvent");
			Assert.True(play.Get<bool>("menuEvent"));
			Assert.Contains("EventMenu_MessageBody: " + Shown(play.Get<string>("activeEventText")), play.Screen());
			int bux = play.Get<int>("bux");
			int prisoners = play.Manager.numPrisoners + play.Get<System.Collections.Generic.List<PrisonerClass>>("prisonersToSpawn").Count;
			play.Do("EventMenuButtonAccept", "wait 5");
			// The first offer of this seed: a badass prisoner, brought in and paid for at once.
			Assert.Equal(EnumEventType.Badass, offer.eventType);
			Assert.False(play.Get<bool>("activeEventInProgress"));
			Assert.Equal(bux + offer.reward, play.Get<int>("bux"));
			Assert.Equal(prisoners + 1, play.Manager.numPrisoners);
		}
	}

	[Fact]
	public void AGuardSearchesHisFloorAndTheIconShowsWhatWasFound()
	{
		using (Play play = NewGame())
		{
			play.Do("wait 10");
			float money = play.Get<float>("money");
			play.Do("tap " + PointOf(play, "Guard", "Guard(Clone)"), "ActionMenuSearch", "StartSearch");
			Assert.Equal(money - 5000, play.Get<float>("money"));
			play.Do("wait 40");
			play.Do("tap " + PointOf(play, "SearchIcon", "Search Icon"));
			Match found = Regex.Match(play.Log, @"Numcontraband Found: (\d+)");
			Assert.True(found.Success);
			Assert.True(play.Get<bool>("menuSearch"));
			string screen = play.Screen();
			int total = int.Parse(Regex.Match(screen, @"SearchMenu_Total: ([\d,]+)").Groups[1].Value.Replace(",", ""));
			Assert.Equal(money - 5000 + total, play.Get<float>("money"));
		}
	}
}
