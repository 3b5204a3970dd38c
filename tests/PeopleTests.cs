/*
 * xUnit tests that start a game with the tutorial skipped, drive it through Play with named
 * buttons, taps and waits, and then check GameManager's lists, money and payroll for hiring,
 * firing, selecting and commanding prisoners and guards. Each test owns its Play in a using block,
 * so every game is disposed when its test ends. The helpers Hire, Send, Cell1 and Label wrap the
 * steps the tests repeat. Hire relies on a new prisoner being appended to the end of prisonerList.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PeopleTests
{
	// Hires the first prisoner on offer; it walks in and stops inside the door.
	static Prisoner Hire(Play play)
	{
		GameManager manager = play.Manager;
		// The count taken before the click is the index the new prisoner will have. The equality
		// check fails the test unless the hire added exactly one.
		int before = manager.prisonerList.Count;
		// The steps run in this order. The wait of 10 is the time the prisoner gets to walk in
		// before the list is read.
		play.Do("PeopleButton", "GetPrisoner", "PeopleButton", "wait 10");
		Assert.Equal(before + 1, manager.prisonerList.Count);
		return manager.prisonerList[before];
	}

	// Selects the prisoner by tap and sends it to the station by tap.
	static void Send(Play play, Prisoner prisoner, Component station)
	{
		play.Tap(prisoner);
		play.Tap(station, 40);
		// This wait is the walking time. Callers check inCell or the cell's list right after, so a
		// longer walk would need a longer wait here.
		play.Do("wait 10");
	}

	/// <summary>
	/// Index 0 is the first cell, and most tests use it as the destination. This assumes cells is
	/// not empty.
	/// </summary>
	static Cell Cell1(Play play) { return play.Manager.cells[0]; }

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so a hidden label makes this
	/// throw rather than return some text.
	/// </summary>
	static string Label(string name) { return ((UILabel)GameObject.Find(name).GetComponent(typeof(UILabel))).text; }

	[Fact]
	public void OfferTimersFillTheHireMenu()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// A new game starts with three of each kind on offer, which the menu counts below must
			// match.
			Assert.Equal(3, manager.prisonersForHire.Count);
			Assert.Equal(3, manager.guardsForHire.Count);
			GameObject alert = play.Get<GameObject>("peopleButtonAlert");
			// The alert must turn on within the limit of 2 given to Until before the menu is
			// opened.
			play.Until(() => alert.activeSelf, 2);
			play.Do("PeopleButton");
			Assert.True(play.Get<bool>("menuHire"));
			// The screen text holds "name: value" entries, and the Contains checks match them by
			// substring.
			string screen = play.Screen();
			Assert.Contains("HireMenu_PrisonersAvailable: 3", screen);
			Assert.Contains("HireMenu_GuardsAvailable: 3", screen);
		}
	}

	[Fact]
	public void AHiredPrisonerWalksInAndIsPlacedInACell()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// Offer 0 is the one GetPrisoner takes, so its name is captured before the hire
			// removes it from the list.
			string name = manager.prisonersForHire[0].inmateName;
			Prisoner prisoner = Hire(play);
			Assert.Equal(name, prisoner.inmateName);
			// Three offers less the one hired leave two.
			Assert.Equal(2, manager.prisonersForHire.Count);
			// The first prisoner of a game is common entry 5, with the data's template stats.
			Assert.Equal(5, prisoner.ID);
			Assert.InRange(prisoner.maxEnergy, 60f, 120f);
			Assert.Equal(prisoner.maxHealth, prisoner.health);
			// Energy starts at or just under half of maxEnergy. For example, maxEnergy 100 allows
			// 45 to 50.
			Assert.InRange(prisoner.energy, prisoner.maxEnergy / 2 - 5, prisoner.maxEnergy / 2);
			// The walk-in must end with x in this band.
			Assert.InRange(prisoner.transform.position.x, -1500f, -1100f);
			Send(play, prisoner, Cell1(play));
			// Both sides must agree: inCell on the prisoner and its GameObject in the cell's
			// prisoners list.
			Assert.True(prisoner.inCell);
			Assert.Contains(prisoner.gameObject, Cell1(play).prisoners);
		}
	}

	[Fact]
	public void AHiredGuardIsPaidAndArrives()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// offers refers to the manager's own list, not a copy, so the count after HireGuard
			// reads the list the hire shrinks.
			List<GuardClass> offers = manager.guardsForHire;
			play.Do("PeopleButton", "ViewGuards");
			Assert.Contains("ViewGuard_Name: " + offers[0].guardName, play.Screen());
			// Forward shows offer 1 and Back returns to offer 0. The last check reads the label
			// directly instead of the screen text.
			play.Do("ViewGuardsForward");
			Assert.Contains("ViewGuard_Name: " + offers[1].guardName, play.Screen());
			play.Do("ViewGuardsBack");
			Assert.Equal(offers[0].guardName, Label("ViewGuard_Name"));
			// Money is read before the hire, so the drop can be checked to equal adjustedSalary
			// exactly.
			float money = play.Get<float>("money");
			GuardClass hired = offers[0];
			play.Do("HireGuard");
			Assert.Equal(money - hired.adjustedSalary, play.Get<float>("money"));
			Assert.Equal(2, offers.Count);
			// The wait of 3 lets the guard arrive. It joins guardList at index 1, behind the
			// warden at index 0.
			play.Do("ScrollViewCancelButton", "wait 3");
			Assert.Equal(2, manager.guardList.Count);
			Assert.Equal(hired.guardName, manager.guardList[1].guardName);
			// payroll is an int, so the salary is truncated for the comparison. For example, 152.7
			// becomes 152.
			Assert.Equal((int)hired.adjustedSalary, manager.payroll);
		}
	}

	[Fact]
	public void AFiredGuardWalksOutAndLeavesThePayroll()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// The first guard offer is hired, and the wait of 12 lets it arrive before it is
			// tapped.
			play.Do("PeopleButton", "ViewGuards", "HireGuard", "ScrollViewCancelButton", "wait 12");
			Guard guard = manager.guardList[1];
			play.Tap(guard);
			play.Do("ActionMenuFireGuard");
			// The confirm menu shows the data's fire text before anything is removed.
			Assert.Equal(play.Get<Data>("data").confirmFireGuardText, Label("ConfirmMenu_Message"));
			play.Do("ConfirmButton", "wait 20");
			Assert.Single(manager.guardList);
			// Assert.False on a Unity object uses its bool conversion, which is false once the
			// object is destroyed. This checks that the guard was destroyed, not only taken off
			// the list.
			Assert.False(guard);
			Assert.Equal(0, manager.payroll);
			// A fired guard leaving is not counted as a death.
			Assert.Equal(0, play.Get<int>("numDeathsThisMilestone"));
		}
	}

	[Fact]
	public void TapsSelectCommandAndScroll()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Guard warden = manager.guardList[0];
			Prisoner prisoner = Hire(play);

			// Select, then a tap on the empty floor sends the selection there.
			play.Tap(warden);
			Assert.Same(warden.gameObject, manager.activeSelection);
			Assert.Equal(warden.guardName, Label("NameLabel"));
			// A tap at screen point 400,200 hits no person or station, so it becomes a move order
			// and clears the selection.
			play.Do("tap 400 200");
			Assert.Null(manager.activeSelection);
			// The target x must equal the world x under the tapped point, compared to one decimal
			// place.
			Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(400, 200, 0)).x, warden.targetPosition.x, 1);

			// A guard that taps a prisoner takes it into custody, and escorts it to a tapped cell.
			play.Do("wait 5");
			play.Tap(warden);
			play.Tap(prisoner);
			// The wait gives the warden time to reach the prisoner. Custody is set on both sides,
			// so both flags are checked.
			play.Do("wait 5");
			Assert.True(prisoner.inCustody && warden.havePrisoner);
			play.Tap(warden);
			play.Tap(Cell1(play), 40);
			play.Do("wait 10");
			Assert.True(prisoner.inCell && !prisoner.inCustody && !warden.havePrisoner);

			// Deselect clears the selection and the inspector.
			play.Do("wait 3");
			play.Tap(warden);
			play.Do("ActionMenuDeselectButton");
			Assert.Null(manager.activeSelection);
			Assert.False(play.Get<bool>("showingInspectorGuard"));
		}
	}

	[Fact]
	public void ADragReachesTheUpperFloorsAndTheSignWithoutTouchingTheSelection()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Prisoner prisoner = Hire(play);
			// Each pass buys a row-1 floor and closes two menus. Five passes leave the last cell
			// in the list on floor 7.
			for (int i = 0; i < 5; i++)
				play.Do("FloorMenu1_BuyButton", "DisableMenu", "DisableMenu");
			Cell top = manager.cells[manager.cells.Count - 1];
			Assert.Equal(7, top.floor);
			// This is checked before the drag, so the tap on the sign at the end shows that the
			// drag brought it into reach.
			Assert.DoesNotContain("[NewFloorSign]", play.Screen());

			// The finger drawn down the screen lifts the camera to the roof; the prisoner stays selected.
			play.Tap(prisoner);
			play.Do("drag 320 900 320 300");
			Assert.Same(prisoner.gameObject, manager.activeSelection);
			play.Tap(top, 40);
			// Until allows 90 for the long walk to floor 7. The prisoner must end in the top cell,
			// not the first.
			play.Until(() => prisoner.inCell, 90);
			Assert.Same(top, prisoner.cellScript);
			play.Tap(GameObject.Find("New Floor Sign").transform);
			Assert.True(play.Get<bool>("menuFloor"));
		}
	}

	[Fact]
	public void TheActionMenuPicksReleasesAndCommands()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Guard warden = manager.guardList[0];
			Prisoner first = Hire(play);
			// Both prisoners go to the same cell in order, so first is the cell's occupant 1 and
			// second is occupant 2.
			Send(play, first, Cell1(play));
			Prisoner second = Hire(play);
			Send(play, second, Cell1(play));

			// Cell buttons pick an occupant.
			play.Tap(Cell1(play), 40);
			// Tapping the cell chooses its first occupant. ActionMenuButton2 and ActionMenuButton1
			// switch between occupants by position.
			Assert.Same(first, play.Get<Prisoner>("prisoner"));
			play.Do("ActionMenuButton2");
			Assert.Same(second, play.Get<Prisoner>("prisoner"));
			Assert.Equal(second.inmateName, Label("NameLabel"));
			play.Do("ActionMenuButton1");
			Assert.Same(first, play.Get<Prisoner>("prisoner"));

			// The chosen occupant goes to a tapped work bench and gets a routine; the bench's
			// button 1 releases it.
			WorkBench bench = manager.workBenches[0];
			// With first chosen, the bench tap sends it there, and Until allows 40 for it to
			// arrive.
			play.Tap(bench, 40);
			play.Until(() => first.atWorkBench, 40);
			Assert.True(first.haveRoutine && first.usingRoutine);
			play.Tap(bench, 40);
			// Each ActionMenuRoutine press flips usingRoutine, and the icon's sprite name follows
			// it: offroutine_button when off, routine_button when on.
			play.Do("ActionMenuRoutine");
			Assert.False(first.usingRoutine);
			Assert.Equal("offroutine_button", ((UISprite)GameObject.Find("RoutineButtonIcon").GetComponent(typeof(UISprite))).spriteName);
			play.Do("ActionMenuRoutine");
			Assert.True(first.usingRoutine);
			Assert.Equal("routine_button", ((UISprite)GameObject.Find("RoutineButtonIcon").GetComponent(typeof(UISprite))).spriteName);
			// On the bench's menu, button 1 releases the prisoner, and the wait of 1 lets the
			// bench empty.
			play.Do("ActionMenuButton1", "wait 1");
			Assert.False(first.atWorkBench);
			Assert.True(bench.isEmpty);

			// Upgrade opens its menu.
			play.Do("ActionMenuUpgradeButton");
			Assert.True(play.Get<bool>("menuUpgrade"));
			play.Do("ActionMenuUpgradeButton");

			// The warden's release lets go of a prisoner in custody.
			play.Tap(Cell1(play), 40);
			Assert.Same(second, play.Get<Prisoner>("prisoner"));
			// The tap on empty floor sends the chosen prisoner out of the cell, so it is loose
			// when the warden goes for it.
			play.Do("tap 400 200", "wait 8");
			Assert.False(second.inCell);
			play.Tap(warden);
			play.Tap(second);
			play.Do("wait 8");
			Assert.True(second.inCustody);
			play.Tap(warden);
			play.Do("ActionMenuReleasePrisoner");
			// Release clears custody on both sides of the pair.
			Assert.False(second.inCustody || warden.havePrisoner);

			// Hostile turns the selected prisoner hostile and counts an instigation.
			play.Tap(second);
			play.Do("ActionMenuHostile");
			Assert.True(second.isHostile);
			// The one Hostile press raises numInstigations from 0 to 1.
			Assert.Equal(1, second.rapSheet.numInstigations);
		}
	}

	[Fact]
	public void TheProfileWalksThePeopleAndFindsOne()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Prisoner first = Hire(play);
			Prisoner second = Hire(play);
			// The profile opens on the selected prisoner. With two prisoners, Forward twice wraps
			// back to the first, and Back from the first wraps to the second.
			play.Tap(first);
			play.Do("InspectorButton");
			Assert.True(play.Get<bool>("menuProfile"));
			Assert.Equal(first.inmateName, Label("RapSheet_Name"));
			play.Do("ProfileForward");
			Assert.Equal(second.inmateName, Label("RapSheet_Name"));
			play.Do("ProfileForward");
			Assert.Equal(first.inmateName, Label("RapSheet_Name"));
			play.Do("ProfileBack");
			Assert.Equal(second.inmateName, Label("RapSheet_Name"));
			play.Do("ScrollViewCancelButton");
			// The drag lifts the camera from its rest. The check below needs it more than 150
			// above cameraRestPosition before Find.
			play.Do("drag 320 600 320 500");
			play.Do("InspectorButton", "ProfileForward");
			Assert.True(Camera.main.transform.position.y > manager.cameraRestPosition + 150);
			// Reopened and moved forward, the profile shows the second prisoner. Find closes the
			// profile, selects that prisoner and returns the camera to cameraRestPosition.
			play.Do("ProfileFind");
			Assert.False(play.Get<bool>("menuProfile"));
			Assert.Same(second.gameObject, manager.activeSelection);
			Assert.Equal(manager.cameraRestPosition, Camera.main.transform.position.y);
		}
	}

	static void BuildCellFloor(Play play)
	{
		// The sign must be active for GameObject.Find. Row 1 is chosen, bought, and the menu
		// closed.
		play.Tap(GameObject.Find("New Floor Sign").transform);
		play.Do("FloorMenu1_Button", "FloorMenu1_BuyButton", "DisableMenu");
	}

	[Fact]
	public void PrisonerOffersFollowTheRoomLeftUpToThree()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Hire(play);
			// The names are captured so the refresh can be checked to keep the same offers rather
			// than draw new ones.
			List<string> names = manager.prisonersForHire.ConvertAll(p => p.inmateName);
			// One cell on two floors holds 3: with one inmate, room for 2 does not beat the 2 on offer.
			play.Do("DebugRefreshHires", "wait 2");
			Assert.Equal(2, play.Get<int>("numPrisonersForHire"));
			Assert.Equal(names, manager.prisonersForHire.ConvertAll(p => p.inmateName));
			// Two more cells on a third floor: 3 * 3 + 1 - 1 = 9, offered 3.
			BuildCellFloor(play);
			play.Do("DebugRefreshHires", "wait 2");
			Assert.Equal(3, play.Get<int>("numPrisonersForHire"));
			Assert.Equal(3, manager.prisonersForHire.Count);
			// With nothing left on offer and the cells under-filled, the next offer comes in 30 s.
			play.Do("PeopleButton", "GetPrisoner", "GetPrisoner", "GetPrisoner", "GetPrisoner", "PeopleButton");
			Assert.Equal(3, play.Get<List<PrisonerClass>>("prisonersToSpawn").Count);
			play.Do("wait 10");
			Assert.True(Time.time > 30);
			// createPrisonerTimer is an absolute game time, so it is compared with Time.time plus
			// the 20 to 30 s window.
			Assert.InRange(play.Get<float>("createPrisonerTimer"), Time.time + 20, Time.time + 30);
		}
	}

	[Fact]
	public void GuardOffersStopAtThreeMoreThanTheFloors()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// Three hires take all three offers.
			play.Do("PeopleButton", "ViewGuards", "HireGuard", "HireGuard", "HireGuard");
			Assert.Empty(manager.guardsForHire);
			// Back on the emptied list shows the no-guards message.
			play.Do("ViewGuardsBack");
			Assert.False(play.Get<GameObject>("viewGuardContent").activeSelf);
			// The wait of 7 lets the three new guards arrive before DebugRefreshHires works out
			// the offers.
			play.Do("ScrollViewCancelButton", "wait 7", "DebugRefreshHires", "wait 1");
			// Two floors allow five guards; four are on the payroll.
			Assert.Equal(4, manager.guardList.Count);
			// With four of the five allowed on the payroll, exactly one offer is made.
			Assert.Single(manager.guardsForHire);
			play.Do("PeopleButton", "ViewGuards", "HireGuard", "ScrollViewCancelButton", "wait 3", "DebugRefreshHires", "wait 1");
			Assert.Equal(5, manager.guardList.Count);
			Assert.Empty(manager.guardsForHire);
			play.Do("PeopleButton", "ViewGuards");
			// With nothing to show, ViewGuards does not open the view menu.
			Assert.False(play.Get<bool>("menuViewGuard"));
		}
	}

	[Fact]
	public void AGuardIsHiredOnlyWithTheSalaryInHand()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			float salary = manager.guardsForHire[0].adjustedSalary;
			// Play.Set writes the manager's money. One below the salary blocks the hire, and both
			// the offers and the money stay as they were.
			Play.Set(manager, "money", salary - 1);
			play.Do("PeopleButton", "ViewGuards", "HireGuard");
			Assert.Equal(3, manager.guardsForHire.Count);
			Assert.Equal(salary - 1, play.Get<float>("money"));
			Play.Set(manager, "money", salary);
			// Exactly the salary is enough, and money falls to 0. The guard waits in guardsToSpawn
			// until it arrives.
			play.Do("HireGuard");
			Assert.Equal(2, manager.guardsForHire.Count);
			Assert.Equal(0, play.Get<float>("money"));
			Assert.Single(play.Get<List<GuardClass>>("guardsToSpawn"));
		}
	}

	[Fact]
	public void ACellTakesThreeAndTurnsTheFourthAway()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Cell cell = Cell1(play);
			for (int i = 0; i < 3; i++)
				Send(play, Hire(play), cell);
			Assert.Equal(3, cell.prisoners.Count);
			// All three offers are used, so DebugAddPrisoner adds the fourth inmate, which walks
			// in during the wait.
			play.Do("DebugAddPrisoner", "wait 10");
			Prisoner fourth = manager.prisonerList[3];
			Send(play, fourth, cell);
			// The full cell turns the fourth away: the cell keeps 3, and the fourth's target lies
			// 200 to 250 to the right of the cell.
			Assert.False(fourth.inCell);
			Assert.Equal(3, cell.prisoners.Count);
			Assert.InRange(fourth.targetPosition.x, cell.transform.position.x + 200, cell.transform.position.x + 250);
		}
	}

	[Fact]
	public void CustodyIsForACalmPrisonerOfOneGuard()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Guard warden = manager.guardList[0];
			Prisoner prisoner = Hire(play);
			// A second guard is hired and given 12 to arrive.
			play.Do("PeopleButton", "ViewGuards", "HireGuard", "ScrollViewCancelButton", "wait 12");
			Guard second = manager.guardList[1];

			// The warden takes the prisoner; a second guard tapping it only selects it.
			play.Tap(warden);
			play.Tap(prisoner);
			play.Until(() => prisoner.inCustody, 10);
			play.Tap(second);
			play.Tap(prisoner);
			Assert.Same(prisoner.gameObject, manager.activeSelection);
			play.Do("wait 1");
			// Play.Get with an object reads that object's member by name. Here followingPrisoner
			// on the second guard stays false.
			Assert.False(Play.Get<bool>(second, "followingPrisoner"));

			// Escorted up the stairs to a work bench, the prisoner is dropped off there.
			play.Do("ActionMenuDeselectButton");
			play.Tap(warden);
			play.Tap(manager.workBenches[0], 40);
			play.Until(() => prisoner.atWorkBench, 60);
			// The drop-off ends custody on both sides.
			Assert.False(prisoner.inCustody || warden.havePrisoner);

			// Back in custody, a prisoner that goes hostile breaks free.
			play.Tap(manager.workBenches[0], 40);
			// Button 1 on the bench releases the prisoner, so the warden can take it again.
			play.Do("ActionMenuButton1", "wait 1");
			play.Tap(warden);
			play.Tap(prisoner);
			play.Until(() => prisoner.inCustody, 20);
			play.Do("wait 1");
			play.Tap(prisoner);
			play.Do("ActionMenuHostile");
			Assert.True(prisoner.isHostile);
			Assert.False(prisoner.inCustody || warden.havePrisoner);

			// A guard sent after a hostile prisoner subdues it but does not take it.
			play.Tap(warden);
			play.Tap(prisoner);
			// Until allows 30 for the subdue. The wait of 2 afterwards shows that custody does not
			// follow it.
			play.Until(() => prisoner.subdued, 30);
			play.Do("wait 2");
			Assert.False(prisoner.inCustody || warden.havePrisoner);
		}
	}
}
