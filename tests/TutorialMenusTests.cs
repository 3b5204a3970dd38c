/*
 * Drives whole games through the Play harness: Do presses named buttons or runs commands such as
 * "wait", "quit" and "slide", Tap hits a world object, Until waits for a condition within a limit,
 * and Get and Set reach manager fields. Most tests first run PlayOpeningTutorial or the shared
 * prefix that skips the tutorial, because the game takes no other input until one of them has
 * happened. Tutorial progress is checked as a pair, the manager's step and the index of the text
 * it shows, since the two numbers differ. Some tests save with "quit" and Restart to check that
 * state survives a reload.
 */
using UnityEngine;
using Xunit;

public class TutorialMenusTests
{
	// The tutorial panel showing this step's text, as `screen` prints it.
	static void Shows(Play play, int step, int text)
	{
		// Step and text index are passed apart because they drift, for example step 4 shows text
		// 3.
		Assert.Equal(step, play.Manager.tutorialStep);
		Assert.True(play.Get<bool>("menuTutorial"), "the tutorial panel is open");
		// The screen dump prints line breaks as " / ", so the expected text is converted the same
		// way.
		Assert.Contains("TutorialMenu_Message: " + play.Get<Data>("data").tutorialText[text].Replace("\n", " / "), play.Screen());
	}

	// The opening tutorial as a player goes through it: the Next button sends AdvanceTutorial.
	static void PlayOpeningTutorial(Play play)
	{
		play.Do("wait 3");
		Shows(play, 1, 0);
		// Hiring in step 1 moves to step 2 at once; step 3 then arrives by itself, hence the wait.
		play.Do("PeopleButton", "GetPrisoner");
		Assert.Equal(2, play.Manager.tutorialStep);
		play.Until(() => play.Manager.tutorialStep == 3, 8);
		play.Do("AdvanceTutorial");
		Shows(play, 4, 3);
		play.Tap(play.Manager.prisonerList[0]);
		Shows(play, 5, 4);
		// Step 6 passes on its own after the cell tap, so the test waits for step 7.
		play.Tap(play.Manager.cells[0]);
		play.Until(() => play.Manager.tutorialStep == 7, 20);
		Shows(play, 7, 5);
		play.Tap(play.Manager.workBenches[0]);
		play.Until(() => play.Manager.tutorialStep == 8, 20);
		Shows(play, 8, 6);
		// The profile button is there once the inspector shows the bench's worker.
		play.Until(() => play.Get<bool>("showingInspectorPrisoner"), 5);
		// Advancing step 8 brings up the inspector button, which opens the profile.
		play.Do("AdvanceTutorial", "InspectorButton");
		Assert.True(play.Get<bool>("menuProfile"));
		play.Do("ScrollViewCancelButton");
		// Closing the profile skips past step 9 straight to step 10.
		Shows(play, 10, 8);
		play.Tap(play.Manager.workBenches[0]);
		Shows(play, 11, 9);
		// The last advance ends the opening tutorial; the wait lets the mission message open.
		play.Do("AdvanceTutorial", "wait 3");
	}

	[Fact]
	public void TheOpeningTutorialTakesANewGameToItsEnd()
	{
		using (Play play = new Play())
		{
			PlayOpeningTutorial(play);
			GameManager manager = play.Manager;
			Assert.False(manager.tutorialActive);
			Assert.True(manager.introTutorialComplete);
			// The one prisoner is the one hired in step 1.
			Assert.Equal(1, manager.numPrisoners);
			Assert.True(play.Get<bool>("menuMessage"));
			Assert.Contains("MessageMenu_MessageBody: " + play.Get<Data>("data").missionText[0], play.Screen());
		}
	}

