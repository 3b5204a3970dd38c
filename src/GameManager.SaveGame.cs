/*
 * Writes a snapshot of the running game to save storage: SaveGame gathers economy counters,
 * timers, flags, floors, upgrades, prisoners, guards, blood puddles and the inspector into typed
 * lists and stores each list under a fixed key through PreviewLabs.PlayerPrefs. The lists are
 * GameManager fields that are cleared and refilled on each call. For cells, benches, beds,
 * prisoners, guards and the inspector, each object's own Save method is called after its lists are
 * cleared and before they are written. An entry in a list has no key of its own, so its position
 * is all that identifies it. The pass ends with a Flush, after which saveOnQuit is turned back on.
 */
using UnityEngine;
using System;
using System.IO;    //To work with files (savegame)
using Object = UnityEngine.Object;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Does nothing until the intro tutorial is complete, so a game that is still in the intro
	/// tutorial has no save written. Stored timers are seconds remaining, measured from Time.time,
	/// not absolute times.
	/// </summary>
	public virtual void SaveGame()
	{
		// Return if the intro tutorial is incomplete

		if (!introTutorialComplete)
			return;

		// SAVE DATA TO PLAYERPREFS
		Debug.Log("Saving to folder: " + Application.persistentDataPath);

		// Kept false for the whole save and turned back on only as the very last step, after every
		// key has been written and flushed.
		saveOnQuit = false;

		// IF THERE IS ALREADY SAVE DATA, DELETE IT

		if (File.Exists(Application.persistentDataPath + "/PlayerPrefs.txt"))
			PreviewLabs.PlayerPrefs.DeleteAll();

		// The DeleteAll above runs only when a PlayerPrefs.txt already exists in
		// persistentDataPath. It matters because several groups below (rare contraband, benches,
		// beds, prisoners, hire candidates, guards, inspector) are written only when they are
		// non-empty, so a key from the previous save would otherwise stay behind when its group is
		// now empty.
		Debug.Log("Saving game state...");

		// Clear Data

		economyIntData.Clear();
		economyFloatData.Clear();
		economyBoolData.Clear();
		economyStringData.Clear();

		// Int Data

		economyIntData.Add(bux);
		// bux went in at index 0 and each Add takes the next index, so this one is index 1; moving
		// or inserting an Add shifts the meaning of every later index.
		economyIntData.Add(numPlatesMadeThisMilestone);
		economyIntData.Add(numDeathsThisMilestone);
		economyIntData.Add(numHostileThisMilestone);
		economyIntData.Add(numDamageThisMilestone);
		economyIntData.Add(numHealsThisMilestone);
		economyIntData.Add(numCelebrityDamageThisMilestone);
		economyIntData.Add(prisonerBonusesThisMilestone);
		economyIntData.Add(guardWagesThisMilestone);
		// The event type is stored as its underlying int at index 9, and its reward follows at
		// index 10.
		economyIntData.Add((int) activeEvent.eventType);
		economyIntData.Add(activeEvent.reward);
		economyIntData.Add(numInspectorsKilled);
		economyIntData.Add(numInstigationsThisMilestone);
		economyIntData.Add(numElectricChairDeathsThisMilestone);
		economyIntData.Add(numConsecutiveCorrectVerdict);
		economyIntData.Add(numCorrectParoleGranted);
		economyIntData.Add(numTotalLicensePlatesMade);
		economyIntData.Add(numChocolateCakesConsumed);
		economyIntData.Add(numEnergyDrinksConsumed);
		economyIntData.Add(numSuccessfulExecutionEvents);
		economyIntData.Add(numCelebritiesKeptSafe);
		economyIntData.Add(numTotalInspections);
		economyIntData.Add(totalGameTime);
		economyIntData.Add(numSkeletons);
		economyIntData.Add(numDeaths);
		economyIntData.Add(achievement008increments);
		economyIntData.Add(chatBubblePrisonerIndex);
		economyIntData.Add(numStoriesComplete);
		economyIntData.Add(numRareContrabandFound);
		economyIntData.Add(numEventsSinceExecution);
		economyIntData.Add(numEventsSinceInspection);
		economyIntData.Add(numContrabandFoundThisMilestone);
		// Last fixed int, index 32. The achievement loop after it starts at achievementStatus[1],
		// leaves index 0 out, and appends from index 33 on; an array of length 12 adds 11 entries
		// at indices 33 to 43.
		economyIntData.Add(contrabandEarningsThisMilestone);

		// Achievements

		for (var i = 1; i < achievementStatus.Length; i++) economyIntData.Add((int) achievementStatus[i]);

		// Float Data

		economyFloatData.Add(milestoneTimer - Time.time + 10);
		// Timers are kept as seconds remaining because Time.time starts again from zero each time
		// the application runs. Example: createPrisonerTimer 130 at Time.time 100 stores 30. The
		// milestone, event, complete-event and chat bubble timers also add 10, so a milestone
		// timer of 500 at Time.time 420 stores 90, not 80.
		economyFloatData.Add(createPrisonerTimer - Time.time);
		economyFloatData.Add(createGuardTimer - Time.time);
		economyFloatData.Add(eventTimer - Time.time + 10);
		economyFloatData.Add(completeEventTimer - Time.time + 10);
		economyFloatData.Add(upgradeTimer - Time.time);
		economyFloatData.Add(paroleRequestTimer - Time.time);
		economyFloatData.Add(activeEvent.numValue1);
		economyFloatData.Add(superMaxPercent);
		economyFloatData.Add(money);
		// Read straight from the UI slider, so musicVolumeSlider has to be assigned whenever a
		// save runs; this is float index 10.
		economyFloatData.Add(musicVolumeSlider.sliderValue);
		// Seconds remaining with no added 10, like the prisoner, guard, upgrade and parole timers.
		economyFloatData.Add(leaderTimer - Time.time);
		economyFloatData.Add(chatBubbleTimer - Time.time + 10);
		economyFloatData.Add(licensePlateIncomeThisMilestone);
		// Last float, index 14, so the float list always holds 15 entries.
		economyFloatData.Add(bestMilestoneRevenue);

		// Bool Data

		economyBoolData.Add(metalDetectorUnlocked);
		economyBoolData.Add(superExecutionEventUnlocked);
		economyBoolData.Add(hiredCousin);
		economyBoolData.Add(governatorUnlocked);
		economyBoolData.Add(executionEventSuccessful);
		economyBoolData.Add(activeEventInProgress);
		economyBoolData.Add(floorLevelingUnlocked);
		economyBoolData.Add(wrongfulParoleDenial);
		economyBoolData.Add(usedMedics);
		economyBoolData.Add(purchasedWardensQuarters);
		economyBoolData.Add(tutorialDisabled);
		economyBoolData.Add(custodyTutorialComplete);
		economyBoolData.Add(starsTutorialComplete);
		// Index 13. It is always true here, because the method returns at the top when the intro
		// tutorial is incomplete.
		economyBoolData.Add(introTutorialComplete);
		economyBoolData.Add(moveFloorTutorialComplete);
		economyBoolData.Add(electricChairTutorialComplete);
		economyBoolData.Add(searchTutorialComplete);
		economyBoolData.Add(prisonerAffinityTutorialComplete);
		// Index 18, the last of the 19 bools.
		economyBoolData.Add(leaderTutorialComplete);

		// String Data

		economyStringData.Add(lastDeniedExecution);
		// Index 1 of the two strings; lastDeniedExecution is index 0.
		economyStringData.Add(chatBubblePrisonerName);

		// Set Economy Data

		PreviewLabs.PlayerPrefs.SetIntList("EconomyIntData", economyIntData);
		// All four economy lists are written only after every one has been filled. The keys and
		// positions set above together make up the economy save format.
		PreviewLabs.PlayerPrefs.SetFloatList("EconomyFloatData", economyFloatData);
		PreviewLabs.PlayerPrefs.SetBoolList("EconomyBoolData", economyBoolData);
		PreviewLabs.PlayerPrefs.SetStringList("EconomyStringData", economyStringData);

		// Save the last time this data was saved, to calculate income while away.

		saveDateTime = DateTime.Now.ToString(); // Convert date/time into string upon save.
		// DateTime.Now is local time, and ToString() with no arguments uses the current culture's
		// default format, so the stored text depends on the device clock and locale.
		PreviewLabs.PlayerPrefs.SetString("SaveDateTime", saveDateTime);

		// Enable money bags

		canSpawnMoneyBags = true;

		// These two running totals go to Unity's own PlayerPrefs. That store is separate from the
		// PreviewLabs store which the rest of this method writes to and clears.
		UnityEngine.PlayerPrefs.SetInt("LicensePlatesAllSessions", numTotalLicensePlatesMade);
		UnityEngine.PlayerPrefs.SetInt("008IncrementsAllSessions", achievement008increments);

		// Commits Unity's PlayerPrefs, including the two keys above, right away. The PreviewLabs
		// store is written out by its own Flush at the end.
		UnityEngine.PlayerPrefs.Save();

		// FLOOR DATA
		Debug.Log("Saving floors...");

		// Clear Data

		saveDataFloors.Clear();
		// The first two names are fixed instead of read from floor[]. This keeps the name list in
		// step with floor indices: entry 0 is the basement, entry 1 the lobby, and entry i for i
		// of 2 or more is floor[i].floorType.
		saveDataFloors.Add("Basement");
		saveDataFloors.Add("Lobby");
		saveDataFloorLevels.Clear();
		// Placeholder for floor 0 in the level, prisoner time and last-searched lists; the loop
		// below adds floors 1 to numFloors. Each floor list therefore has numFloors + 1 entries:
		// numFloors 4 gives five, with floor[3] at index 3.
		saveDataFloorLevels.Add(0);
		saveDataFloorPrisonerTime.Clear();
		saveDataFloorPrisonerTime.Add(0);
		saveDataFloorLastSearched.Clear();
		saveDataFloorLastSearched.Add(0f);

		// Add Data

		for (var i = 2; i < numFloors + 1; i++) saveDataFloors.Add(floor[i].floorType);

		// Starts at 1 rather than 2 like the name loop, because the lobby's level and timers come
		// from floor[1] even though its name is fixed.
		for (var i = 1; i < numFloors + 1; i++)
		{
			saveDataFloorLevels.Add(floor[i].floorLevel);
			saveDataFloorPrisonerTime.Add(floor[i].prisonerTime);
			// Stored relative to now, like the economy timers: a floor searched at Time.time 50
			// and saved at 80 stores -30.
			saveDataFloorLastSearched.Add(floor[i].lastSearched - Time.time);
		}

		// Set Data

		PreviewLabs.PlayerPrefs.SetStringList("Floors", saveDataFloors);
		PreviewLabs.PlayerPrefs.SetIntList("FloorLevels", saveDataFloorLevels);
		PreviewLabs.PlayerPrefs.SetIntList("FloorPrisonerTime", saveDataFloorPrisonerTime);
		PreviewLabs.PlayerPrefs.SetFloatList("FloorLastSearched", saveDataFloorLastSearched);

		// Save Rare Contraband Data

		if (rareContrabandData.Count > 0)
			PreviewLabs.PlayerPrefs.SetBoolList("RareContrabandFound", rareContrabandData);

		// UPGRADE DATA

		Debug.Log("Saving upgrades...");

		// Clear Data

		upgradeData_onSale.Clear();
		upgradeData_numUpgrades.Clear();
		upgradeData_numUpgradesApplied.Clear();
		// These cell, bench and bed lists are cleared before the cells', benches' and beds' own
		// Save calls below, and they are written out right after those calls.
		cellData_isIsolation.Clear();
		cellData_hasPillows.Clear();
		cellData_hasRadio.Clear();
		cellData_hasWindow.Clear();
		cellData_hasSecurityCamera.Clear();
		workBenchData_hasPowerTools.Clear();
		workBenchData_hasIndPowerTools.Clear();
		workBenchData_hasSecurityCamera.Clear();
		weightBenchData_hasBroFlex1.Clear();
		weightBenchData_hasBroFlex2.Clear();
		weightBenchData_hasSecurityCamera.Clear();
		infirmaryBedData_hasMedTech1.Clear();
		infirmaryBedData_hasMedTech2.Clear();
		infirmaryBedData_hasMedTech3.Clear();
		infirmaryBedData_hasSecurityCamera.Clear();

		// Add Data

		for (var i = 0; i < data.upgrades.Length; i++)
		{
			// One entry per upgrade, in data.upgrades order, so index i in all three upgrade lists
			// describes data.upgrades[i].
			upgradeData_onSale.Add(data.upgrades[i].onSale);
			upgradeData_numUpgrades.Add(data.upgrades[i].numUpgrades);
			upgradeData_numUpgradesApplied.Add(data.upgrades[i].numUpgradesApplied);
		}

		// SAVE PRISONER CELL UPGRADES
		Debug.Log("Saving cell upgrades...");

		// Cells are handled in cells order, one at a time.
		for (var i = 0; i < cells.Count; i++)
		{
			Debug.Log("Saving cell " + i);

			// A cell with no gameManager reference is not asked to save itself. Instead, one false
			// is added to each of the five cell lists so that the cell still fills a position in
			// them.
			if (!cells[i].gameManager)
			{
				Debug.Log("Warning: null cell reference.  Using default data for cell.");
				cellData_isIsolation.Add(false);
				cellData_hasPillows.Add(false);
				cellData_hasRadio.Add(false);
				cellData_hasWindow.Add(false);
				cellData_hasSecurityCamera.Add(false);
			}
			else
			{
				cells[i].Save();
			}
		}

		// WORK BENCHES
		Debug.Log("Saving workbench upgrades...");

		// Work benches, weight benches and infirmary beds each save themselves in list order.
		// Their GameManager lists are written below only when the matching collection is
		// non-empty.
		for (var i = 0; i < workBenches.Count; i++) workBenches[i].Save();

		for (var i = 0; i < weightBenches.Count; i++) weightBenches[i].Save();

		for (var i = 0; i < infirmaryBeds.Count; i++) infirmaryBeds[i].Save();

		// SET UPGRADE DATA

		PreviewLabs.PlayerPrefs.SetBoolList("Upgrades_onSale", upgradeData_onSale);
		// The upgrade and cell lists are written on every save, even when empty, unlike the bench
		// and bed lists that follow.
		PreviewLabs.PlayerPrefs.SetIntList("Upgrades_numUpgrades", upgradeData_numUpgrades);
		PreviewLabs.PlayerPrefs.SetIntList("Upgrades_numUpgradesApplied", upgradeData_numUpgradesApplied);
		PreviewLabs.PlayerPrefs.SetBoolList("Cell_isIsolation", cellData_isIsolation);
		PreviewLabs.PlayerPrefs.SetBoolList("Cell_hasPillows", cellData_hasPillows);
		PreviewLabs.PlayerPrefs.SetBoolList("Cell_hasRadio", cellData_hasRadio);
		PreviewLabs.PlayerPrefs.SetBoolList("Cell_hasWindow", cellData_hasWindow);
		PreviewLabs.PlayerPrefs.SetBoolList("Cell_hasSecurityCamera", cellData_hasSecurityCamera);

		// Workbench

		if (workBenches.Count > 0)
		{
			// Written only when at least one work bench exists; weight benches and infirmary beds
			// follow the same rule.
			PreviewLabs.PlayerPrefs.SetBoolList("WorkBench_hasPowerTools", workBenchData_hasPowerTools);
			PreviewLabs.PlayerPrefs.SetBoolList("WorkBench_hasIndPowerTools", workBenchData_hasIndPowerTools);
			PreviewLabs.PlayerPrefs.SetBoolList("WorkBench_hasSecurityCamera", workBenchData_hasSecurityCamera);
		}

		if (weightBenches.Count > 0)
		{
			PreviewLabs.PlayerPrefs.SetBoolList("WeightBench_hasBroFlex1", weightBenchData_hasBroFlex1);
			PreviewLabs.PlayerPrefs.SetBoolList("WeightBench_hasBroFlex2", weightBenchData_hasBroFlex2);
			PreviewLabs.PlayerPrefs.SetBoolList("WeightBench_hasSecurityCamera", weightBenchData_hasSecurityCamera);
		}

		if (infirmaryBeds.Count > 0)
		{
			PreviewLabs.PlayerPrefs.SetBoolList("InfirmaryBed_hasMedTech1", infirmaryBedData_hasMedTech1);
			PreviewLabs.PlayerPrefs.SetBoolList("InfirmaryBed_hasMedTech2", infirmaryBedData_hasMedTech2);
			PreviewLabs.PlayerPrefs.SetBoolList("InfirmaryBed_hasMedTech3", infirmaryBedData_hasMedTech3);
			PreviewLabs.PlayerPrefs.SetBoolList("InfirmaryBed_hasSecurityCamera", infirmaryBedData_hasSecurityCamera);
		}

		// PRISONERS

		Debug.Log("Saving prisoners...");
		// Clear Data

		prisonerData_moveSpeed.Clear();
		prisonerData_maxMoveSpeed.Clear();
		prisonerData_health.Clear();
		prisonerData_maxHealth.Clear();
		prisonerData_energy.Clear();
		prisonerData_maxEnergy.Clear();
		prisonerData_strength.Clear();
		prisonerData_maxStrength.Clear();
		prisonerData_conduct.Clear();
		prisonerData_maxConduct.Clear();
		prisonerData_extraWeapon.Clear();
		prisonerData_isCelebrity.Clear();
		prisonerData_positionX.Clear();
		prisonerData_positionY.Clear();
		prisonerData_positionZ.Clear();
		prisonerData_waypointX.Clear();
		prisonerData_waypointY.Clear();
		prisonerData_waypointZ.Clear();
		prisonerData_locationFloor.Clear();
		prisonerData_locationStairs.Clear();
		prisonerData_inCustody.Clear();
		prisonerData_atStation.Clear();
		prisonerData_inCell.Clear();
		prisonerData_atWorkBench.Clear();
		prisonerData_atWeightBench.Clear();
		prisonerData_atInfirmaryBed.Clear();
		prisonerData_atElectricChair.Clear();
		prisonerData_haveRoutine.Clear();
		prisonerData_usingRoutine.Clear();
		prisonerData_usedGymThisMilestone.Clear();
		prisonerData_usedShopThisMilestone.Clear();
		prisonerData_station.Clear();
		prisonerData_cell.Clear();
		prisonerData_workBench.Clear();
		prisonerData_prisonTime.Clear();
		prisonerData_numInstigations.Clear();
		prisonerData_numMurders.Clear();
		prisonerData_paroled.Clear();
		prisonerData_onParoleRequestList.Clear();
		prisonerData_onParoleRequestHistoryList.Clear();
		prisonerData_minStrengthPercent.Clear();
		prisonerData_ID.Clear();
		prisonerData_type.Clear();
		prisonerData_color.Clear();
		prisonerData_chatBubbleMessageIndex.Clear();
		prisonerData_leadership.Clear();
		prisonerData_isLeader.Clear();
		prisonerData_number.Clear();
		prisonerData_isHostile.Clear();

		// The prisoner lists above are cleared on every save, but the Save calls and the writes
		// happen only when prisoners exist. With zero prisoners, none of the prisoner keys are
		// written in this save.
		if (prisonerList.Count > 0)
		{
			// SAVE PRISONERS

			for (var i = 0; i < prisonerList.Count; i++) prisonerList[i].Save();

			// SET PRISONER DATA

			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerSpeed", prisonerData_moveSpeed);
			// Each of these keys takes one of the prisoner lists cleared above, so adding a list
			// means adding both its Clear and its write.
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMaxSpeed", prisonerData_maxMoveSpeed);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHealth", prisonerData_health);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMaxHealth", prisonerData_maxHealth);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerEnergy", prisonerData_energy);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMaxEnergy", prisonerData_maxEnergy);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerStrength", prisonerData_strength);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMaxStrength", prisonerData_maxStrength);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerConduct", prisonerData_conduct);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMaxConduct", prisonerData_maxConduct);
			PreviewLabs.PlayerPrefs.SetStringList("PrisonerWeapon", prisonerData_extraWeapon);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_isCeleb", prisonerData_isCelebrity);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerPositionX", prisonerData_positionX);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerPositionY", prisonerData_positionY);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerPositionZ", prisonerData_positionZ);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerWaypointX", prisonerData_waypointX);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerWaypointY", prisonerData_waypointY);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerWaypointZ", prisonerData_waypointZ);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerLocationFloor", prisonerData_locationFloor);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerLocationStairs", prisonerData_locationStairs);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_inCustody", prisonerData_inCustody);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_atStation", prisonerData_atStation);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_inCell", prisonerData_inCell);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_atWorkBench", prisonerData_atWorkBench);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_atWeightBench", prisonerData_atWeightBench);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_atInfirmaryBed", prisonerData_atInfirmaryBed);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_atElectricChair", prisonerData_atElectricChair);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_haveRoutine", prisonerData_haveRoutine);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_usingRoutine", prisonerData_usingRoutine);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_usedGymThisMilestone", prisonerData_usedGymThisMilestone);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_usedShopThisMilestone", prisonerData_usedShopThisMilestone);
			PreviewLabs.PlayerPrefs.SetIntList("Prisoner_station", prisonerData_station);
			PreviewLabs.PlayerPrefs.SetIntList("Prisoner_cell", prisonerData_cell);
			PreviewLabs.PlayerPrefs.SetIntList("Prisoner_workBench", prisonerData_workBench);
			PreviewLabs.PlayerPrefs.SetFloatList("Prisoner_prisonTime", prisonerData_prisonTime);
			PreviewLabs.PlayerPrefs.SetIntList("Prisoner_numInstigations", prisonerData_numInstigations);
			PreviewLabs.PlayerPrefs.SetIntList("Prisoner_numMurders", prisonerData_numMurders);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_paroled", prisonerData_paroled);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_onParoleRequestList", prisonerData_onParoleRequestList);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_onParoleRequestHistoryList", prisonerData_onParoleRequestHistoryList);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerMinStrengthPercent", prisonerData_minStrengthPercent);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerID", prisonerData_ID);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerType", prisonerData_type);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerColor", prisonerData_color);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerMessageIndex", prisonerData_chatBubbleMessageIndex);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerLeadership", prisonerData_leadership);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_isLeader", prisonerData_isLeader);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerNumber", prisonerData_number);
			PreviewLabs.PlayerPrefs.SetBoolList("Prisoner_isHostile", prisonerData_isHostile);
		}

		// Logged even when the count is zero and nothing was written.
		Debug.Log("Saved " + prisonerList.Count + " prisoners.");

		// PRISONERS FOR HIRE

		prisonerHireData_moveSpeedBase.Clear();
		prisonerHireData_moveSpeedModifier.Clear();
		prisonerHireData_healthBase.Clear();
		prisonerHireData_healthModifier.Clear();
		prisonerHireData_energyBase.Clear();
		prisonerHireData_energyModifier.Clear();
		prisonerHireData_strengthBase.Clear();
		prisonerHireData_strengthModifier.Clear();
		prisonerHireData_conductBase.Clear();
		prisonerHireData_conductModifier.Clear();
		prisonerHireData_extraWeapon.Clear();
		prisonerHireData_isCelebrity.Clear();
		prisonerHireData_ID.Clear();
		prisonerHireData_type.Clear();
		// Hire candidates are read straight from their fields here rather than through a Save
		// method. As with prisoners, the lists are cleared every time but the keys are written
		// only when there is at least one candidate.
		if (prisonersForHire.Count > 0)
		{
			// SAVE PRISONERS FOR HIRE

			Debug.Log("Saving prisoners for hire...");

			for (var i = 0; i < prisonersForHire.Count; i++)
			{
				prisonerHireData_moveSpeedBase.Add(prisonersForHire[i].moveSpeedBase);
				prisonerHireData_moveSpeedModifier.Add(prisonersForHire[i].moveSpeedModifier);
				prisonerHireData_healthBase.Add(prisonersForHire[i].healthBase);
				prisonerHireData_healthModifier.Add(prisonersForHire[i].healthModifier);
				prisonerHireData_energyBase.Add(prisonersForHire[i].energyBase);
				prisonerHireData_energyModifier.Add(prisonersForHire[i].energyModifier);
				prisonerHireData_strengthBase.Add(prisonersForHire[i].strengthBase);
				prisonerHireData_strengthModifier.Add(prisonersForHire[i].strengthModifier);
				prisonerHireData_conductBase.Add(prisonersForHire[i].conductBase);
				prisonerHireData_conductModifier.Add(prisonersForHire[i].conductModifier);
				// The weapon is turned into text with ToString, while prisonerType on the next
				// line is stored as its int value.
				prisonerHireData_extraWeapon.Add(prisonersForHire[i].extraWeapon.ToString());
				prisonerHireData_isCelebrity.Add(prisonersForHire[i].isCelebrity);
				prisonerHireData_ID.Add(prisonersForHire[i].ID);
				prisonerHireData_type.Add((int) prisonersForHire[i].prisonerType);
			}

			// Speed, health, energy, strength and conduct each get a base key and a Mod key, with
			// candidate i's base and modifier at the same index in both.
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireSpeed", prisonerHireData_moveSpeedBase);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireSpeedMod", prisonerHireData_moveSpeedModifier);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireHealth", prisonerHireData_healthBase);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireHealthMod", prisonerHireData_healthModifier);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireEnergy", prisonerHireData_energyBase);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireEnergyMod", prisonerHireData_energyModifier);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireStrength", prisonerHireData_strengthBase);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireStrengthMod", prisonerHireData_strengthModifier);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireConduct", prisonerHireData_conductBase);
			PreviewLabs.PlayerPrefs.SetFloatList("PrisonerHireConductMod", prisonerHireData_conductModifier);
			PreviewLabs.PlayerPrefs.SetStringList("PrisonerHireWeapon", prisonerHireData_extraWeapon);
			PreviewLabs.PlayerPrefs.SetBoolList("PrisonerHire_isCeleb", prisonerHireData_isCelebrity);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerHireID", prisonerHireData_ID);
			PreviewLabs.PlayerPrefs.SetIntList("PrisonerHireType", prisonerHireData_type);
		}

		// These three counters are written on every save, even when there are no prisoners or
		// candidates.
		PreviewLabs.PlayerPrefs.SetInt("PrisonerCommonIndex", prisonerCommonIndex);
		PreviewLabs.PlayerPrefs.SetInt("PrisonerIndex", prisonerIndex);
		PreviewLabs.PlayerPrefs.SetInt("PrisonerBadassIndex", prisonerBadassIndex);

		// PRISONER DATABASES

		commonPrisonerDatabase.Clear();
		prisonerDatabase.Clear();
		badassPrisonerDatabase.Clear();
		// chatBubbleData is one list covering all three databases in the order common, regular,
		// badass, while each ID list covers only its own array.
		chatBubbleData.Clear();

		for (var i = 0; i < data.commonPrisoners.Length; i++)
		{
			commonPrisonerDatabase.Add(data.commonPrisoners[i].ID);
			// Example: with 3 common, 5 regular and 2 badass prisoners, chatBubbleData ends with
			// 10 entries. data.prisoners[0] lands at index 3 and data.badassPrisoners[0] at index
			// 8, so finding an entry takes the lengths of the arrays before it.
			chatBubbleData.Add(data.commonPrisoners[i].chatBubbleIndex);
		}

		for (var i = 0; i < data.prisoners.Length; i++)
		{
			prisonerDatabase.Add(data.prisoners[i].ID);
			chatBubbleData.Add(data.prisoners[i].chatBubbleIndex);
		}

		for (var i = 0; i < data.badassPrisoners.Length; i++)
		{
			badassPrisonerDatabase.Add(data.badassPrisoners[i].ID);
			chatBubbleData.Add(data.badassPrisoners[i].chatBubbleIndex);
		}

		PreviewLabs.PlayerPrefs.SetIntList("CommonPrisonerDatabase", commonPrisonerDatabase);
		PreviewLabs.PlayerPrefs.SetIntList("PrisonerDatabase", prisonerDatabase);
		PreviewLabs.PlayerPrefs.SetIntList("BadassPrisonerDatabase", badassPrisonerDatabase);
		PreviewLabs.PlayerPrefs.SetIntList("ChatBubbleData", chatBubbleData);

		// GUARDS

		guardData_moveSpeed.Clear();
		guardData_maxMoveSpeed.Clear();
		guardData_health.Clear();
		guardData_maxHealth.Clear();
		guardData_maxStrength.Clear();
		guardData_salary.Clear();
		guardData_extraWeapon.Clear();
		guardData_positionX.Clear();
		guardData_positionY.Clear();
		guardData_positionZ.Clear();
		guardData_locationFloor.Clear();
		guardData_locationStairs.Clear();
		guardData_atInfirmaryBed.Clear();
		guardData_station.Clear();
		guardData_hasKevlar.Clear();
		guardData_governorState.Clear();
		guardData_ID.Clear();
		guardData_prisonTime.Clear();

		// Same pattern as prisoners: the guard lists are always cleared, each guard saves itself,
		// and the keys are written only when guardList has entries.
		if (guardList.Count > 0)
		{
			Debug.Log("Saving guards...");

			// SAVE GUARDS

			for (var i = 0; i < guardList.Count; i++) guardList[i].Save();

			// SET GUARD DATA

			PreviewLabs.PlayerPrefs.SetFloatList("GuardSpeed", guardData_moveSpeed);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardMaxSpeed", guardData_maxMoveSpeed);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardHealth", guardData_health);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardMaxHealth", guardData_maxHealth);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardMaxStrength", guardData_maxStrength);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardSalary", guardData_salary);
			PreviewLabs.PlayerPrefs.SetStringList("GuardWeapon", guardData_extraWeapon);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardPositionX", guardData_positionX);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardPositionY", guardData_positionY);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardPositionZ", guardData_positionZ);
			PreviewLabs.PlayerPrefs.SetIntList("GuardLocationFloor", guardData_locationFloor);
			PreviewLabs.PlayerPrefs.SetIntList("GuardLocationStairs", guardData_locationStairs);
			PreviewLabs.PlayerPrefs.SetBoolList("Guard_atInfirmaryBed", guardData_atInfirmaryBed);
			PreviewLabs.PlayerPrefs.SetIntList("Guard_station", guardData_station);
			PreviewLabs.PlayerPrefs.SetBoolList("Guard_hasKevlar", guardData_hasKevlar);
			PreviewLabs.PlayerPrefs.SetIntList("Guard_governorState", guardData_governorState);
			PreviewLabs.PlayerPrefs.SetIntList("GuardID", guardData_ID);
			PreviewLabs.PlayerPrefs.SetFloatList("Guard_prisonTime", guardData_prisonTime);
		}

		guardHireData_salary.Clear();
		guardHireData_moveSpeed.Clear();
		guardHireData_health.Clear();
		guardHireData_strength.Clear();
		guardHireData_extraWeapon.Clear();
		guardHireData_ID.Clear();
		if (guardsForHire.Count > 0)
		{
			Debug.Log("Saving guards for hire...");

			// SAVE GUARDS FOR HIRE

			for (var i = 0; i < guardsForHire.Count; i++)
			{
				guardHireData_salary.Add(guardsForHire[i].salary);
				// The hire speed, health and strength keys hold the candidates' base values, not
				// modified ones.
				guardHireData_moveSpeed.Add(guardsForHire[i].moveSpeedBase);
				guardHireData_health.Add(guardsForHire[i].healthBase);
				guardHireData_strength.Add(guardsForHire[i].strengthBase);
				guardHireData_extraWeapon.Add(guardsForHire[i].extraWeapon.ToString());
				guardHireData_ID.Add(guardsForHire[i].ID);
			}

			PreviewLabs.PlayerPrefs.SetFloatList("GuardHireSalary", guardHireData_salary);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardHireSpeed", guardHireData_moveSpeed);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardHireHealth", guardHireData_health);
			PreviewLabs.PlayerPrefs.SetFloatList("GuardHireStrength", guardHireData_strength);
			PreviewLabs.PlayerPrefs.SetStringList("GuardHireWeapon", guardHireData_extraWeapon);
			PreviewLabs.PlayerPrefs.SetIntList("GuardHireID", guardHireData_ID);
		}

		// Written on every save, like the prisoner indices.
		PreviewLabs.PlayerPrefs.SetInt("GuardCommonIndex", guardCommonIndex);
		PreviewLabs.PlayerPrefs.SetInt("GuardIndex", guardIndex);

		// GUARD DATABASES

		commonGuardDatabase.Clear();
		guardDatabase.Clear();
		// Unlike the prisoner databases, only IDs are gathered for guards; no chat bubble data is
		// added to chatBubbleData here.
		for (var i = 0; i < data.commonGuards.Length; i++) commonGuardDatabase.Add(data.commonGuards[i].ID);

		for (var i = 0; i < data.guards.Length; i++) guardDatabase.Add(data.guards[i].ID);

		// SAVE GUARD DATABASES

		PreviewLabs.PlayerPrefs.SetIntList("CommonGuardDatabase", commonGuardDatabase);
		PreviewLabs.PlayerPrefs.SetIntList("GuardDatabase", guardDatabase);

		// BLOOD PUDDLES
		Debug.Log("Saving blood pools...");

		bloodData_positionX.Clear();
		bloodData_positionY.Clear();
		bloodData_scaleX.Clear();
		bloodData_flipped.Clear();

		// SAVE BLOOD PUDDLES

		for (var i = 0; i < bloodPuddlePool.Length; i++)
		{
			// bloodPuddlePool and bloodPuddleSprite are read with the same index, so the sprite
			// array has to be at least as long as the pool. Only x and y of the position and x of
			// the scale are kept.
			bloodData_positionX.Add(bloodPuddlePool[i].position.x);
			bloodData_positionY.Add(bloodPuddlePool[i].position.y);
			bloodData_scaleX.Add(bloodPuddleSprite[i].scale.x);
			bloodData_flipped.Add(bloodPuddleSprite[i].FlipX);
		}

		// The current pool index is saved along with the puddles, and every slot in the pool is
		// written.
		PreviewLabs.PlayerPrefs.SetInt("BloodPuddle_index", bloodPuddleIndex);
		PreviewLabs.PlayerPrefs.SetFloatList("BloodPuddle_positionX", bloodData_positionX);
		PreviewLabs.PlayerPrefs.SetFloatList("BloodPuddle_positionY", bloodData_positionY);
		PreviewLabs.PlayerPrefs.SetFloatList("BloodPuddle_scaleX", bloodData_scaleX);
		PreviewLabs.PlayerPrefs.SetBoolList("BloodPuddle_flipped", bloodData_flipped);

		// INSPECTOR

		inspectorIntData.Clear();
		inspectorFloatData.Clear();
		// The inspector lists are cleared on every save, but the inspector saves itself and its
		// keys are written only when its state is something other than Inactive.
		if (inspector.state != State.Inactive)
		{
			inspector.Save();

			PreviewLabs.PlayerPrefs.SetIntList("InspectorIntData", inspectorIntData);
			PreviewLabs.PlayerPrefs.SetFloatList("InspectorFloatData", inspectorFloatData);
		}

		// Flush to permanent player prefs (not necessary, but used to fix a bug with slice player prefs).

		PreviewLabs.PlayerPrefs.Flush();

		// Turned back on only here, after everything above has run and the PreviewLabs store has
		// been flushed.
		saveOnQuit = true;

		Debug.Log("GAME SAVED");
	}
}
