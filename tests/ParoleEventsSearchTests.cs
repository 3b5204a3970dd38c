using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Parole requests, the governor's events and the guards' contraband searches.</summary>
public class ParoleEventsSearchTests
{
	// Prisoners hired as the offers come, until there are at least n.
	static void Hire(Play play, int n)
	{
		for (int i = 0; i < 20 && play.Manager.prisonerList.Count < n; i++)
			play.Do("wait 20", "DisableMenu", "PeopleButton", "GetPrisoner", "GetPrisoner", "GetPrisoner", "DisableMenu", "wait 7");
	}

	// A text as "screen" shows it.
	static string Shown(string text) { return text.Replace("\n", " / "); }

	static Data GameData(Play play) { return play.Get<Data>("data"); }

	[Fact]
	public void AParoleRequestComesOnItsTimerAndIsJudgedFromTheRapSheet()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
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
			// A minute played on, whatever pops up closed.
			for (int i = 0; i < 60; i++)
				play.Do(Time.timeScale == 0 ? "DisableMenu" : "wait 0", "wait 1");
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
		using (Play play = Play.TutorialSkipped())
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

	// One offer of that type, the others declined as they come.
	static EventClass Offer(Play play, EnumEventType type)
	{
		for (int i = 0; i < 40; i++)
		{
			play.Do("DebugStartEvent", "wait 2");
			EventClass offer = play.Get<EventClass>("activeEvent");
			if (play.Get<bool>("menuEvent") && offer.eventType == type)
				return offer;
			play.Do("EventMenuButtonDecline");
		}
		throw new Xunit.Sdk.XunitException("no " + type + " offer");
	}

	// The newest request, for a prisoner whose time served makes granting right (a long time) or
	// wrong (none), judged from its rap sheet: the verdict's message shown, then closed.
	static Prisoner Judge(Play play, float prisonTime, string button, string message)
	{
		GameManager manager = play.Manager;
		manager.CreateParoleRequest();
		Prisoner prisoner = manager.paroleRequest[manager.paroleRequest.Count - 1];
		prisoner.prisonTime = prisonTime;
		prisoner.maxConduct = 100;
		Assert.Contains("EventMenu_MessageBody: " + Shown(message), play.Do("InfoButton", "ParoleRequest0_Button", button, "screen"));
		play.Do("DisableMenu");
		return prisoner;
	}

	[Fact]
	public void EachVerdictPaysOrCostsAsItShould()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			Hire(play, 10);
			Data data = GameData(play);
			int bux = play.Get<int>("bux");

			// A right grant: the prisoner walks out and a gold star is paid on closing.
			Prisoner prisoner = Judge(play, 100000, "RapSheetButtonGrant", data.paroleTextGrantGood);
			Assert.Equal(++bux, play.Get<int>("bux"));
			Assert.True(Play.Get<bool>(prisoner, "paroled"));

			// A wrong grant lets him go all the same, without the star.
			prisoner = Judge(play, 0, "RapSheetButtonGrant", data.paroleTextGrantBad);
			Assert.Equal(bux, play.Get<int>("bux"));
			Assert.True(Play.Get<bool>(prisoner, "paroled"));

			// A right denial keeps him, without the star and without harm.
			prisoner = Judge(play, 0, "RapSheetButtonDeny", data.paroleTextDenyGood);
			Assert.Equal(bux, play.Get<int>("bux"));
			Assert.False(Play.Get<bool>(prisoner, "paroled"));
			Assert.Equal(100, prisoner.maxConduct);
			Assert.False(play.Get<bool>("wrongfulParoleDenial"));

