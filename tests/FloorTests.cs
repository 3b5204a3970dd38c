using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FloorTests
{
	/// <summary>A tap on that floor's FloorButton or FloorLevelButton.</summary>
	static void TapButton(Play play, int floor, string name)
	{
		play.Tap(play.Manager.floor[floor].floor.Cast<Transform>().Single(child => child.name == name));
	}

	static Transform Sign() { return GameObject.Find("New Floor Sign").transform; }

	/// <summary>Seven floors, the Warden's Quarters bought through the paying billing stand-in, then up to 20 floors.</summary>
	internal static void TwentyFloors(Play play)
	{
		play.BuyWardensQuarters("13412");
		play.Do("DisableMenu");
		play.Build("134121213412");
		// The 20-floor message is followed by a message for each plaque earned.
		for (int i = 0; i < 6 && play.Get<bool>("gamePaused"); i++)
			play.Do("DisableMenu");
		Assert.Equal(20, play.Manager.numFloors);
	}

	static string Label(Play play, string field) { return play.Get<UILabel>(field).text; }

	/// <summary>Every station's floor number is the floor it stands on, and each list runs in floor order.</summary>
	static void AssertStationsMatchTheirFloors(IEnumerable<MonoBehaviour> stations, Func<MonoBehaviour, int> floorOf)
	{
		int last = 0;
		foreach (MonoBehaviour station in stations)
		{
			int floor = floorOf(station);
			Assert.Equal((int)Mathf.Floor((station.transform.position.y - 75) / 375) + 1, floor);
			Assert.True(floor >= last, station.name + " out of floor order");
			last = floor;
		}
	}

	[Fact]
	public void TheSignOpensTheFloorMenuAndACellFloorIsBuilt()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			float money = play.Get<float>("money");
			int waypoints = Play.Get<List<FloorWaypoints>>(manager.waypoints, "floorWaypoints").Count;
			int cameraExtent = Play.Get<int>(manager.inputManager, "topCameraExtent");
			float sign = Sign().position.y;
			play.Tap(Sign());
			play.Do("wait 0.1");
			Assert.True(play.Get<bool>("menuFloor"));
			Assert.Contains("FloorOption1_FloorCost: 18,700", play.Screen());

			play.Build("1");
			Assert.Equal(3, manager.numFloors);
			Assert.Equal("Floor Cells", manager.floor[3].floorType);
			Assert.NotNull(manager.floor[2].stairs);
			Assert.Equal(new[] { 1, 3, 3 }, manager.cells.Select(c => c.floor));
			Assert.Equal(money - 18700, play.Get<float>("money"));
			Assert.Equal(13100, manager.cellFloorCost);
			Assert.Equal(waypoints + 1, Play.Get<List<FloorWaypoints>>(manager.waypoints, "floorWaypoints").Count);
			Assert.Equal(cameraExtent + 375, Play.Get<int>(manager.inputManager, "topCameraExtent"));
			string screen = play.Screen();
			Assert.Contains("FloorOption1_FloorCost: 30,000", screen);
			Assert.Contains("FloorNumber3: 3", screen);
			Assert.Contains("[Cell] Cell-A at", screen);
			Assert.Equal(sign + 375, Sign().position.y);
		}
	}

	[Fact]
	public void TheWardensQuartersCannotBeBoughtFromTheHost()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.Do("FloorMenu0_Button", "wait 0.45", "FloorMenu0_BuyButton", "wait 0.1");
			Assert.Contains("ANDROID BILLING: Attempting product purchase...", play.Log);
			Assert.True(play.Get<bool>("menuShortMessage"));
			Assert.Equal(play.Get<Data>("data").failedProductPurchase, Label(play, "shortMessageMenuMessage"));
			Assert.False(play.Get<bool>("waitingForPurchaseResult"));

			// What the game runs on the store's or sign-in's answer is not typed.
			string refused = play.Do("DisableMenu", "PurchasedWardensQuarters", "FloorMenu0_BuyButton", "wait 0.1", "AddFloor Floor Wardens Quarters", "authenticationSucceededEvent me");
			Assert.Equal(3, refused.Split("No such command or GameManager method").Length - 1);
			Assert.Equal(2, play.Manager.numFloors);
			Assert.False(play.Get<bool>("haveWardensQuarters") || play.Get<bool>("purchasedWardensQuarters"));
			Assert.DoesNotContain("FloorOption0_WQPrice: Free", play.Screen());
			Assert.DoesNotContain("Authenticated user", play.Log);
		}
	}

	[Fact]
	public void APaidWardensQuartersIsBuiltAndTheSaveKeepsIt()
	{
		using (Play play = Play.TutorialSkipped())
		{
			play.BuyWardensQuarters("13412");
			GameManager manager = play.Manager;
			Assert.Equal(8, manager.numFloors);
			Assert.Equal("Floor Wardens Quarters", manager.floor[8].floorType);
			Assert.Equal("Electric Chair", play.Get<Transform>("electricChair").name);
			Assert.Equal(8, manager.cells.Single(c => c.name == "Cell-WQ").floor);
			Assert.Equal(play.Get<Data>("data").missionText[7], Label(play, "messageMenuMessageBody"));

			play.Do("DisableMenu", "quit");
			play.Restart();
			play.Do("wait 5");
			manager = play.Manager;
			Assert.Equal(8, manager.numFloors);
			Assert.Equal("Floor Wardens Quarters", manager.floor[8].floorType);
			Assert.True(play.Get<bool>("haveWardensQuarters"));
			Assert.Equal("Electric Chair", play.Get<Transform>("electricChair").name);
		}
	}

	[Fact]
	public void AWardensQuartersOwnedInTheStoreIsSavedAndBuiltForFree()
	{
		using (Play play = Play.TutorialSkipped())
		{
			// Paid for at two floors: the store keeps it, but no floor is built below seven floors.
			GoogleIAB.Pay();
			play.Do("FloorMenu0_Button", "wait 0.45", "FloorMenu0_BuyButton", "wait 0.1");
			Assert.Contains("ANDROID BILLING: Purchased product com.telnolin.warden.wq001.", play.Log);
			Assert.Equal(2, play.Manager.numFloors);
			Assert.False(play.Get<bool>("purchasedWardensQuarters"));

			// A new game asks the store again and finds it; the save keeps the flag.
			play.Do("StartNewGame", "ConfirmButton", "wait 5");
			Assert.True(play.Get<bool>("purchasedWardensQuarters"));
			Assert.Contains("FloorOption0_WQPrice: Free", play.Screen());
			play.Do("DisableTutorial", "ConfirmButton", "wait 3", "DisableMenu", "quit");

			play.Restart();
			play.Do("wait 5", "FloorMenu0_Button", "wait 0.45", "FloorMenu0_BuyButton", "wait 0.1");
			Assert.True(play.Get<bool>("purchasedWardensQuarters"));
			Assert.DoesNotContain("Attempting product purchase", play.Log);
			Assert.Equal(3, play.Manager.numFloors);
			Assert.Equal("Floor Wardens Quarters", play.Manager.floor[3].floorType);
		}
	}

	[Fact]
	public void AFloorLevelIsBoughtFromItsLevelButton()
	{
		using (Play play = Play.TutorialSkipped())
		{
			TwentyFloors(play);
			GameManager manager = play.Manager;
			float money = play.Get<float>("money");
			Assert.DoesNotContain("[FloorButton]", play.Screen());

			TapButton(play, 2, "FloorLevelButton");
			play.Do("wait 0.1");
			Assert.True(play.Get<bool>("menuUpgradeFloor"));
			Assert.Equal(2, play.Get<int>("modFloor"));
			string screen = play.Screen();
			Assert.Contains("UpgradeFloorMenu_FloorLevelLabel: Shop Level", screen);
			Assert.Contains("UpgradeFloorMenu_UpgradeCost: 2,000,000", screen);

			play.Do("UpgradeFloorButton");
			Assert.Equal(2, manager.floor[2].floorLevel);
			Assert.Equal(money - 2000000, play.Get<float>("money"));
			Assert.Equal(17075100f, manager.baseFloorCost);
			screen = play.Screen();
			Assert.Contains("FloorLevelLabelText2: Level  2", screen);
			Assert.Contains("UpgradeFloorMenu_UpgradeCost: 6,000,000", screen);
		}
	}

	[Fact]
	public void AFloorIsMovedFromItsFloorButton()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			play.Tap(Sign());
			play.Do("wait 0.1");
			play.Build("1");
			play.Do("DisableMenu");

			// A prisoner is sent to a cell of the new floor.
			play.Do("GetPrisoner", "wait 0.2", "DisableMenu");
			play.Until(() => play.Screen().Contains("[Prisoner]"), 10);
			Prisoner prisoner = manager.prisonerList.Single();
			play.Tap(prisoner);
			play.Tap(manager.cells[1]);
			play.Do("wait 40");
			Assert.True(prisoner.inCell);
			float money = play.Get<float>("money");

			TapButton(play, 3, "FloorButton");
			play.Do("wait 0.1");
			Assert.True(play.Get<bool>("menuMoveFloor"));
			Assert.Equal(3, play.Get<int>("modFloor"));

			play.Do("MoveFloorDownButton");
			Assert.Equal(new[] { "Floor Cells", "Floor Cells", "Floor Shop" }, manager.floor.Skip(1).Take(3).Select(f => f.floorType));
			Assert.Equal(new[] { 1, 2, 2 }, manager.cells.Select(c => c.floor));
			Assert.Equal(new[] { 3, 3 }, manager.workBenches.Select(b => b.floor));
			AssertStationsMatchTheirFloors(manager.cells.Skip(1), s => ((Cell)s).floor);
			AssertStationsMatchTheirFloors(manager.workBenches, s => ((WorkBench)s).floor);
			Assert.Equal(money - 10000, play.Get<float>("money"));
			// The prisoner is let out of the cell and stays at the height of floor 3.
			Assert.False(prisoner.inCell);
			Assert.Equal(3, prisoner.currentLocation.floor);
			Assert.Equal(840, prisoner.transform.position.y);

			// The fee is paid once per opening of the menu.
			play.Do("MoveFloorUpButton");
			Assert.Equal("Floor Cells", manager.floor[3].floorType);
			Assert.Equal(money - 10000, play.Get<float>("money"));
		}
	}

	[Fact]
	public void BuildingIsRefusedWithoutMoneyForTheGymBelowFourFloorsAndPastTenWithoutTheQuarters()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Play.Set(manager, "money", 18699f);
			play.Build("1");
			Assert.Equal(2, manager.numFloors);
			Assert.Equal(18699f, play.Get<float>("money"));

			play.Do("DebugAddMoney");
			play.Build("41414");
			Assert.Equal(new[] { "Floor Cells", "Floor Cells", "Floor Gym" }, manager.floor.Skip(3).Take(3).Select(f => f.floorType));

			play.Build("12312");
			Assert.Equal(10, manager.numFloors);
			float money = play.Get<float>("money");
			play.Build("1");
			Assert.Equal(10, manager.numFloors);
			Assert.Equal(money, play.Get<float>("money"));
			Data data = play.Get<Data>("data");
			Assert.Equal(data.buildWardensQuartersMessage + data.eventWardenName, Label(play, "messageMenuMessageBody"));
		}
	}

	[Fact]
	public void FloorCostsFollowTheirFormulasAndMissionsComeAtFourAndSevenFloors()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			Data data = play.Get<Data>("data");
			float money = play.Get<float>("money");
			play.Tap(Sign());
			play.Do("wait 0.1");
			play.Build("13");
			Assert.Equal(data.missionText[2] + "\n\n" + data.missionText[1], Label(play, "messageMenuMessageBody"));

			play.Do("DisableMenu");
			play.Tap(Sign());
			play.Do("wait 0.1");
			play.Build("412");
			Assert.Equal(data.missionText[6] + "\n\n" + data.missionText[3] + "\n" + data.missionText[4], Label(play, "messageMenuMessageBody"));

			// base 5000*1.5^n; cells 7500*1.75^k, shop 15000*1.5^k, gym 25000*2^k, infirmary 15000*3^k,
			// each rounded to the hundred; a build costs the base and type price the menu showed.
			Assert.Equal(85400f, manager.baseFloorCost);
			Assert.Equal(new[] { 23000, 33800, 50000, 45000 }, new[] { manager.cellFloorCost, manager.shopFloorCost, manager.gymFloorCost, manager.infirmaryFloorCost });
			foreach (float price in new[] { 11200f + 7500, 16900f + 15000, 25300f + 35000, 38000f + 13100, 57000f + 22500 })
				money -= price;
			Assert.Equal(money, play.Get<float>("money"));
			Assert.Contains("FloorOption2_FloorCost: 119,200", play.Screen());
		}
	}

	[Fact]
	public void FloorOneIsNeverMovedAndLevelsAreRefusedWithoutMoneyOrPastNine()
	{
		using (Play play = Play.TutorialSkipped())
		{
			TwentyFloors(play);
			GameManager manager = play.Manager;
			TapButton(play, 1, "FloorLevelButton");
			play.Do("wait 0.1", "UpgradeFloorMoveFloor");
			Assert.Equal(1, play.Get<int>("modFloor"));
			Assert.False(play.Get<bool>("menuMoveFloor"));

			Play.Set(manager, "money", 1999999f);
			play.Do("UpgradeFloorButton");
			Assert.Equal(1, manager.floor[1].floorLevel);
			Assert.Equal(1999999f, play.Get<float>("money"));

			// 1,000,000 * 2^level * (1 + (level - 1) / 2) for each level from 1 to 8.
			play.Do("DebugAddBigMoney", "DebugAddBigMoney");
			float money = play.Get<float>("money");
			foreach (float cost in new[] { 2f, 6, 16, 40, 96, 224, 512, 1152 })
				money -= cost * 1000000;
			for (int i = 0; i < 9; i++)
				play.Do("UpgradeFloorButton");
			Assert.Equal(9, manager.floor[1].floorLevel);
			Assert.Equal(money, play.Get<float>("money"));
			Assert.Contains("UpgradeFloorMenu_UpgradeCost: None", play.Screen());
			Assert.Contains("FloorLevelLabelText1: Level  9", play.Screen());
		}
	}

	[Fact]
	public void MovingIsRefusedAtTheTopBelowFloorThreeAndWithoutMoney()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			play.Build("1");
			float money = play.Get<float>("money");
			// The fee is taken before MoveFloor refuses the top floor; the moves after it are free.
			TapButton(play, 3, "FloorButton");
			play.Do("wait 0.1", "MoveFloorUpButton");
			Assert.Equal("Floor Cells", manager.floor[3].floorType);
			play.Do("MoveFloorDownButton", "MoveFloorDownButton");
			Assert.Equal(new[] { "Floor Cells", "Floor Shop" }, manager.floor.Skip(2).Take(2).Select(f => f.floorType));
			Assert.Equal(2, play.Get<int>("modFloor"));
			Assert.Equal(money - 10000, play.Get<float>("money"));

			Play.Set(manager, "money", 9999f);
			play.Do("DisableMenu");
			TapButton(play, 3, "FloorButton");
			play.Do("wait 0.1", "MoveFloorDownButton");
			Assert.Equal("Floor Shop", manager.floor[3].floorType);
			Assert.Equal(9999f, play.Get<float>("money"));
			Assert.False(play.Get<bool>("paidMoveFloorCost"));
		}
	}

	[Fact]
	public void MovingSwapsTheStationsOfEveryFloorTypeAndTheWardensQuarters()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			play.BuyWardensQuarters("11234");
			play.Do("DisableMenu");
			play.Build("1");
			List<Cell> cells = manager.cells.ToList();

			// Floor 3 climbs past cells, shop, infirmary, gym, the Warden's Quarters and cells to the top.
			TapButton(play, 3, "FloorButton");
			play.Do("wait 0.1");
			for (int i = 0; i < 7; i++)
				play.Do("MoveFloorUpButton");
			Assert.Equal(new[] { "Cells", "Shop", "Cells", "Shop", "Infirmary", "Gym", "Wardens Quarters", "Cells", "Cells" },
				manager.floor.Skip(1).Take(9).Select(f => f.floorType.Substring(6)));
			Assert.Equal(new[] { 0, 3, 4, 5, 6, 7, 1, 2 }.Select(i => cells[i]), manager.cells);

			// The Warden's Quarters moves up over a cell floor.
			play.Do("DisableMenu");
			TapButton(play, 7, "FloorButton");
			play.Do("wait 0.1", "MoveFloorUpButton");
			Assert.Equal("Floor Wardens Quarters", manager.floor[8].floorType);
			Assert.Equal(new[] { 0, 3, 4, 6, 7, 5, 1, 2 }.Select(i => cells[i]), manager.cells);
			AssertStationsMatchTheirFloors(manager.cells, s => ((Cell)s).floor);
			AssertStationsMatchTheirFloors(manager.workBenches, s => ((WorkBench)s).floor);
			AssertStationsMatchTheirFloors(manager.infirmaryBeds, s => ((InfirmaryBed)s).floor);
			AssertStationsMatchTheirFloors(manager.weightBenches, s => ((WeightBench)s).floor);
		}
	}
}
