/*
 * Xunit tests of the upgrade shop that drive the UI by button name through the Play harness, each
 * starting from a prison with the tutorial skipped. Buying raises an item's numUpgrades, its
 * stock, and costs bux. Putting an item on a cell, bench, bed, guard or inmate uses one from stock
 * and raises numUpgradesApplied; removing it gives the unit back. The helpers follow the player's
 * taps: ShopButton and ActionMenuUpgradeButton each open on the first press and close on the
 * second, so every helper closes what it opens to leave the next step's screen clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Purchase slot i matches upgrades[i]; the first test checks this through slot 1's label.
	/// </summary>
	static ItemClass[] Upgrades(Play play) { return play.Get<Data>("data").upgrades; }

	static int Bux(Play play) { return play.Get<int>("bux"); }

	// Opens the shop, presses each buy button in turn, and closes it again.
	static void Buy(Play play, params int[] items)
	{
		play.Do("ShopButton", "wait 1");
		foreach (int i in items)
			play.Do("Purchase" + i + "_BuyButton");
		play.Do("ShopButton", "wait 1");
	}

	// Builds floors from the floor menu the sign opens: 1 cells, 3 infirmary, 4 gym.
	static void Build(Play play, params int[] options)
	{
		foreach (int i in options)
		{
			play.Tap(GameObject.Find("New Floor Sign").transform);
			// Each option repeats the whole round from the sign, and DisableMenu closes the menu
			// before the next tap.
			play.Do("wait 1", "FloorMenu" + i + "_Button", "wait 1", "FloorMenu" + i + "_BuyButton", "wait 1", "DisableMenu", "wait 1");
		}
	}

	// Selects the object by tap (a station above the people in front of it), opens the upgrade
	// menu, presses the buttons, closes the menu and clears the selection.
	static void Upgrade(Play play, Component target, params string[] buttons)
	{
		play.Tap(target, target is Prisoner || target is Guard ? 0 : 40);
		// The helper stops here if the tap selected anything other than the target.
		Assert.Same(target.gameObject, play.Manager.activeSelection);
		play.Do("ActionMenuUpgradeButton", "wait 1");
		play.Do(buttons);
		// Deselecting at the end means the next Upgrade call starts with nothing selected.
		play.Do("ActionMenuUpgradeButton", "wait 1", "ActionMenuDeselectButton");
	}

	// Hires the prisoners on offer and walks each into the cell, as a player does by taps.
	static Prisoner[] FillCell(Play play, Cell cell, int count)
	{
		play.Do("PeopleButton");
		for (int i = 0; i < count; i++)
			play.Do("GetPrisoner");
		play.Do("PeopleButton", "wait 7");
		GameManager manager = play.Manager;
		// The list is copied before the taps; each inmate is selected and then sent by a tap on
		// the cell.
		foreach (Prisoner prisoner in manager.prisonerList.ToArray())
		{
			play.Tap(prisoner);
			play.Tap(cell, 40);
		}
		// Until waits for all count inmates to be inside, with 30 as its limit, before the list is
		// returned.
		play.Until(() => cell.prisoners.Count == count, 30);
		return manager.prisonerList.ToArray();
	}

	[Fact]
	public void TheShopListsTheUpgradesAndSellsThemForGoldStars()
	{
		using (Play play = Play.TutorialSkipped())
		{
			int bux = Bux(play);
			play.Do("ShopButton", "wait 1");
			string screen = play.Screen();
			Assert.Contains("Purchase1_Name: " + Upgrades(play)[1].label, screen);
			// Slot 1 is at its base price of 8, slot 0 is on sale at half its base of 4, and slot
			// 6 is locked and shows no price.
			Assert.Contains("Purchase1_Price: 8", screen);
			Assert.Contains("Purchase0_Price: 2", screen);
			Assert.Contains("Purchase6_Locked: Locked", screen);
			Assert.DoesNotContain("Purchase6_Price", screen);
			Assert.True(play.Get<GameObject[]>("purchaseSaleIcon")[0].activeSelf);
			Assert.False(play.Get<GameObject[]>("purchaseSaleIcon")[1].activeSelf);

			play.Do("Purchase1_Button", "wait 1");
			Assert.True(play.Get<GameObject[]>("purchaseExpanded")[1].activeSelf);
			Assert.Equal(1, play.Get<int>("expandedIndex"));
			Assert.True(play.Get<bool>("canPurchaseMenuItem"), "the buy button pulses");

			play.Do("Purchase1_BuyButton", "Purchase0_BuyButton", "Purchase5_BuyButton");
			// Costs are 8 for slot 1 at full price, 2 for slot 0 and 3 for slot 5, which are half
			// of 4 and 6 on sale.
			Assert.Equal(bux - 8 - 2 - 3, Bux(play));
			Assert.Equal(1, Upgrades(play)[1].numUpgrades);
			Assert.Equal(1, Upgrades(play)[0].numUpgrades);
			screen = play.Screen();
			// After one purchase slot 0 is off sale, so its price is back to 4 and its sale icon
			// is hidden.
			Assert.Contains("Purchase0_Price: 4", screen);
			Assert.False(play.Get<GameObject[]>("purchaseSaleIcon")[0].activeSelf);
			// Owning slot 5 unlocks slot 6, which sells at its base price of 12.
			Assert.Contains("Purchase6_Price: 12", screen);

			play.Do("Purchase1_Button", "wait 1");
			// Pressing the expanded item's button again collapses it, and expandedIndex -1 means
			// none is expanded.
			Assert.False(play.Get<GameObject[]>("purchaseExpanded")[1].activeSelf);
			Assert.Equal(-1, play.Get<int>("expandedIndex"));
		}
	}

	[Fact]
	public void SalesHalveFourPricesOnTheirTimer()
	{
		using (Play play = Play.TutorialSkipped())
		{
			ItemClass[] upgrades = Upgrades(play);
			// The first sale always puts slots 0, 2, 5 and 9 on sale.
			Assert.Equal(new[] { 0, 2, 5, 9 }, Enumerable.Range(0, 15).Where(i => upgrades[i].onSale));
			// Base prices by slot; a slot on sale costs half, so slot 9's 6 becomes 3.
			float[] basePrice = { 4, 8, 2, 4, 6, 6, 12, 4, 8, 6, 12, 18, 12, 4, 4 };

			// The sale timer starts at the shop tutorial's step 20; the debug menu's button brings
			// it to now + 1 s.
			play.Do("DebugGetNewSales");
			GameObject alert = play.Get<GameObject>("shopButtonAlert");
			bool blinked = false;
			for (int i = 0; i < 12; i++)
			{
				play.Do("wait 0.25");
				blinked |= alert.activeSelf;
			}
			Assert.True(blinked, "the shop button's sale icon blinks");
			int[] onSale = Enumerable.Range(0, 15).Where(i => upgrades[i].onSale).ToArray();
			Assert.Equal(4, onSale.Length);
			// A new sale never picks an item that is not applicable.
			Assert.All(onSale, i => Assert.False(upgrades[i].notApplicable));
			for (int i = 0; i < 15; i++)
				Assert.Equal(upgrades[i].onSale ? basePrice[i] / 2 : basePrice[i], upgrades[i].price);
			float next = play.Get<float>("upgradeTimer") - Time.time;
			// The next sale falls 115 to 180 s after now.
			Assert.InRange(next, 115, 180);

			play.Do("ShopButton", "wait 1");
			for (int i = 0; i < 15; i++)
				Assert.Equal(upgrades[i].onSale, play.Get<GameObject[]>("purchaseSaleIcon")[i].activeSelf);
		}
	}

	[Fact]
	public void CellUpgradesGoOnTheSelectedCellWithinStock()
	{
		using (Play play = Play.TutorialSkipped())
		{
			// Cameras unlock when a fourth inspector is killed; here the flag is set.
			Play.Set(play.Manager, "securityCamerasUnlocked", true);
			// One unit each of the five cell items is bought, and buttons 0 to 4 use them all.
			Buy(play, 1, 2, 3, 4, 12);
			GameManager manager = play.Manager;
			Cell cell = manager.cells[0];
			int guards = manager.floor[1].numGuards;
			play.Tap(cell, 40);
			Assert.Same(cell.gameObject, manager.activeSelection);
			play.Do("ActionMenuUpgradeButton", "wait 1");
			Assert.Contains("Upgrade1_ButtonLabel: Add", play.Screen());
			play.Do("Upgrade0_Button", "Upgrade1_Button", "Upgrade2_Button", "Upgrade3_Button", "Upgrade4_Button");
			Assert.True(cell.isIsolation && cell.hasPillows && cell.hasRadio && cell.hasWindow && cell.hasSecurityCamera);
			// Energy gain goes from 4 with nothing fitted to 10 with everything, conduct from 0.5
			// to 4.75, and isolation cuts capacity from 3 to 1.
			Assert.Equal(4 + 4 + 2, cell.energyGain);
			Assert.Equal(0.5f + 2.5f + 0.75f + 1, cell.conductGain);
			Assert.Equal(1, cell.maxPrisoners);
			// The camera adds one guard to the cell's floor, and removing it takes that guard
			// away.
			Assert.Equal(guards + 1, manager.floor[1].numGuards);
			ItemClass[] upgrades = Upgrades(play);
			Assert.All(new[] { 1, 2, 3, 4, 12 }, i => Assert.Equal(1, upgrades[i].numUpgradesApplied));
			string screen = play.Screen();
			// With the single unit in use, stock shows 0 and the button now reads Remove.
			Assert.Contains("Upgrade1_Stock: In Stock:   0", screen);
			Assert.Contains("Upgrade1_ButtonLabel: Remove", screen);

			// Pressing the same five buttons again removes each item, so every slot's applied
			// count goes back to 0.
			play.Do("Upgrade0_Button", "Upgrade1_Button", "Upgrade2_Button", "Upgrade3_Button", "Upgrade4_Button");
			Assert.False(cell.isIsolation || cell.hasPillows || cell.hasRadio || cell.hasWindow || cell.hasSecurityCamera);
			Assert.Equal(4, cell.energyGain);
			Assert.Equal(0.5f, cell.conductGain, 4);
			Assert.Equal(3, cell.maxPrisoners);
			Assert.Equal(guards, manager.floor[1].numGuards);
			Assert.All(new[] { 1, 2, 3, 4, 12 }, i => Assert.Equal(0, upgrades[i].numUpgradesApplied));
			play.Do("ActionMenuUpgradeButton", "wait 1");
		}
	}

	[Fact]
	public void StationGuardAndInmateUpgradesGiveTheirGains()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// The inmate items unlock at 20 floors, past the Warden's Quarters gate (with three
			// energy drinks); cameras unlock when a fourth inspector is killed: that flag is set.
			FloorTests.TwentyFloors(play);
			Play.Set(manager, "securityCamerasUnlocked", true);
			// Four gold-star grants are needed to afford the list below.
			play.Do("DebugAddGoldStars", "DebugAddGoldStars", "DebugAddGoldStars", "DebugAddGoldStars");
			Buy(play, 0, 5, 6, 7, 8, 9, 10, 11, 12, 12, 12, 13, 14);
			ItemClass[] upgrades = Upgrades(play);
			Assert.All(new[] { 0, 5, 6, 7, 8, 9, 10, 11, 14 }, i => Assert.Equal(1, upgrades[i].numUpgrades));
			Assert.Equal(3, upgrades[12].numUpgrades);
			// Three units of slot 13 come from the twenty-floor gate and one is bought here.
			Assert.Equal(4, upgrades[13].numUpgrades);

			WorkBench workBench = manager.workBenches[0];
			float plate = workBench.licensePlateValue;
			int guards = manager.floor[workBench.floor].numGuards;
			Upgrade(play, workBench, "Upgrade0_Button");
			// The first tier raises plate value by 25%, and the second brings it to 1.5 times the
			// starting value; both are compared to 2 decimals.
			Assert.Equal(plate * 1.25f, workBench.licensePlateValue, 2);
			Upgrade(play, workBench, "Upgrade1_Button", "Upgrade2_Button");
			Assert.Equal(plate * 1.5f, workBench.licensePlateValue, 2);
			Assert.True(workBench.hasPowerTools && workBench.hasIndPowerTools && workBench.hasSecurityCamera);
			Assert.Equal(guards + 1, manager.floor[workBench.floor].numGuards);

			WeightBench weightBench = manager.weightBenches[0];
			Upgrade(play, weightBench, "Upgrade0_Button");
			Assert.Equal(0.45f, weightBench.strengthGain);
			Upgrade(play, weightBench, "Upgrade1_Button", "Upgrade2_Button");
			Assert.Equal(0.6f, weightBench.strengthGain);
			Assert.True(weightBench.hasBroFlex2 && weightBench.hasSecurityCamera);

			InfirmaryBed bed = manager.infirmaryBeds[0];
			Upgrade(play, bed, "Upgrade0_Button", "Upgrade1_Button");
			// No medic is hired until the bed's later tiers go on.
			Assert.Equal(9, bed.healthGain);
			Assert.Empty(manager.medicList);
			Upgrade(play, bed, "Upgrade2_Button", "Upgrade3_Button");
			Medic medic = Assert.Single(manager.medicList);
			Assert.True(bed.hasMedTech3 && bed.hasSecurityCamera && !medic.fired);
			play.Do("wait 60");
			// After 60 s the medic stands 200 left of the bed at y 90 plus 375 for each floor
			// above 1, so a bed on floor 3 gives y 840; z is ignored.
			Assert.Equal(new Vector3(bed.transform.position.x - 200, 90 + (bed.floor - 1) * 375, 0), medic.transform.position - new Vector3(0, 0, medic.transform.position.z));
			// The three cameras bought have gone on the bench, the weight bench and the bed, so
			// none is left in stock.
			Assert.Equal(0, upgrades[12].numUpgrades - upgrades[12].numUpgradesApplied);
			// Pressing button 2 again fires the medic into the hire list, and pressing it once
			// more brings the same medic back.
			Upgrade(play, bed, "Upgrade2_Button");
			Assert.True(medic.fired);
			Assert.Same(medic, Assert.Single(manager.medicsForHire));
			Upgrade(play, bed, "Upgrade2_Button");
			Assert.False(medic.fired);
			Assert.Empty(manager.medicsForHire);

			Guard warden = manager.guardList[0];
			Upgrade(play, warden, "Upgrade0_Button");
			Assert.True(warden.hasKevlar);
			Assert.Equal(1, upgrades[0].numUpgradesApplied);

			play.Do("PeopleButton", "GetPrisoner", "PeopleButton", "wait 4");
			Prisoner prisoner = Assert.Single(manager.prisonerList);
			float energy = prisoner.maxEnergy, conduct = prisoner.maxConduct;
			// Button 1 is pressed twice, yet slot 14 ends with one applied; energy and conduct
			// each rise by 15.
			Upgrade(play, prisoner, "Upgrade0_Button", "Upgrade1_Button", "Upgrade1_Button");
			Assert.Equal(energy + 15, prisoner.maxEnergy);
			Assert.Equal(conduct + 15, prisoner.maxConduct);
			Assert.Equal(1, upgrades[13].numUpgradesApplied);
			Assert.Equal(1, upgrades[14].numUpgradesApplied);
		}
	}

	[Fact]
	public void IsolationKeepsOneInmateAndReleasesTheOthers()
	{
		using (Play play = Play.TutorialSkipped())
		{
			Cell cell = play.Manager.cells[0];
			// The cell is filled to its capacity of 3 before isolation cuts it to 1.
			Prisoner[] prisoners = FillCell(play, cell, 3);
			Assert.Equal(3, cell.prisoners.Count);
			Buy(play, 1);
			Upgrade(play, cell, "Upgrade0_Button");
			play.Do("wait 2");
			Assert.True(cell.isIsolation);
			GameObject stays = Assert.Single(cell.prisoners);
			// Two of the three are out of the cell, and the one still listed is the one inside.
			Assert.Equal(2, prisoners.Count(p => !p.inCell));
			Assert.True(((Prisoner)stays.GetComponent(typeof(Prisoner))).inCell);
		}
	}

	[Fact]
	public void SalePricesArePaidOnceAndPurchasesAreRefusedWhenShortOrLocked()
	{
		using (Play play = Play.TutorialSkipped())
		{
			ItemClass[] upgrades = Upgrades(play);
			int bux = Bux(play);
			// Slot 2's sale price of 1, half of 2, is paid only on the first buy; the second buy
			// costs the full 2, and the price stays there.
			play.Do("ShopButton", "wait 1", "Purchase2_BuyButton", "Purchase2_BuyButton");
			Assert.Equal(bux - 1 - 2, Bux(play));
			Assert.Equal(2, upgrades[2].price);
			Assert.Equal(2, upgrades[2].numUpgrades);

			// A second tier only sells while fewer of it are owned than of the first; the inmate
			// items only once floor leveling is unlocked.
			bux = Bux(play);
			// Slot 6 is refused with none of slot 5 owned, and slot 13 is refused while locked.
			// Slots 7 and 8 are bought once at 4 and 8, and the second 8 is refused because only
			// one of slot 7 is owned.
			play.Do("Purchase6_BuyButton", "Purchase13_BuyButton", "Purchase7_BuyButton", "Purchase8_BuyButton", "Purchase8_BuyButton");
			Assert.Equal(bux - 4 - 8, Bux(play));
			Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { upgrades[6].numUpgrades, upgrades[7].numUpgrades, upgrades[8].numUpgrades, upgrades[13].numUpgrades });

			// With 7 bux and slot 1 priced at 8, the purchase is refused and nothing changes.
			Play.Set(play.Manager, "bux", 7);
			play.Do("Purchase1_BuyButton");
			Assert.Equal(7, Bux(play));
			Assert.Equal(0, upgrades[1].numUpgrades);

			// From 20 floors on, the inmate items go on sale with every new sale and stay on it when
			// bought.
			play.Do("ShopButton", "wait 1");
			FloorTests.TwentyFloors(play);
			Play.Set(play.Manager, "bux", 7);
			play.Do("DebugGetNewSales", "wait 2", "ShopButton", "wait 1", "Purchase13_BuyButton");
			// Slot 13 costs 2 on sale, half of its 4, so 7 bux becomes 5.
			Assert.Equal(5, Bux(play));
			Assert.True(upgrades[13].onSale && upgrades[14].onSale);
			Assert.Equal(2, upgrades[13].price);
			Assert.Equal(3 + 1, upgrades[13].numUpgrades);
		}
	}

	[Fact]
	public void AnUpgradeGoesOnOnlyWhileStockIsLeftAndTiersStackInOrder()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// Building a second cells floor gives two cells to share a single pillow.
			Build(play, 1);
			Buy(play, 2, 5, 6);
			ItemClass[] upgrades = Upgrades(play);
			Cell first = manager.cells[0], second = manager.cells[1];
			// Only one pillow was bought, so the second cell is refused until the first cell's
			// pillow is removed.
			Upgrade(play, first, "Upgrade1_Button");
			Upgrade(play, second, "Upgrade1_Button");
			Assert.True(first.hasPillows);
			Assert.False(second.hasPillows);
			Assert.Equal(4, second.energyGain);
			Upgrade(play, first, "Upgrade1_Button");
			Upgrade(play, second, "Upgrade1_Button");
			Assert.False(first.hasPillows);
			Assert.True(second.hasPillows);
			Assert.Equal(1, upgrades[2].numUpgradesApplied);

			WorkBench workBench = manager.workBenches[0];
			// Tier 2 (button 1) is refused on a bench without tier 1.
			Upgrade(play, workBench, "Upgrade1_Button");
			Assert.False(workBench.hasIndPowerTools);
			Upgrade(play, workBench, "Upgrade0_Button", "Upgrade1_Button", "Upgrade0_Button");
			Assert.True(workBench.hasPowerTools && workBench.hasIndPowerTools);
			Assert.Equal(1, upgrades[5].numUpgradesApplied);
			Assert.Equal(1, upgrades[6].numUpgradesApplied);
			// Slot 5's only unit is on the first bench, so the second bench gets nothing.
			Upgrade(play, manager.workBenches[1], "Upgrade0_Button");
			Assert.False(manager.workBenches[1].hasPowerTools);
		}
	}
}