			// A wrong denial costs him 5 of his conduct ceiling and goes on the warden's record.
			prisoner = Judge(play, 100000, "RapSheetButtonDeny", data.paroleTextDenyBad);
			Assert.Equal(bux, play.Get<int>("bux"));
			Assert.Equal(95, prisoner.maxConduct);
			Assert.True(play.Get<bool>("wrongfulParoleDenial"));
			Assert.DoesNotContain(prisoner, play.Manager.paroleRequest);
			Assert.True(prisoner.onParoleRequestHistoryList);
		}
	}

	[Fact]
	public void ThreeRightVerdictsBringTheGovernorsWordAndTwelveHireHisCousin()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			Hire(play, 10);
			GameManager manager = play.Manager;
			Data data = GameData(play);
			for (int i = 0; i < 3; i++)
			{
				Assert.False(play.Get<bool>("menuMessage"));
				Judge(play, 0, "RapSheetButtonDeny", data.paroleTextDenyGood);
			}
			Assert.True(play.Get<bool>("menuMessage"));
			Assert.Contains("MessageMenu_MessageBody: " + Shown(data.govVisitText10Paroles), play.Screen());
			play.Do("DisableMenu");

			// As if eight more right verdicts had followed: the twelfth brings the cousin in.
			Play.Set(manager, "numConsecutiveCorrectVerdict", 11);
			Judge(play, 0, "RapSheetButtonDeny", data.paroleTextDenyGood);
			Assert.Contains("MessageMenu_MessageBody: " + Shown(data.govVisitTextCousinJob), play.Screen());
			play.Do("DisableMenu", "wait 5");
			Assert.True(manager.cousin);
			Assert.Contains(manager.cousin, manager.guardList);
			Assert.Equal(data.cousin.guardName, manager.cousin.guardName);
		}
	}

	[Fact]
	public void AnEleventhRequestDeniesTheOldest()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			for (int i = 0; i < 16; i++)
				play.Do("DebugAddPrisoner");
			play.Do("wait 34");
			GameManager manager = play.Manager;
			manager.CreateParoleRequest();
			Prisoner oldest = manager.paroleRequest[0];
			for (int i = 0; i < 10; i++)
				manager.CreateParoleRequest();
			Assert.Equal(10, manager.paroleRequest.Count);
			Assert.DoesNotContain(oldest, manager.paroleRequest);
			Assert.Contains(oldest, manager.paroleRequestHistory);
			Assert.False(Play.Get<bool>(oldest, "paroled"));
		}
	}

	// Plays on until the running event ends, closing whatever else pops up meanwhile.
	static void AwaitResult(Play play, int seconds)
	{
		for (int i = 0; i < seconds && play.Get<bool>("activeEventInProgress"); i++)
			play.Do(Time.timeScale == 0 ? "DisableMenu" : "wait 0", "wait 1");
		Assert.False(play.Get<bool>("activeEventInProgress"));
	}

	// The result shown, and the gold stars paid when it is closed.
	static void AssertResult(Play play, string text, int stars)
	{
		Assert.True(play.Get<bool>("menuEventComplete"));
		Assert.Contains("EventMenu_MessageBody: " + Shown(text), play.Screen());
		int bux = play.Get<int>("bux");
		play.Do("DisableMenu");
		Assert.Equal(bux + stars, play.Get<int>("bux"));
	}

	[Fact]
	public void ACelebrityKeptUnhurtPaysAndAHurtOneDoesNot()
	{
		using (Play play = Play.TutorialSkipped())
		{
			Data data = GameData(play);
			EventClass offer = Offer(play, EnumEventType.Celebrity);
			play.Do("EventMenuButtonAccept", "wait 5");
			Assert.True(play.Manager.celebrityPrisoner.isCelebrity);
			AwaitResult(play, 100);
			AssertResult(play, data.eventCelebrityTextPassed, offer.reward);
			Assert.False(play.Manager.celebrityPrisoner.isCelebrity);

			offer = Offer(play, EnumEventType.Celebrity);
			play.Do("EventMenuButtonAccept", "wait 5");
			play.Manager.celebrityPrisoner.TakeDamage(5, WeaponType.Fist);
			AwaitResult(play, 100);
			AssertResult(play, data.eventCelebrityTextFailed, 0);
		}
	}

	[Fact]
	public void AnInspectionPassesWhenCalmFailsOverAHostilePrisonerAndEndsWithTheInspector()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.Do("FloorMenu1_BuyButton", "DisableMenu", "DebugAddPrisoner", "wait 5");
			GameManager manager = play.Manager;
			Inspector inspector = Play.Get<Inspector>(manager, "inspector");
			Data data = GameData(play);

			// She walks one or two of the upper floors and back out.
			EventClass offer = Offer(play, EnumEventType.Inspection);
			play.Do("EventMenuButtonAccept", "wait 10");
			Assert.Equal(State.Inspecting, inspector.state);
			Assert.True(inspector.transform.position.x < -1000, "she walks in");
			Assert.All(inspector.floors, f => Assert.InRange(f, 2, manager.numFloors));
			AwaitResult(play, 300);
			Assert.Equal(new Vector3(-750, 90, -5), inspector.transform.position);
			AssertResult(play, data.eventInspectionTextPassed, offer.reward);

			// A prisoner turning hostile on her floor sends her away.
			offer = Offer(play, EnumEventType.Inspection);
			Prisoner prisoner = manager.prisonerList[0];
			Assert.Equal(1, prisoner.currentLocation.floor);
			play.Do("EventMenuButtonAccept");
			prisoner.GoHostile(true);
			AwaitResult(play, 300);
			AssertResult(play, data.eventInspectionTextFailed, 0);
			prisoner.GoHostile(false);

			// Killed on her rounds, she is mourned and the reward paid all the same.
			offer = Offer(play, EnumEventType.Inspection);
			play.Do("EventMenuButtonAccept", "wait 1");
			inspector.TakeDamage(1000, WeaponType.Fist);
			AwaitResult(play, 30);
			play.Do("wait 6");
			AssertResult(play, data.eventInspectionTextDead1, offer.reward);
		}
	}

	// The warden takes the prisoner into custody and to the electric chair, as taps on the
	// prisoner and then on the chair send him.
	static void Escort(Play play, Prisoner prisoner)
	{
		GameObject warden = play.Manager.guardList[0].gameObject;
		warden.SendMessage("FollowPrisoner", prisoner, SendMessageOptions.DontRequireReceiver);
		play.Until(() => prisoner.inCustody, 30);
		Transform chair = play.Manager.electricChair;
		warden.SendMessage("UpdateTargetPosition", chair.position, SendMessageOptions.DontRequireReceiver);
		warden.SendMessage("StationSelected", chair, SendMessageOptions.DontRequireReceiver);
	}

	[Fact]
	public void AnExecutionPassesInTheChairAndFailsWhenTheTimeRunsOut()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			Hire(play, 6);
			GameManager manager = play.Manager;
			Data data = GameData(play);
			manager.prisonerList[0].rapSheet.numMurders = 1;

			EventClass offer = Offer(play, EnumEventType.Execution);
			Assert.Contains(manager.prisonerToExecute.inmateName + " " + data.eventExecutionTextBefore2, play.Get<string>("activeEventText"));
			play.Do("EventMenuButtonAccept");
			AwaitResult(play, 130);
			AssertResult(play, data.eventExecutionTextAfterFail, 0);

			offer = Offer(play, EnumEventType.Execution);
			Prisoner condemned = manager.prisonerToExecute;
			play.Do("EventMenuButtonAccept");
			Escort(play, condemned);
			AwaitResult(play, 130);
			Assert.Contains("Tallied electric chair death.", play.Log);
			AssertResult(play, data.eventExecutionTextAfterPass, offer.reward);
		}
	}

	[Fact]
	public void OnceTheCousinIsDeadTheGovernorWitnessesTheExecutionAndHisDeathBringsTheGovernator()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			Hire(play, 8);
			GameManager manager = play.Manager;
			Data data = GameData(play);
			// The cousin, hired after twelve right verdicts in a row, killed.
			Play.Set(manager, "numConsecutiveCorrectVerdict", 11);
			Judge(play, 0, "RapSheetButtonDeny", data.paroleTextDenyGood);
			play.Do("DisableMenu", "wait 5");
			manager.cousin.TakeDamage(10000, WeaponType.Fist);
			play.Do("wait 5");
			Assert.True(play.Get<bool>("superExecutionEventUnlocked"));
			Assert.Contains("MessageMenu_MessageBody: " + Shown(data.govVisitTextCousinDead + data.eventWardenName), play.Screen());
			play.Do("DisableMenu", "wait 5");
			Guard governor = manager.governor;
			Assert.Equal(data.governor.guardName, governor.guardName);

			manager.prisonerList[0].rapSheet.numMurders = 1;
			EventClass offer = Offer(play, EnumEventType.Execution);
			Assert.Contains(data.eventExecutionTextBefore2Gov, play.Get<string>("activeEventText"));
			Prisoner condemned = manager.prisonerToExecute;
			play.Do("EventMenuButtonAccept");
			for (int i = 0; i < 90 && Play.Get<GovernorState>(governor, "governorState") != GovernorState.WaitingForExecution; i++)
				play.Do(Time.timeScale == 0 ? "DisableMenu" : "wait 0", "wait 1");
			Assert.Equal(manager.wardensQuartersFloor, governor.currentLocation.floor);
			Escort(play, condemned);
			AwaitResult(play, 200);
			Assert.True(play.Get<bool>("executionEventSuccessful"));
			AssertResult(play, data.eventExecutionTextAfterPass, offer.reward);

			// The governor killed: every inmate at his best conduct, and the Governator in his place.
			governor.TakeDamage(1000, WeaponType.Generic);
			play.Until(() => play.Get<bool>("menuDeadWarden"), 10);
			Assert.Contains("DeadWardenMenu_Message: " + Shown(data.firstDeadGovernorText), play.Screen());
			Assert.All(manager.prisonerList, p => Assert.Equal(p.maxConduct, p.conduct));
			Assert.Equal(data.governator.guardName, manager.guardList.First(g => g.isGovernor).guardName);
			play.Do("DisableMenu", "wait 21");
			Assert.Contains("MessageMenu_MessageBody: " + Shown(data.govVisitTextGovDead + data.eventWardenName), play.Screen());
		}
	}

	[Fact]
	public void CrowdedBadassTradeAndFreeEventsPayAtOnceAndADeclinePutsTheNextOff()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Data data = GameData(play);
			var arrivals = play.Get<System.Collections.Generic.List<PrisonerClass>>("prisonersToSpawn");
			int bux = play.Get<int>("bux");

			EventClass offer = Offer(play, EnumEventType.Crowded);
			play.Do("EventMenuButtonDecline");
			Assert.False(play.Get<bool>("menuEvent"));
			Assert.InRange(play.Get<float>("eventTimer") - Time.time, 59.9f, 120);

			offer = Offer(play, EnumEventType.Crowded);
			int queued = arrivals.Count;
			play.Do("EventMenuButtonAccept");
			Assert.Equal(queued + (int)offer.numValue1, arrivals.Count);
			Assert.Equal(bux += offer.reward, play.Get<int>("bux"));

			offer = Offer(play, EnumEventType.Badass);
			play.Do("EventMenuButtonAccept");
			Assert.Contains(arrivals[arrivals.Count - 1].inmateName, data.badassPrisoners.Select(b => b.inmateName));
			Assert.Equal(bux += offer.reward, play.Get<int>("bux"));

			offer = Offer(play, EnumEventType.Trade);
			float money = play.Get<float>("money");
			play.Do("EventMenuButtonAccept");
			Assert.Equal(money - offer.numValue1, play.Get<float>("money"));
			Assert.Equal(bux += offer.reward, play.Get<int>("bux"));

			// Only a prison short of money is given stars for nothing.
			Play.Set(manager, "money", 1000f);
			offer = Offer(play, EnumEventType.Free);
			play.Do("EventMenuButtonAccept");
			Assert.Equal(bux += offer.reward, play.Get<int>("bux"));
			Assert.False(play.Get<bool>("activeEventInProgress"));
		}
	}

	// The warden sent to search his floor; false when no search began.
	static bool Search(Play play)
	{
		play.Tap(play.Manager.guardList[0]);
		play.Do("ActionMenuSearch", "StartSearch");
		return play.Manager.guardList[0].searching;
	}

	[Fact]
	public void ASearchPaysForItsFindsTakesTheShivCleansTheGraffitiAndNeedsItsCost()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.Do("DebugAddPrisoner", "wait 10");
			GameManager manager = play.Manager;
			Data data = GameData(play);
			Prisoner armed = manager.prisonerList[0];
			Play.Get<WeaponType[]>(armed, "weapons")[1] = WeaponType.Shiv;
			armed.activeWeapon = WeaponType.Shiv;
			// Long hours of prisoners on the warden's floor: five finds, rare ones more likely.
			manager.floor[1].prisonerTime = 100;
			Cell cell = manager.cells[0];
			cell.AddGraffiti();
			float money = play.Get<float>("money") - 5000;
			Assert.True(Search(play));
			Assert.Equal(money, play.Get<float>("money"));
			play.Do("wait 40");
			money = play.Get<float>("money");
			int bux = play.Get<int>("bux");
			play.Tap(Play.Get<GameObject>(manager.guardList[0], "searchIcon").transform);
			Assert.Contains("Numcontraband Found: 5", play.Log);
			Assert.True(play.Get<bool>("menuSearch"));
			int paid = 0, stars = 0;
			for (int i = 0; i < 5; i++)
			{
				if (manager.searchMenuStarLabel[i].activeSelf)
					stars++;
				else
					paid += int.Parse(manager.searchMenuReward[i].text.Replace(",", ""));
				int rare = System.Array.IndexOf(data.contrabandItemRare, manager.searchMenuItem[i].text);
				if (rare != -1)
					Assert.True(manager.rareContrabandData[rare], manager.searchMenuItem[i].text + " is recorded");
			}
			Assert.Equal(manager.rareContrabandData.Count(found => found), play.Get<int>("numRareContrabandFound"));
			Assert.Equal(paid.ToString("n0"), Play.Get<UILabel>(manager, "searchMenuTotal").text);
			Assert.Equal(money + paid, play.Get<float>("money"));
			Assert.Equal(bux + stars, play.Get<int>("bux"));
			bool shivFound = manager.searchMenuItem.Any(label => label.text == data.contrabandItemRare[0]);
			Assert.Equal(shivFound ? WeaponType.Fist : WeaponType.Shiv, armed.activeWeapon);
			Assert.Equal(Play.Get<int>(cell, "wallTexture"), Play.Get<tk2dSprite>(cell, "wall").spriteId);

			// With less money than a search costs, none begins.
			play.Do("DisableMenu");
			Play.Set(manager, "money", 4999f);
			Assert.False(Search(play));
			Assert.Equal(4999f, play.Get<float>("money"));
		}
	}
}