	[Fact]
	public void TheSmallTutorialsShowWhenTheirMomentComes()
	{
		using (Play play = new Play())
		{
			PlayOpeningTutorial(play);
			// The second hire brings the prisoner affinity tutorial.
			play.Do("DisableMenu", "PeopleButton", "GetPrisoner");
			Shows(play, 101, 32);
			// Five advances run through the affinity texts and end that tutorial.
			play.Do("AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "wait 1");
			Assert.True(play.Manager.prisonerAffinityTutorialComplete);
			Assert.False(play.Manager.tutorialActive);

			// A guard taking the new inmate into custody brings the custody tutorial.
			play.Do("wait 2");
			// Selecting the guard and then the new inmate, prisonerList[1], starts the custody
			// that brings step 13.
			play.Tap(play.Manager.guardList[0]);
			play.Tap(play.Manager.prisonerList[1]);
			play.Until(() => play.Manager.tutorialStep == 13, 15);
			Shows(play, 13, 10);
			play.Do("AdvanceTutorial", "AdvanceTutorial");
			Shows(play, 15, 12);
			// Releasing the prisoner is the action that ends the custody tutorial.
			play.Do("ActionMenuReleasePrisoner", "wait 1");
			Assert.True(play.Manager.custodyTutorialComplete);
			Assert.False(play.Manager.tutorialActive);

			// Tapping a floor's button brings the move floor tutorial, then its menu.
			play.Tap(GameObject.Find("FloorButton").transform);
			Shows(play, 25, 20);
			// The move floor menu opens once its tutorial ends.
			play.Do("AdvanceTutorial", "wait 1");
			Assert.True(play.Get<bool>("menuMoveFloor"));
			Assert.True(play.Manager.moveFloorTutorialComplete);

			// The first search brings the search tutorial; it ends on the search icon.
			play.Do("DisableMenu");
			play.Tap(play.Manager.guardList[0]);
			play.Do("ActionMenuSearch", "StartSearch");
			Shows(play, 31, 24);
			// After six advances the steps run on by themselves to 39, within a limit of 40.
			play.Do("AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial");
			play.Until(() => play.Manager.tutorialStep == 39, 40);
			Shows(play, 39, 31);
			// The static Get reads a field of the guard rather than of the manager.
			play.Tap(Play.Get<GameObject>(play.Manager.guardList[0], "searchIcon").transform);
			play.Do("wait 1");
			Assert.True(play.Manager.searchTutorialComplete);
			Assert.False(play.Manager.tutorialActive);
		}
	}

	[Fact]
	public void TheGoldStarTutorialLeadsThroughTheShopAndTheUpgrade()
	{
		using (Play play = new Play())
		{
			PlayOpeningTutorial(play);
			// The first gold star, here a passed event's, brings the gold star tutorial.
			play.Do("DisableMenu");
			// The current event is given a one-star reward, written back, marked passed, and its
			// completion menu opened directly, so closing it pays that star.
			EventClass passed = play.Get<EventClass>("activeEvent");
			passed.reward = 1;
			Play.Set(play.Manager, "activeEvent", passed);
			Play.Set(play.Manager, "activeEventComplete", true);
			play.Manager.EnableMenu("menuEventComplete");
			play.Do("DisableMenu", "wait 1");
			// The paid star is what starts the gold star tutorial at step 17.
			Shows(play, 17, 13);
			Assert.Equal(1, play.Get<int>("bux"));
			// A game saved holding that one star opens with the tutorial again.
			play.Do("quit");
			// Restart reloads the game saved by quit, so step 17 shows again with the star still
			// held.
			play.Restart();
			play.Do("wait 5");
			Shows(play, 17, 13);
			play.Do("AdvanceTutorial", "PeopleButton");
			Shows(play, 18, 14);
			// Buying the second purchase spends the only star, leaving 0.
			play.Do("ShopButton", "wait 1", "Purchase2_Button", "wait 1", "Purchase2_BuyButton");
			Shows(play, 19, 15);
			Assert.Equal(0, play.Get<int>("bux"));
			play.Do("AdvanceTutorial", "AdvanceTutorial");
			// Tapping the cell opens its action menu, which brings step 22.
			play.Tap(play.Manager.cells[0]);
			Shows(play, 22, 18);
			play.Do("ActionMenuUpgradeButton", "Upgrade1_Button");
			Shows(play, 23, 19);
			// The upgrade bought here is counted at upgrades[2].
			Assert.Equal(1, play.Get<Data>("data").upgrades[2].numUpgradesApplied);
			play.Do("AdvanceTutorial", "wait 1");
			Assert.True(play.Manager.starsTutorialComplete);
			Assert.True(play.Manager.mainTutorialComplete);
			Assert.False(play.Manager.tutorialActive);
		}
	}

	[Fact]
	public void TheWardensQuartersAndALeaderBringTheirTutorials()
	{
		using (Play play = new Play())
		{
			PlayOpeningTutorial(play);
			// The big money pays for the warden's quarters.
			play.Do("DisableMenu", "DebugAddBigMoney");
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			// The warden's quarters start the electric chair tutorial at step 27.
			Shows(play, 27, 21);
			play.Do("AdvanceTutorial", "AdvanceTutorial");
			Shows(play, 29, 23);
			play.Do("AdvanceTutorial", "wait 1");
			Assert.True(play.Manager.electricChairTutorialComplete);
			Assert.False(play.Manager.tutorialActive);

			// An inmate at full leadership becomes a leader when the leader timer runs.
			Prisoner prisoner = play.Manager.prisonerList[0];
			prisoner.leadership = 100;
			// The kin modifier timer is pushed 100 ahead of the current time.
			Play.Set(prisoner, "kinModifierTimer", Time.time + 100);
			// DebugCreateLeader runs the leader check that promotes the inmate at 100 leadership.
			play.Do("DebugCreateLeader", "wait 2");
			Assert.True(prisoner.isLeader);
			Shows(play, 151, 37);
			// Four advances move from step 151 to 155, texts 37 to 41.
			play.Do("AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial", "AdvanceTutorial");
			Shows(play, 155, 41);
			play.Do("AdvanceTutorial", "wait 1");
			Assert.True(play.Manager.leaderTutorialComplete);
			Assert.False(play.Manager.tutorialActive);
		}
	}

	[Fact]
	public void EachMenuButtonOpensItsMenuPausedAndClosesIt()
	{
		using (Play play = new Play())
		{
			// Skipping the tutorial opens a confirm; ConfirmButton accepts it, and the last
			// DisableMenu closes the menu that opens afterwards.
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu");
			// Each row holds the button, the manager's open flag and the scene object of that
			// menu.
			string[][] menus = {
				new[] { "PeopleButton", "menuHire", "HireMenu" },
				new[] { "ShopButton", "menuPurchase", "PurchaseMenu" },
				new[] { "InfoButton", "menuParole", "ParoleMenu" },
				new[] { "GameButton", "menuGame", "GameMenu" },
				new[] { "GameCenterButton", "menuGooglePlay", "GooglePlayMenu" },
				new[] { "DebugButton", "menuDebug", "DebugMenu" },
			};
			foreach (string[] menu in menus)
			{
				play.Do(menu[0]);
				Assert.True(play.Get<bool>(menu[1]), menu[1]);
				Assert.NotNull(GameObject.Find(menu[2]));
				Assert.Equal(0, Time.timeScale);
				Assert.True(play.Manager.gamePaused);
				// Pressing the same button again closes the menu and sets the time scale back to
				// 1.
				play.Do(menu[0]);
				Assert.False(play.Get<bool>(menu[1]), menu[1]);
				Assert.Null(GameObject.Find(menu[2]));
				Assert.Equal(1, Time.timeScale);
			}
			// The get stars menu closes with the scroll view cancel, not with its own button.
			play.Do("GetStarsMenu", "ScrollViewCancelButton");
			Assert.False(play.Get<bool>("menuGetStars"));
			// The labels fill as the menu opens.
			play.Do("PeopleButton");
			Assert.Contains("HireMenu_PrisonersAvailable: 3", play.Screen());
			// The second PeopleButton closes the hire menu before the parole menu opens; with no
			// warden's quarters it shows that text.
			play.Do("PeopleButton", "InfoButton");
			Assert.Contains("ParoleMenu_Message: " + play.Get<Data>("data").paroleRequestsNoWQText, play.Screen());
		}
	}

	[Fact]
	public void RatingTheGamePaysThreeStarsAfterItsWaitAndIsNotAskedAgain()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu");
			int bux = play.Get<int>("bux");
			// Closing the milestone review asks a game that is not rated yet.
			play.Do("DebugStartReview", "wait 2", "DisableMenu");
			Assert.True(play.Get<bool>("menuRateGame"));
			play.Do("RateGameOK");
			Assert.False(play.Get<bool>("menuRateGame"));
			// The rated flag is stored in PlayerPrefs, so it persists beyond this game.
			Assert.Equal(1, PlayerPrefs.GetInt("PlayerRatedGame"));
			// The three stars are not paid at once; after 1.1 of waiting bux has risen by 3.
			Assert.Equal(bux, play.Get<int>("bux"));
			play.Do("wait 1.1");
			Assert.Equal(bux + 3, play.Get<int>("bux"));
			// The saved flag keeps the rate menu from opening again.
			play.Do("DebugStartReview", "wait 2", "DisableMenu");
			Assert.False(play.Get<bool>("menuRateGame"));
		}
	}

	[Fact]
	public void RateGameNeverMarksItRatedUntilTheDebugResetClearsIt()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu");
			int bux = play.Get<int>("bux");
			// Never also sets the rated flag but pays nothing.
			play.Do("DebugStartReview", "wait 2", "DisableMenu", "RateGameNever", "wait 2");
			Assert.Equal(1, PlayerPrefs.GetInt("PlayerRatedGame"));
			Assert.Equal(bux, play.Get<int>("bux"));
			play.Do("DebugStartReview", "wait 2", "DisableMenu");
			Assert.False(play.Get<bool>("menuRateGame"));
			// DebugResetPlaques clears the flag, so the next review asks again.
			play.Do("DebugResetPlaques", "DebugStartReview", "wait 2", "DisableMenu");
			Assert.True(play.Get<bool>("menuRateGame"));
		}
	}

	[Fact]
	public void TheMusicSliderSetsTheVolumeAndItIsSaved()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu");
			play.Do("GameButton", "slide GameMenu_MusicVolume 0.4", "AdjustMusicVolume", "GameButton");
			AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
			// A slider of 0.4 gives a volume of 0.2, compared to three decimal places.
			Assert.Equal(0.2f, music.volume, 3);
			play.Do("quit");
			play.Restart();
			play.Do("wait 5");
			Assert.Equal(0.2f, GameObject.Find("Music").GetComponent<AudioSource>().volume, 3);
			// After the restart both the volume and the slider position are loaded back.
			Assert.Equal(0.4f, play.Get<UISlider>("musicVolumeSlider").sliderValue, 3);
		}
	}

	[Fact]
	public void TheHiddenButtonTappedTenTimesOpensTheDebugMenuAndItsButtonsWork()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu");
			Transform hidden = GameObject.Find("Hidden Debug Button").transform;
			// Nine taps are not enough; the debug button appears only on the tenth.
			for (int i = 0; i < 9; i++)
				play.Tap(hidden);
			Assert.Null(GameObject.Find("DebugButton"));
			play.Tap(hidden);
			Assert.True(play.Manager.debugEnabled);
			Assert.NotNull(GameObject.Find("DebugButton"));

			GameManager manager = play.Manager;
			int bux = play.Get<int>("bux");
			float money = play.Get<float>("money");
			play.Do("DebugButton", "DebugAddGoldStars", "DebugAddMoney", "DebugAddBigMoney");
			Assert.True(play.Get<bool>("menuDebug"));
			Assert.Equal(bux + 25, play.Get<int>("bux"));
			// DebugAddMoney adds 50,000,000 and DebugAddBigMoney 2,000,000,000, applied in the
			// same order.
			money += 50000000f;
			money += 2000000000f;
			Assert.Equal(money, play.Get<float>("money"));
			// The last DebugButton closes the debug menu so that the wait lets the game run.
			play.Do("DebugAddGuard", "DebugAddPrisoner", "DebugShowDebugBar", "DebugButton", "wait 5");
			// Two guards: the warden and the one added.
			Assert.Equal(2, manager.guardList.Count);
			Assert.Equal(1, manager.numPrisoners);
			Assert.True(play.Get<bool>("showDebug"));
			play.Do("DebugButton", "DebugStartEvent", "wait 2");
			Assert.True(play.Get<bool>("menuEvent"));
			play.Do("EventMenuButtonDecline", "DebugButton", "DebugStartReview", "wait 2");
			Assert.True(play.Get<bool>("menuMilestone"));
			// The two closes clear the milestone menu and the menu it brings up.
			play.Do("DisableMenu", "DisableMenu", "DebugButton", "DebugResetSuperEventGov");
			Assert.Contains("Reset governor super event...", play.Log);
		}
	}

	[Fact]
	public void InTheTutorialOnlyTheStepsMenuConfirmAndTapsAreTaken()
	{
		using (Play play = new Play())
		{
			play.Do("wait 3");
			// Step 1 opens the hire menu only; any other menu turns into the tutorial panel.
			play.Do("ShopButton");
			Assert.False(play.Get<bool>("menuPurchase"));
			Assert.True(play.Get<bool>("menuTutorial"));
			Assert.Equal(1, Time.timeScale);
			// Taps on the world are not taken before their step.
			play.Tap(play.Manager.cells[0]);
			// The cell tap selects nothing, since step 1 does not expect it.
			Assert.Null(play.Manager.activeSelection);
			// Closing a menu in the tutorial brings the tutorial panel back.
			play.Do("DisableTutorial");
			Assert.True(play.Get<bool>("menuConfirm"));
			play.Do("DisableMenu");
			Assert.True(play.Get<bool>("menuTutorial"));
			// Step 2 opens nothing at all.
			play.Do("PeopleButton", "GetPrisoner", "PeopleButton");
			Assert.Equal(2, play.Manager.tutorialStep);
			Assert.False(play.Get<bool>("menuHire"));
			Assert.False(play.Get<bool>("menuTutorial"));
			play.Until(() => play.Manager.tutorialStep == 3, 8);
			play.Do("AdvanceTutorial");
			// Step 4 expects a prisoner, so tapping a cell leaves the step and selection
			// unchanged.
			play.Tap(play.Manager.cells[0]);
			Assert.Equal(4, play.Manager.tutorialStep);
			Assert.Null(play.Manager.activeSelection);
		}
	}

	[Fact]
	public void TheRateMenuWaitsForTheGoldStarTutorialAndAnEndedTutorial()
	{
		using (Play play = new Play())
		{
			PlayOpeningTutorial(play);
			play.Do("DisableMenu", "DebugStartReview", "wait 2", "DisableMenu");
			// Without the gold star tutorial done, the review is not followed by the rate menu.
			Assert.False(play.Get<bool>("menuRateGame"));
			// Setting the flag directly is enough to let the rate menu open.
			Play.Set(play.Manager, "starsTutorialComplete", true);
			play.Do("DebugStartReview", "wait 2", "DisableMenu");
			Assert.True(play.Get<bool>("menuRateGame"));
		}
	}

	[Fact]
	public void ClosingAMenuRunsItsOwnSideEffects()
	{
		using (Play play = new Play())
		{
			// Two prisoners are hired and the wait lets the game run before the menus are checked.
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu", "PeopleButton", "GetPrisoner", "GetPrisoner", "DisableMenu", "wait 6");
			GameManager manager = play.Manager;
			int bux = play.Get<int>("bux");
			// A passed event pays its reward and a good parole verdict one star, on closing.
			EventClass passed = play.Get<EventClass>("activeEvent");
			// The reward is paid only when the completion menu closes: 4 stars here.
			passed.reward = 4;
			Play.Set(manager, "activeEvent", passed);
			Play.Set(manager, "activeEventComplete", true);
			manager.EnableMenu("menuEventComplete");
			play.Do("DisableMenu");
			Assert.Equal(bux + 4, play.Get<int>("bux"));
			bux += 4;
			// A passed parole pays one star when its menu closes.
			Play.Set(manager, "activeParoleComplete", true);
			manager.EnableMenu("menuParoleComplete");
			play.Do("DisableMenu");
			Assert.Equal(bux + 1, play.Get<int>("bux"));
		}
	}

	[Fact]
	public void TheTwentiethFloorBringsThePlaqueMessagesOneAtEachClose()
	{
		using (Play play = new Play())
		{
			// Three big money commands add 6,000,000,000 for the warden's quarters and the floors.
			play.Do("wait 3", "DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu", "DebugAddBigMoney", "DebugAddBigMoney", "DebugAddBigMoney");
			play.BuyWardensQuarters();
			play.Do("wait 1", "DisableMenu");
			// Eleven buys, each followed by closing what opens, then a twelfth bring the tower to
			// 20 floors.
			for (int i = 0; i < 11; i++)
				play.Do("FloorMenu1_BuyButton", "DisableMenu");
			play.Do("FloorMenu1_BuyButton");
			Assert.Equal(20, play.Manager.numFloors);
			Data data = play.Get<Data>("data");
			for (int i = 0; i < 4; i++)
			{
				// Each close shows the next plaque message, i from 0 to 3.
				play.Do("DisableMenu");
				Assert.True(play.Get<bool>("menuMessage"));
				// The message joins the base, a space, the plaque line, the warden's name and the
				// reward.
				Assert.Contains("MessageMenu_MessageBody: " + (data.unlockPlaqueBase + " " + data.unlockPlaque[i] + data.eventWardenName + data.unlockPlaqueReward).Replace("\n", " / "), play.Screen());
			}
			// A fifth close finds no message left.
			play.Do("DisableMenu");
			Assert.False(play.Get<bool>("menuMessage"));
		}
	}
}
