/*
 * Xunit tests that drive the game through the Play harness (button names, waits, quit, pause,
 * resume, Restart) and check what is written to PlayerPrefs.txt in the play folder and what a
 * later run loads back. Each round-trip test captures state as a string (Floors, Stats, Stations
 * or a local lambda), quits, restarts on the same folder and compares the strings. Any field that
 * fails to come back shows up as a string difference. Objects read before a restart belong to the
 * old run, so every check afterwards uses the manager returned by play.Manager or Reload.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// A save counts as present only when PlayerPrefs.txt exists in the play folder; tests check
	/// for it and for its absence after quit, pause, new game and wipe.
	/// </summary>
	static bool SaveExists(Play play) { return File.Exists(Path.Combine(play.Folder, "PlayerPrefs.txt")); }

	// Tutorial skipped, a cells floor and an infirmary built, and one inmate hired, led to Cell-1
	// and from there to WorkBench-A, which puts him on his work routine.
	static Prisoner InmateOnRoutine(Play play)
	{
		play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DebugAddBigMoney", "FloorMenu1_BuyButton", "FloorMenu3_BuyButton",
			"PeopleButton", "GetPrisoner", "PeopleButton", "wait 8");
		GameManager manager = play.Manager;
		// Assert.Single fails if the hire left no prisoner or more than one, so the taps below
		// always act on that one inmate.
		Prisoner inmate = Assert.Single(manager.prisonerList);
		play.Tap(inmate);
		play.Tap(manager.cells[0]);
		play.Do("wait 6");
		play.Tap(manager.cells[0]);
		play.Tap(manager.workBenches[0]);
		play.Do("wait 20");
		// All three flags must hold; the save tests and the money-bag tests both rely on an inmate
		// who is working at the bench.
		Assert.True(inmate.haveRoutine && inmate.usingRoutine && inmate.atWorkBench, "the inmate works his routine");
		return inmate;
	}

	/// <summary>
	/// Floors are read from index 1 to numFloors, each as "type level", joined by commas, so both
	/// order and levels are compared; four floors give the string asserted in the first test.
	/// </summary>
	static string Floors(GameManager manager)
	{
		return string.Join(",", Enumerable.Range(1, manager.numFloors).Select(i => manager.floor[i].floorType + " " + manager.floor[i].floorLevel));
	}

	/// <summary>
	/// Fingerprints one inmate with name, ID, type, the four maxima and the murder count; equal
	/// strings after a load mean these fields came back.
	/// </summary>
	static string Stats(Prisoner p)
	{
		return string.Join(" ", p.inmateName, p.ID, p.prisonerType, p.maxHealth, p.maxStrength, p.maxEnergy, p.maxConduct, p.rapSheet.numMurders);
	}

	[Fact]
	public void QuitSavesThePrisonAndTheNextRunLoadsItBack()
	{
		using (Play play = new Play())
		{
			Prisoner inmate = InmateOnRoutine(play);
			GameManager manager = play.Manager;
			// Captured as "money bux" and compared within 0.2 s of restart, before the reloaded
			// inmate can earn more.
			string economy = play.Get<float>("money") + " " + play.Get<int>("bux");
			string floors = Floors(manager);
			string stats = Stats(inmate);
			play.Do("quit");
			Assert.True(SaveExists(play));
			// The all-sessions counters are kept in UnityPlayerPrefs.txt, a file separate from the
			// game's own save.
			string unity = File.ReadAllText(Path.Combine(play.Folder, "UnityPlayerPrefs.txt"));
			Assert.Contains("LicensePlatesAllSessions", unity);
			Assert.Contains("008IncrementsAllSessions", unity);

			play.Restart();
			// Before the inmate is back at his bench and earning.
			play.Do("wait 0.2");
			Assert.Contains("Loading game state...", play.Log);
			Assert.Equal(economy, play.Get<float>("money") + " " + play.Get<int>("bux"));
			play.Do("wait 5");
			Assert.Contains("GAME LOADED", play.Log);
			manager = play.Manager;
			// Pins the captured layout itself, so the equality on the next line is not met by two
			// empty or wrong strings.
			Assert.Equal("Floor Cells 1,Floor Shop 1,Floor Cells 1,Floor Infirmary 1", floors);
			Assert.Equal(floors, Floors(manager));
			inmate = Assert.Single(manager.prisonerList);
			Assert.Equal(stats, Stats(inmate));
			Assert.True(inmate.haveRoutine && inmate.usingRoutine && inmate.atWorkBench);
			// Assert.Same requires the loaded inmate to reference the reloaded manager's own cell
			// and bench objects.
			Assert.Same(manager.cells[0], inmate.cellScript);
			Assert.Same(manager.workBenches[0], inmate.workBenchScript);
			Assert.Equal("Warden Pike", Assert.Single(manager.guardList).guardName);
			Assert.True(manager.introTutorialComplete && play.Get<bool>("tutorialDisabled"));
		}
	}

	[Fact]
	public void NothingIsSavedBeforeTheIntroTutorialIsComplete()
	{
		using (Play play = new Play())
		{
			// The tutorial is never skipped here, so it is still running; pause, resume and quit,
			// which save in the other tests, must all write nothing.
			play.Do("wait 10", "PeopleButton", "GetPrisoner", "wait 10", "pause", "resume", "quit");
			Assert.False(SaveExists(play));
			Assert.DoesNotContain("GAME SAVED", play.Log);
			play.Restart();
			play.Do("wait 5");
			Assert.DoesNotContain("Loading game state...", play.Log);
			// The Warden spawn line marks the fresh-start path rather than the load path.
			Assert.Contains("Spawning Warden...", play.Log);
		}
	}

	[Fact]
	public void ResumingAfterHoursAwayPopsMoneyBagsOutOfTheBench()
	{
		using (Play play = new Play())
		{
			MoneyBag[] bags = InmateOnRoutine(play).workBenchScript.moneyBagScriptPool;
			// The music is set to 42 s so the test can check that resume puts playback back at
			// that point after the loop stops it and rewinds it to 0.
			AudioSource music = (AudioSource)GameObject.Find("Music").GetComponent(typeof(AudioSource));
			music.time = 42;
			MoneyBag bag = null;
			// Each inmate at work gets 0 to 3 bags after 6 hours away; each pause saves again, which
			// allows the next resume its own bags.
			for (int tries = 0; tries < 8 && bag == null; tries++)
			{
				play.Do("pause");
				Assert.Contains("GAME SAVED", play.Log);
				music.Stop();
				music.time = 0;
				// Written after the pause's save, so resume reads a save time 7 hours back, which
				// is in the top tier.
				PreviewLabs.PlayerPrefs.SetString("SaveDateTime", DateTime.Now.AddHours(-7).ToString());
				play.Do("resume", "wait 4");
				Assert.Contains("At least 6 hours have passed...", play.Log);
				Assert.True(music.isPlaying);
				Assert.Equal(42, music.time);
				// The loop ends at the first pooled bag flagged spawned, or after 8 resumes with
				// none.
				bag = bags.FirstOrDefault(b => b.spawned);
			}
			Assert.NotNull(bag);
			float money = play.Get<float>("money");
			play.Tap(bag);
			play.Do("wait 1");
			Assert.True(play.Get<float>("money") > money, "the tapped bag pays");
		}
	}

	[Fact]
	public void OfflineTimeTiersGiveUpToOneTwoOrThreeBagsAndOnlyOnceASession()
	{
		using (Play play = new Play())
		{
			MoneyBag[] bags = InmateOnRoutine(play).workBenchScript.moneyBagScriptPool;
			// Paired by index with tiers: 10 minutes falls under 15, 30 is at least 15, 180 at
			// least 1 hour, 480 at least 6 hours.
			int[] minutes = { 10, 30, 180, 480 };
			string[] tiers = { "Less than 15 minutes", "At least 15 minutes", "At least 1 hours", "At least 6 hours" };
			for (int tier = 0; tier < 4; tier++)
			{
				// Clearing the flags first means the count below measures only this resume's bags.
				foreach (MoneyBag b in bags)
					b.spawned = false;
				play.Do("pause");
				DateTime saved = DateTime.Now.AddMinutes(-minutes[tier]);
				PreviewLabs.PlayerPrefs.SetString("SaveDateTime", saved.ToString());
				// The log length before resume marks where this resume's lines start, so Substring
				// sees only its output.
				int logged = play.Log.Length;
				play.Do("resume", "wait 4");
				string log = play.Log.Substring(logged);
				// The minutes as the game counts them, to within the minute that may turn meanwhile; any
				// change of year counts as 100000, the top tier.
				int counted = int.Parse(Regex.Match(log, @"(\d+) minutes since last session\.").Groups[1].Value);
				bool newYear = saved.Year < DateTime.Now.Year;
				// For tier 2 saved 180 minutes ago, the count must be 179 to 181, unless the save
				// time falls in the previous year, in which case it must be exactly 100000.
				Assert.InRange(counted, newYear ? 100000 : minutes[tier] - 1, newYear ? 100000 : minutes[tier] + 1);
				Assert.Contains(tiers[newYear ? 3 : tier] + " have passed...", log);
				// The upper bound equals the tier: tier 0 allows no bags, and tier 3 or a new year
				// allows up to 3.
				Assert.InRange(bags.Count(b => b.spawned), 0, newYear ? 3 : tier);
			}
			// A second resume without a save in between gives nothing more.
			int before = play.Log.Length;
			play.Do("resume", "wait 4");
			// Only the log after the second resume is searched, so lines from the four earlier
			// resumes don't count.
			Assert.DoesNotContain("since last session", play.Log.Substring(before));
		}
	}

	[Fact]
	public void ConfirmingANewGameDeletesTheSaveAndStartsAFreshPrison()
	{
		using (Play play = new Play())
		{
			// Buying one floor takes the prison from two floors to three; that is checked before
			// the new game resets it to two.
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DebugAddBigMoney", "FloorMenu1_BuyButton");
			// Play.Set writes the named field directly, giving a plate total the new game must
			// keep.
			Play.Set(play.Manager, "numTotalLicensePlatesMade", 7);
			// Pause writes the save that the new game must then delete.
			play.Do("pause", "resume");
			Assert.True(SaveExists(play));
			Assert.Equal(3, play.Manager.numFloors);
			play.Do("GameButton", "StartNewGame", "ConfirmButton", "wait 10");
			Assert.Contains("DELETED SAVE GAME...", play.Log);
			Assert.False(SaveExists(play));
			GameManager manager = play.Manager;
			Assert.Equal(2, manager.numFloors);
			// The starting money is asserted as a fixed value, so the big-money debug grant from
			// the old prison must not carry over.
			Assert.Equal(82032038f, play.Get<float>("money"));
			Assert.True(play.Get<bool>("tutorialActive"));
			Assert.False(manager.introTutorialComplete);
			Assert.Single(manager.guardList);
			// The all-sessions total in Unity's PlayerPrefs carries into the new prison.
			Assert.Equal(7, play.Get<int>("numTotalLicensePlatesMade"));
		}
	}

	[Fact]
	public void WipingTheSaveStopsAllSaving()
	{
		using (Play play = new Play())
		{
			// Skipping the tutorial already writes a save, which the next line checks before the
			// wipe.
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3");
			Assert.True(SaveExists(play));
			play.Do("DebugButton", "DebugFlagNoSave", "ConfirmButton", "wait 1");
			Assert.False(SaveExists(play));
			// After the no-save flag is set, neither pause nor quit writes the file again, and the
			// next run starts without loading.
			play.Do("pause", "resume", "wait 1", "quit");
			Assert.False(SaveExists(play));
			play.Restart();
			play.Do("wait 5");
			Assert.DoesNotContain("Loading game state...", play.Log);
		}
	}

	[Fact]
	public void SkippingTheTutorialMarksEveryTutorialCompleteAndThatIsSaved()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3");
			// All six flags are set by the skip, and the same six must be true again after the
			// restart.
			string[] flags = { "tutorialDisabled", "introTutorialComplete", "starsTutorialComplete", "custodyTutorialComplete", "moveFloorTutorialComplete", "electricChairTutorialComplete" };
			Assert.All(flags, f => Assert.True(play.Get<bool>(f), f));
			Assert.False(play.Get<bool>("tutorialActive"));
			play.Do("quit");
			play.Restart();
			play.Do("wait 5");
			Assert.All(flags, f => Assert.True(play.Get<bool>(f), f));
			Assert.False(play.Get<bool>("tutorialActive"));
		}
	}

	// Quit, start again on the same save, and let LoadGame and the per-object loads finish.
	static GameManager Reload(Play play)
	{
		play.Do("quit");
		play.Restart();
		play.Do("wait 1.5");
		Assert.Contains("GAME LOADED", play.Log);
		// The returned manager belongs to the new run; callers must replace their old reference
		// with it.
		return play.Manager;
	}

	static string Stations(GameManager m)
	{
		// Each cell becomes five concatenated booleans such as "FalseTrueFalseFalseFalse".
		// Benches, beds, shop upgrades (onSale:numUpgrades:numUpgradesApplied) and guards
		// (name:kevlar) follow in sections split by " | ".
		return string.Join(" ", m.cells.Select(c => "" + c.isIsolation + c.hasPillows + c.hasRadio + c.hasWindow + c.hasSecurityCamera))
			+ " | " + string.Join(" ", m.workBenches.Select(w => "" + w.hasPowerTools + w.hasIndPowerTools + w.hasSecurityCamera))
			+ " | " + string.Join(" ", m.weightBenches.Select(w => "" + w.hasBroFlex1 + w.hasBroFlex2 + w.hasSecurityCamera))
			+ " | " + string.Join(" ", m.infirmaryBeds.Select(b => "" + b.hasMedTech1 + b.hasMedTech2 + b.hasMedTech3 + b.hasSecurityCamera))
			+ " | " + string.Join(" ", Play.Get<Data>(m, "data").upgrades.Select(u => u.onSale + ":" + u.numUpgrades + ":" + u.numUpgradesApplied))
			+ " | " + string.Join(" ", m.guardList.Select(g => g.guardName + ":" + g.hasKevlar));
	}

	[Fact]
	public void FloorsInTheirOrderAndLevelsStationUpgradesAndKevlarComeBack()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DebugAddBigMoney",
				"FloorMenu1_BuyButton", "FloorMenu3_BuyButton", "FloorMenu4_BuyButton", "FloorMenu1_BuyButton", "wait 1");
			GameManager m = play.Manager;
			// In the asserted layout, floor 3 ends at level 1 + 2 = 3 and floor 5 (the gym) at
			// level 1 + 4 = 5.
			m.UpgradeFloor(3, 2);
			m.UpgradeFloor(5, 4);
			// modFloor picks floor 3 for MoveFloor("up"), so the level-3 cells floor trades places
			// with the infirmary on floor 4, which is the order asserted below.
			Play.Set(m, "modFloor", 3);
			m.MoveFloor("up");
			m.cells[1].GivePillows(true);
			m.cells[2].GiveRadio(true);
			// UpgradeToIsolation is a coroutine, so it has to be started; the wait after the gifts
			// lets it finish before the state is captured.
			m.StartCoroutine(m.cells[4].UpgradeToIsolation());
			m.workBenches[1].GivePowerTools(true, 2);
			m.weightBenches[0].GiveBroFlex(true, 1);
			m.infirmaryBeds[1].GiveMedTech(true, 1);
			m.guardList[0].GiveKevlar(true);
			play.Do("wait 1");
			string floors = Floors(m), stations = Stations(m);
			Assert.Equal("Floor Cells 1,Floor Shop 1,Floor Infirmary 1,Floor Cells 3,Floor Gym 5,Floor Cells 1", floors);

			m = Reload(play);
			Assert.Equal(floors, Floors(m));
			Assert.Equal(stations, Stations(m));
		}
	}

	[Fact]
	public void HireListsDatabasesAndStoryProgressComeBack()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "PeopleButton", "GetPrisoner", "PeopleButton", "wait 4");
			GameManager m = play.Manager;
			Data data = Play.Get<Data>(m, "data");
			// Story progress as TouchedChatBubble leaves it; 4 marks a finished story.
			data.commonPrisoners[7].chatBubbleIndex = 2;
			data.prisoners[4].chatBubbleIndex = 4;
			data.badassPrisoners[2].chatBubbleIndex = 3;
			Func<GameManager, string> tables = g =>
			{
				Data d = Play.Get<Data>(g, "data");
				// The lambda strings together the tables, the hire lists and five draw indexes.
				// Skip(1) leaves the first entry of prisoners and guards out of the comparison.
				return string.Join(",", d.commonPrisoners.Select(c => c.ID + ":" + c.prisonerType + ":" + c.chatBubbleIndex))
					+ " | " + string.Join(",", d.prisoners.Skip(1).Concat(d.badassPrisoners).Select(c => c.ID + ":" + c.chatBubbleIndex))
					+ " | " + string.Join(",", d.commonGuards.Select(c => c.ID)) + " | " + string.Join(",", d.guards.Skip(1).Select(c => c.ID))
					+ " | " + string.Join(",", g.prisonersForHire.Select(p => p.ID + ":" + p.inmateName + ":" + p.prisonerType + ":" + p.healthBase + ":" + p.extraWeapon))
					+ " | " + string.Join(",", g.guardsForHire.Select(p => p.ID + ":" + p.guardName + ":" + p.salary + ":" + p.strengthBase))
					+ " | " + string.Join(",", new[] { "prisonerCommonIndex", "prisonerIndex", "prisonerBadassIndex", "guardCommonIndex", "guardIndex" }.Select(f => Play.Get<int>(g, f)));
			};
			string before = tables(m);
			// The hired inmate's draw moved common entry 5 to the front.
			Assert.StartsWith("5:Tough", before);

			m = Reload(play);
			Assert.Equal(before, tables(m));
		}
	}

	[Fact]
	public void BloodPuddlesTheInspectorAndTheEconomyFlagsComeBack()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DebugAddBigMoney", "FloorMenu1_BuyButton", "wait 1");
			GameManager m = play.Manager;
			// Two puddles are placed by hand; the negative x scale on the second is expected to
			// read back as FlipX True, and the positive one as False.
			m.bloodPuddlePool[0].position = new Vector3(-1500, 90, -105);
			m.bloodPuddleSprite[0].scale = new Vector3(170, 1, 1);
			m.bloodPuddlePool[1].position = new Vector3(-1200, 465, -105);
			m.bloodPuddleSprite[1].scale = new Vector3(-185, 1, 1);
			// The index is set to 2 to match the two puddles placed above.
			Play.Set(m, "bloodPuddleIndex", 2);
			// An inspector hurt, on the last of her two floors: after a load she still passes.
			m.inspector.BeginInspection();
			m.inspector.floors.Clear();
			m.inspector.floors.AddRange(new[] { 2, 3 });
			// floorIndex 1 points at floor 3 in the list {2, 3}; the location and position are set
			// to agree with it.
			m.inspector.floorIndex = 1;
			m.inspector.currentLocation.floor = 3;
			m.inspector.transform.position = new Vector3(-1900, 840, m.inspector.transform.position.z);
			m.inspector.health = 20;
			Play.Set(m, "numDeaths", 3);
			m.achievementStatus[5] = AchievementStatus.Unlocked;
			Play.Set(m, "metalDetectorUnlocked", true);
			Func<GameManager, string> state = g => string.Join(" ", g.bloodPuddlePool.Take(2).Select(t => t.position.x + "," + t.position.y))
				+ " " + string.Join(" ", g.bloodPuddleSprite.Take(2).Select(s => s.scale.x + ":" + s.FlipX)) + " " + Play.Get<int>(g, "bloodPuddleIndex")
				+ " | " + g.inspector.state + " " + string.Join(",", g.inspector.floors) + " " + g.inspector.floorIndex + " " + g.inspector.health + " " + g.inspector.passedInspection
				+ " | " + Play.Get<int>(g, "numDeaths") + " " + g.achievementStatus[5] + " " + Play.Get<bool>(g, "metalDetectorUnlocked");
			play.Do("wait 1");
			string before = state(m);
			// The prefix fixes the expected values, including state Inspecting, health 20 and
			// passedInspection True, so the reload comparison is not between two wrong strings.
			Assert.StartsWith("-1500,90 -1200,465 170:False -185:True 2 | Inspecting 2,3 1 20 True | 3 Unlocked True", before);

			m = Reload(play);
			Assert.Equal(before, state(m));
		}
	}
}
