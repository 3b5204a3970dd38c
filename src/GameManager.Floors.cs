/*
 * Builds, upgrades and reorders the stack of prison floors, each 375 world units tall, held in the
 * 1-based floor array. AddFloor spawns a prefab one slot above the current top and appends its
 * cells, work benches, weight benches and infirmary beds to shared lists, tagged with their floor
 * index. It also raises the stairs nub, roof and sign. UpgradeFloorMenu or ModifyFloorMenu turn a
 * clicked world height into modFloor, which the upgrade and move handlers then act on, so one of
 * them must run first. UpgradeFloor rescales the economy from the running upgrade total, and
 * MoveFloor swaps two neighbouring floors' objects, data and list entries.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Bumps the per-type counter and price for floorType, fills slot numFloors + 1, registers that
	/// floor's furniture, then increments numFloors. Later steps such as costs, waypoints, the
	/// camera, achievements and the stairs clearance use the new count.
	/// </summary>
	public virtual void AddFloor(string floorType) {
		Transform prefab = null;
		
		switch (floorType) {
		case "Floor Cells":
			prefab = floorCellsPrefab;
			numCellFloors++;
			// The price grows with the count of that type and is rounded to the nearest hundred:
			// after the first cell floor, 7500 * 1.75 = 13125, /100 = 131.25, rounds to 131, so
			// the next costs 13100.
			cellFloorCost = (int)(Mathf.Round(7500*Mathf.Pow(1.75f,numCellFloors)/100)*100);
			break;
		case "Floor Shop":
			prefab = floorShopPrefab;
			numShopFloors++;
			shopFloorCost = (int)(Mathf.Round(15000*Mathf.Pow(1.5f,numShopFloors)/100)*100);
			break;
		case "Floor Gym":
			prefab = floorGymPrefab;
			numGymFloors++;
			gymFloorCost = (int)(Mathf.Round(25000*Mathf.Pow(2,numGymFloors)/100)*100);
			break;
		case "Floor Infirmary":
			prefab = floorInfirmaryPrefab;
			numInfirmaryFloors++;
			infirmaryFloorCost = (int)(Mathf.Round(15000*Mathf.Pow(3,numInfirmaryFloors)/100)*100);
			break;
		case "Floor Wardens Quarters":
			prefab = floorWardensQuartersPrefab;
			// The warden's quarters has no counter or price; it only sets the flag that stops the
			// offer below.
			haveWardensQuarters = true;
			break;
		}
		
		// The new floor goes at y = numFloors * 375 + 75, so with 3 floors floor 4 lands at 1200.
		// The stairs are added to the old top floor at (numFloors - 1) * 375, here 750.
		floor[numFloors + 1].floor = Instantiate(prefab, new Vector3(-1712.5f,numFloors*375+75,0), transform.rotation) as Transform;
		floor[numFloors].stairs = Instantiate(stairsPrefab, new Vector3(0,(numFloors-1)*375, 0), transform.rotation) as Transform;
		
		//raise the stairs nub. Note that this can always happen, even if below floor level
		float tempYPosStairs = stairsNub.position.y + 375;
		Vector3 tempPosNubStairs = stairsNub.position;
		tempPosNubStairs.y = tempYPosStairs;
		stairsNub.position = tempPosNubStairs;

		// floorType comes from the prefab's name, so the branches below match only when prefab
		// names equal the case labels above.
		floor[numFloors + 1].floorType = prefab.name;
		floor[numFloors + 1].floorLevel = 1;
		floor[numFloors + 1].lastSearched = -1;
		NGUITools.SetActive(floor[numFloors + 1].floorNumber, true);
		
		if (floor[numFloors + 1].floorType == "Floor Cells") {
			
			// Iterating a Transform visits only its direct children, in hierarchy order. Each
			// floor's items are appended as a block after all lower floors' items. MoveFloor's
			// index arithmetic relies on that bottom-to-top grouping.
			foreach (Transform child in floor[numFloors + 1].floor) {
				if (child.tag == "Cell") {
					cells.Add(child.gameObject.GetComponent(typeof(Cell)) as Cell);
					cells[cells.Count -1].floor = numFloors + 1;
				}
			}
		}
		
		else if (floor[numFloors + 1].floorType == "Floor Shop") {
			
			foreach (Transform child in floor[numFloors + 1].floor) {
				if (child.tag == "WorkBench") {
					workBenches.Add(child.gameObject.GetComponent(typeof(WorkBench)) as WorkBench);
					workBenches[workBenches.Count - 1].floor = numFloors + 1;
				}
			}
		}
		else if (floor[numFloors + 1].floorType == "Floor Gym") {
			
			foreach (Transform child in floor[numFloors + 1].floor) {
				if (child.tag == "WeightBench") {
					weightBenches.Add(child.gameObject.GetComponent(typeof(WeightBench)) as WeightBench);
					weightBenches[weightBenches.Count -1].floor = numFloors + 1;
				}
			}
		}
		else if (floor[numFloors + 1].floorType == "Floor Infirmary") {
			
			foreach (Transform child in floor[numFloors + 1].floor) {
				if (child.tag == "InfirmaryBed") {
					infirmaryBeds.Add(child.gameObject.GetComponent(typeof(InfirmaryBed)) as InfirmaryBed);
					infirmaryBeds[infirmaryBeds.Count -1].floor = numFloors + 1;
				}
			}
		}
		else if (floor[numFloors + 1].floorType == "Floor Wardens Quarters") {
			// This floor contributes one cell to the shared cells list, unlike a cells floor;
			// MoveFloor's mixed cells/quarters branches depend on that single entry.
			foreach (Transform child in floor[numFloors + 1].floor) {
				if (child.tag == "ElectricChair") {
					electricChair = child;
				}
				else if (child.tag == "Cell") {
					cells.Add(child.gameObject.GetComponent(typeof(Cell)) as Cell);
					cells[cells.Count -1].floor = numFloors + 1;
					Debug.Log ("Successfully added WQ cell to list.");
				}
			}
		}
		
		// Static NGUI widgets are not rechecked for movement, so the panel is made dynamic while
		// the roof and sign move, refreshed, then made static again.
		panelWorld.widgetsAreStatic = false;

		float tempYPosRoofAndSky = roofAndSky.position.y + 375;
		Vector3 tempPosRoofAndSky = roofAndSky.position;
		tempPosRoofAndSky.y = tempYPosRoofAndSky;
		roofAndSky.position = tempPosRoofAndSky;

		float tempYPosSign = floorSign.localPosition.y + 375;
		Vector3 tempPosSign = floorSign.localPosition;
		tempPosSign.y = tempYPosSign;
		floorSign.localPosition = tempPosSign;
		
		panelWorld.Refresh();
		panelWorld.widgetsAreStatic = true;
		
		// Incremented only after everything above has used numFloors + 1 as the new floor's index.
		numFloors++;
		
		//update floor cost plus all shop floor multipliers
		baseFloorCost = Mathf.Round(5000*Mathf.Pow(1.5f,numFloors)/100)*100;

		
		waypoints.UpdateWaypoints(numFloors);
		inputManager.UpdateTopCameraExtent(numFloors);

		GetComponent<AudioSource>().PlayOneShot(cashSound);
		GetComponent<AudioSource>().PlayOneShot(constructionSound);
		
		// The offer is shown only once there are more than six floors and no quarters; every other
		// case clears it.
		if (!haveWardensQuarters && numFloors > 6) {
			showWardensQuartersOffer = true;
		}
		else {
			showWardensQuartersOffer = false;
		}

		// While doneLoading is false the quarters are built without the mission message.
		if (doneLoading && floorType == "Floor Wardens Quarters") {
			messageMenuMessageBody.text = data.missionText[7];
			paperOffset = 2.5f;
			EnableMenu("menuMessage");
		}
		else if (numFloors == 20) {
			NGUITools.SetActive(floorSign.gameObject, false);

			for (int i = 1; i < floor.Length; i++) {
				foreach (Transform child in floor[i].floor) {
					if (child.gameObject.name == "FloorButton") {
						NGUITools.SetActive(child.gameObject, false);
					}
					else if (child.gameObject.name == "FloorLevelButton") {
						NGUITools.SetActive(child.gameObject, true);
					}
				}

				NGUITools.SetActive(floor[i].floorLevelLabel, true);
			}

			// The unlock, plaques, bonus upgrades and message run only the first time;
			// floorLevelingUnlocked blocks repeats.
			if (!floorLevelingUnlocked) {
				floorLevelingUnlocked = true;

				NGUITools.SetActive(inspectorPrisonerStrengthBarMin.gameObject, true);

				upgradeTimer = Time.time + 1;

				data.upgrades[13].numUpgrades += 3;
				
				if (!wrongfulParoleDenial) 
					UnlockPlaque(0);
				if (numDeaths == 0)
					UnlockPlaque(1);
				if (!usedMedics)
					UnlockPlaque(2);
				if (totalGameTime < 10800)
					UnlockPlaque(3);
				messageMenuMessageBody.text = data.lastFloorMessage + data.eventWardenName + data.lastFloorMessage2;
				paperOffset = 4.5f;

				EnableMenu("menuMessage");

				// This just sends a message back to Flurry
				LogFlurryEvent("Built 20 Floors", false);
				GetComponent<AudioSource>().PlayOneShot(cashSound, 1);
			}
		}
		

		// Each work bench recalculates its multiplier because the floor count has changed.
		for (int i = 0; i < workBenches.Count; i++) {
			workBenches[i].UpdateShopLevelMultiplier();
		}


		//--------Update cost to bribe warden to not destroy the prison
		deathCost = 1000 * numFloors;

		//--------Check for achievements
		if (numFloors == 5) {
			ReportAchievement ("001", 100);
		}
		else if (numFloors == 10) {
			ReportAchievement ("002", 100);

		} 
		else if (numFloors == 15) {
			ReportAchievement ("003", 100);

		} 
		else if (numFloors == 20) {
			ReportAchievement ("004", 100);

			Debug.Log ("Attempting to report leaderboard score...");
			ReportLeaderBoardScore ("Leaderboard002", totalGameTime);
		}

		//---------Move prisoners and guards out from under the stairs
		for (int i = 0; i < prisonerList.Count; i++) {
			if (prisonerList[i].currentLocation.floor == numFloors -1 || prisonerList[i].targetLocation.floor == numFloors - 1)
				prisonerList[i].MoveOutFromUnderStairs(numFloors - 1);
		}
		
		for (int i = 0; i < guardList.Count; i++) {
			if (guardList[i].currentLocation.floor == numFloors -1 || guardList[i].targetLocation.floor == numFloors - 1)
				guardList[i].MoveOutFromUnderStairs(numFloors - 1);
		}
	}

	
	/// <summary>
	/// Converts a click height to a floor: y = 500 gives (500 - 50) / 375 = 1.2, floored to 1, plus
	/// 1, so modFloor is 2. The menu is then anchored at y = 400 + (modFloor - 1) * 375.
	/// </summary>
	public virtual void UpgradeFloorMenu(Vector3 worldPosition) {

		// Resets paidMoveFloorCost for each newly opened menu.
		paidMoveFloorCost = false;

		modFloor = (int)(Mathf.Floor((worldPosition.y - 50)/375) + 1);

		modFloorMenuPos = Camera.main.WorldToScreenPoint (new Vector3(0, 400 + (modFloor - 1) * 375, 0));
		
		EnableMenu ("menuUpgradeFloor");
	}

	/// <summary>
	/// Also computes floorUpgradeCost, which UpgradeFloorButton charges. So this must run for the
	/// current modFloor before the button is used.
	/// </summary>
	public virtual void UpdateUpgradeFloorMenu() {
		//First update name for floors
		switch (floor[modFloor].floorType) {
		case "Floor Cells":
			upgradeFloorMenu_floorLevelLabel.text = menuCellsString;
			upgradeFloorMenu_label_help.text = data.floorUpgradeCellsText;
			break;
		case "Floor Shop":
			upgradeFloorMenu_floorLevelLabel.text = menuShopString;
			upgradeFloorMenu_label_help.text = data.floorUpgradeShopText;
			break;
		case "Floor Gym":
			upgradeFloorMenu_floorLevelLabel.text = menuGymString;
			upgradeFloorMenu_label_help.text = data.floorUpgradeGymText;
			break;
		case "Floor Infirmary":
			upgradeFloorMenu_floorLevelLabel.text = menuInfirmaryString;
			upgradeFloorMenu_label_help.text = data.floorUpgradeInfirmaryText;
			break;
		case "Floor Wardens Quarters":
			// The warden's quarters reuses the cells title and help text.
			upgradeFloorMenu_floorLevelLabel.text = menuCellsString;
			upgradeFloorMenu_label_help.text = data.floorUpgradeCellsText;
			break;
		}

		upgradeFloorMenu_floorLevelLabel.text += " " + upgradeFloorMenu_LevelLabel;

		upgradeFloorMenu_floorLevel.text = floor[modFloor].floorLevel.ToString();
		// Level 9 is the cap; at 9 the button and price are hidden and the max label shown.
		if (floor[modFloor].floorLevel < 9) {
			NGUITools.SetActive(upgradeFloorMenu_buttonUpgrade, true);
			NGUITools.SetActive(upgradeFloorMenu_moneyLabel, true);
			NGUITools.SetActive(upgradeFloorMenu_maxUpgradeLabel, false);

			// Cost is 1,000,000 * 2^level * (1 + (level - 1) * 0.5). Level 1 gives 2,000,000,
			// level 2 gives 6,000,000, and level 3 gives 16,000,000.
			floorUpgradeCost = (int)(1000000 * (Mathf.Pow(2, floor[modFloor].floorLevel) * (1 + (floor[modFloor].floorLevel-1) * 0.5f)));

			// "n0" shows thousands separators and no decimals.
			upgradeFloorMenu_upgradeCost.text = floorUpgradeCost.ToString("n0");
		}
		else {
			NGUITools.SetActive(upgradeFloorMenu_buttonUpgrade, false);
			NGUITools.SetActive(upgradeFloorMenu_moneyLabel, false);
			NGUITools.SetActive(upgradeFloorMenu_maxUpgradeLabel, true);

			upgradeFloorMenu_upgradeCost.text = data.textManager.GetText("UPGRADE_FLOOR_NONE");
		}
	}
	
	public virtual void UpgradeFloorButton() {
		// Both the price and the level cap are rechecked here; failing either only plays the
		// denied sound.
		if (floorUpgradeCost <= money && floor[modFloor].floorLevel < 9) {
			UpdateMoney(-floorUpgradeCost);
			GetComponent<AudioSource>().PlayOneShot(cashSound, 1);
			GetComponent<AudioSource>().PlayOneShot(constructionSound, 1);
			
			//Upgrade Floor
			UpgradeFloor (modFloor, 1);

			//Update Upgrade Floor Label
			UpdateUpgradeFloorMenu ();
		}
		else {
			GetComponent<AudioSource>().PlayOneShot(deniedSound, 1);
		}
	}
	
	
	/// <summary>
	/// Adds numFloorUpgrades to one floor and to the global total, with no cap check of its own. It
	/// then rescales salaries, bonuses, search cost and base floor cost from that total, and
	/// rechecks the all-floors level achievements.
	/// </summary>
	public virtual void UpgradeFloor(int thisFloor, int numFloorUpgrades) {
		floor[thisFloor].floorLevel += numFloorUpgrades;
		totalNumFloorUpgrades += numFloorUpgrades;

		(floor[thisFloor].floorLevelLabel.GetComponent(typeof(UILabel)) as UILabel).text = data.textManager.GetText("FLOOR_LEVEL_TEXT") + "  " + floor[thisFloor].floorLevel.ToString();

		// Every upgrade anywhere raises these values, whichever floor it was on.
		goalRevenuePerFloor = 50000 * Mathf.Pow(1.03f,totalNumFloorUpgrades);

		//update guard salaries
		for (int i = 0; i < guardList.Count; i++) {		
			// A guard with salary 1000 at 10 total upgrades gets 1000 * 1.04^10 ≈ 1480, floored to
			// hundreds as 1400.
			guardList[i].adjustedSalary = Mathf.Floor(guardList[i].salary * Mathf.Pow (1.04f, totalNumFloorUpgrades)/100)*100;
		}

		// At 10 total upgrades, 100 * 1.04^10 ≈ 148.02, so the bonus is 148.
		prisonerBonus = (int)Mathf.Floor(100 * Mathf.Pow (1.04f, totalNumFloorUpgrades));

		// Floored to an integer, this stays 1 up to 14 upgrades (1.05^14 ≈ 1.98). It becomes 2 at
		// 15 (≈ 2.08).
		contrabandModifier = (int)Mathf.Floor(Mathf.Pow (1.05f, totalNumFloorUpgrades));

		modifiedSearchCost = searchCost * contrabandModifier;
		
		// The search cost is clamped to 9,999,999.
		if (modifiedSearchCost > 9999999)
			modifiedSearchCost = 9999999;

		//Check for shop floor upgrade to update shopLevelMultiplier
		if (floor[thisFloor].floorType == "Floor Shop") {
			foreach (Transform child in floor[thisFloor].floor) {
				if (child.tag == "WorkBench") {
					((child.gameObject.GetComponent(typeof(WorkBench)) as WorkBench))
						.UpdateShopLevelMultiplier();
				}
			}
		}

		// Prisoners at work benches recompute energy after a cells, shop or quarters upgrade.
		if (floor[thisFloor].floorType == "Floor Cells" || floor[thisFloor].floorType == "Floor Shop" || floor[thisFloor].floorType == "Floor Wardens Quarters") {
			for (int i = 0; i < prisonerList.Count; i++) {
				if (prisonerList[i].atWorkBench)
					prisonerList[i].UpdateEnergyLevelMultiplier();
			}
		}

		// Prisoners in infirmary beds and all medics recompute healing after a cells, infirmary or
		// quarters upgrade.
		if (floor[thisFloor].floorType == "Floor Cells" || floor[thisFloor].floorType == "Floor Infirmary" || floor[thisFloor].floorType == "Floor Wardens Quarters") {

			for (int i = 0; i < prisonerList.Count; i++) {
				if (prisonerList[i].atInfirmaryBed)
					prisonerList[i].UpdateHealthGainMultiplier();
			}
			
			for (int i = 0; i < medicList.Count; i++) {
				medicList[i].UpdateHealthGainMultiplier();
			}
		}


		//finally, update the baseFloorCost based on total upgrades
		baseFloorCost = Mathf.Round(16262000*Mathf.Pow(1.05f,totalNumFloorUpgrades)/100)*100;

		//-----------Check for achievements
		bool allThreeStarFloors = true;
		bool allSixStarFloors = true;
		bool allNineStarFloors = true;

		// Scans floors 1..numFloors. Each achievement is reported on every upgrade once its
		// condition holds, not only the first time.
		for (int i = 1;  i < numFloors+1; i++) {
			if (floor[i].floorLevel < 3)
				allThreeStarFloors = false;
			if (floor[i].floorLevel < 6)
				allSixStarFloors = false;
			if (floor[i].floorLevel < 9)
				allNineStarFloors = false;
		}

		if (allThreeStarFloors)
			ReportAchievement ("029", 100);
		if (allSixStarFloors)
			ReportAchievement ("030", 100);
		if (allNineStarFloors) {
			ReportAchievement ("031", 100);
			ReportLeaderBoardScore ("Leaderboard003", totalGameTime);
		}
	}
	
	public virtual void UpgradeFloorMoveFloor() {
		
		// The bottom floor cannot be moved and gets the denied sound.
		if (modFloor != 1) {
			if (!moveFloorTutorialComplete && !tutorialDisabled) {
				MoveFloorTutorial ();
			}
			else {
				inputManager.SetCameraPositionForMoveFloorMenu(modFloor);
				EnableMenu ("menuMoveFloor");
			}			
		}
		else
			GetComponent<AudioSource>().PlayOneShot(deniedSound, 1);

	}
	
	/// <summary>
	/// Same conversion as UpgradeFloorMenu but with a 200 offset: y = 600 gives 400 / 375 ≈ 1.07,
	/// floored to 1, plus 1, so modFloor is 2.
	/// </summary>
	public virtual void ModifyFloorMenu(Vector3 worldPosition) {

		paidMoveFloorCost = false;

		modFloor = (int)(Mathf.Floor((worldPosition.y - 200)/375) + 1);

		if (!moveFloorTutorialComplete && !tutorialDisabled) {
			MoveFloorTutorial ();
		}
		else {
			inputManager.SetCameraPositionForMoveFloorMenu(modFloor);
			EnableMenu ("menuMoveFloor");
		}
		Debug.Log ("Mod floor is " + modFloor);
	}
	
	/// <summary>
	/// Swaps modFloor with its neighbour. Any direction other than "up" counts as down. Up needs
	/// modFloor below the top, and down needs modFloor above 2, so floor 1 never takes part.
	/// Afterwards modFloor follows the moved floor.
	/// </summary>
	public virtual void MoveFloor(string direction) {

		int floorAdjustment = 0;

		if (direction == "up") {
			if (modFloor < numFloors) {	
				GetComponent<AudioSource>().PlayOneShot(clickSound, 1);
				floorAdjustment = 1;
			}
			else {
				GetComponent<AudioSource>().PlayOneShot(deniedSound, 1);	
				return;
			}
		}
		else if (modFloor > 2) {
			GetComponent<AudioSource>().PlayOneShot(clickSound, 1);
			floorAdjustment = -1;
		}
		else {
			GetComponent<AudioSource>().PlayOneShot(deniedSound, 1);	
			return;
		}

		// Anyone on either floor, or heading to one, stops moving so nobody walks to a floor that
		// is about to change place.
		for (int i = 0; i < prisonerList.Count; i++) {
			if (prisonerList[i].currentLocation.floor == modFloor
			    || prisonerList[i].currentLocation.floor == modFloor + floorAdjustment
			    || prisonerList[i].targetLocation.floor == modFloor
			    || prisonerList[i].targetLocation.floor == modFloor + floorAdjustment)
				prisonerList[i].ComeToRest();
		}
		
		for (int i = 0; i < guardList.Count; i++) {
			if (guardList[i].currentLocation.floor == modFloor
			    || guardList[i].currentLocation.floor == modFloor + floorAdjustment
			    || guardList[i].targetLocation.floor == modFloor
			    || guardList[i].targetLocation.floor == modFloor + floorAdjustment)
				guardList[i].ComeToRest();
		}

		Cell tempCell = null;
		WorkBench tempWorkBench;
		WeightBench tempWeightBench;
		InfirmaryBed tempInfirmaryBed;

		int tempI = 0;
		
		// For the same type, list entries are swapped pairwise at offset 2 * floorAdjustment, as
		// each such floor holds two entries. Moving up, cells at indices 4 and 5 trade with 6 and
		// 7, and their floor numbers are corrected.
		if (floor[modFloor].floorType == floor[modFloor + floorAdjustment].floorType) {
			if (floor[modFloor].floorType == "Floor Cells") {
				for (int i = 0; i < cells.Count; i++) {
					
					if (cells[i].floor == modFloor) {
						Debug.Log("Swapping cell " + i + " with cell " + (i + 2 * floorAdjustment));
						tempCell = null;
						tempCell = cells[i + 2 * floorAdjustment];
						
						cells[i + 2 * floorAdjustment] = cells[i];
						cells[i + 2 * floorAdjustment].floor += floorAdjustment;
						
						cells[i] = tempCell;
						cells[i].floor -= floorAdjustment;
					}
				}
			}
			else if (floor[modFloor].floorType == "Floor Shop") {
				for (int i = 0; i < workBenches.Count; i++) {
					if (workBenches[i].floor == modFloor) {
						Debug.Log("Swapping workbench " + i + " with workbench " + (i + 2 * floorAdjustment));
						tempWorkBench = null;
						tempWorkBench = workBenches[i + 2 * floorAdjustment];
						
						workBenches[i + 2 * floorAdjustment] = workBenches[i];
						workBenches[i + 2 * floorAdjustment].floor += floorAdjustment;
						
						workBenches[i] = tempWorkBench;
						workBenches[i].floor -= floorAdjustment;
					}
				}
			}
			else if (floor[modFloor].floorType == "Floor Gym") {
				for (int i = 0; i < weightBenches.Count; i++) {
					if (weightBenches[i].floor == modFloor) {
						Debug.Log("Swapping weightbench " + i + " with weightbench " + (i + 2 * floorAdjustment));
						tempWeightBench = null;
						tempWeightBench = weightBenches[i + 2 * floorAdjustment];
						
						weightBenches[i + 2 * floorAdjustment] = weightBenches[i];
						weightBenches[i + 2 * floorAdjustment].floor += floorAdjustment;
						
						weightBenches[i] = tempWeightBench;
						weightBenches[i].floor -= floorAdjustment;
					}
				}
			}
			else if (floor[modFloor].floorType == "Floor Infirmary") {
				for (int i = 0; i < infirmaryBeds.Count; i++) {
					if (infirmaryBeds[i].floor == modFloor) {
						Debug.Log("Swapping bed " + i + " with bed " + (i + 2 * floorAdjustment));
						tempInfirmaryBed = null;
						tempInfirmaryBed = infirmaryBeds[i + 2 * floorAdjustment];
						
						infirmaryBeds[i + 2 * floorAdjustment] = infirmaryBeds[i];
						infirmaryBeds[i + 2 * floorAdjustment].floor += floorAdjustment;
						
						infirmaryBeds[i] = tempInfirmaryBed;
						infirmaryBeds[i].floor -= floorAdjustment;
					}
				}
			}
		}
		else if (floor[modFloor].floorType == "Floor Cells" && floor[modFloor + floorAdjustment].floorType == "Floor Wardens Quarters") {
			for (int i = 0; i < cells.Count; i++) {
				if (cells[i].floor == modFloor + floorAdjustment) {
					tempCell = cells[i];
					tempI = i;
					tempCell.floor -= floorAdjustment;
				}
			}
			
			for (int i = 0; i < cells.Count; i++) {
				if (cells[i].floor == modFloor && cells[i] != tempCell) {
					cells[i].floor += floorAdjustment;
				}
			}
			
			cells.RemoveAt(tempI);
			
			cells.Insert(tempI - 2 * floorAdjustment, tempCell);
		}
		else if (floor[modFloor].floorType == "Floor Wardens Quarters" && floor[modFloor + floorAdjustment].floorType == "Floor Cells") {
			for (int i = 0; i < cells.Count; i++) {
				if (cells[i].floor == modFloor) {
					tempCell = cells[i];
					tempI = i;
					tempCell.floor += floorAdjustment;
				}
			}
			
			for (int i = 0; i < cells.Count; i++) {
				if (cells[i].floor == modFloor + floorAdjustment && cells[i] != tempCell) {
					cells[i].floor -= floorAdjustment;
				}
			}
			
			cells.RemoveAt(tempI);
			
			cells.Insert(tempI + 2 * floorAdjustment, tempCell);
		}
		else {
			for (int i = 0; i < cells.Count; i++) {
				
				if (cells[i].floor == modFloor) {
					cells[i].floor += floorAdjustment;
				}
				else if (cells[i].floor == modFloor + floorAdjustment) {
					cells[i].floor -= floorAdjustment;
				}
			}
			
			for (int i = 0; i < workBenches.Count; i++) {
				if (workBenches[i].floor == modFloor) {
					workBenches[i].floor += floorAdjustment;	
				}
				else if (workBenches[i].floor == modFloor + floorAdjustment) {
					workBenches[i].floor -= floorAdjustment;	
				}
				
			}
			
			for (int i = 0; i < weightBenches.Count; i++) {
				if (weightBenches[i].floor == modFloor) {
					weightBenches[i].floor += floorAdjustment;	
				}
				else if (weightBenches[i].floor == modFloor + floorAdjustment) {
					weightBenches[i].floor -= floorAdjustment;	
				}
			}
			
			for (int i = 0; i < infirmaryBeds.Count; i++) {
				if (infirmaryBeds[i].floor == modFloor) {
					infirmaryBeds[i].floor += floorAdjustment;	
				}
				else if (infirmaryBeds[i].floor == modFloor + floorAdjustment) {
					infirmaryBeds[i].floor -= floorAdjustment;	
				}
			}
		}
		
		
		// The field swaps below read the neighbour's old values from tempFloor after overwriting
		// its slot. They need tempFloor to be an independent copy of that element.
		Floor tempFloor = new Floor();
		
		tempFloor = floor[modFloor + floorAdjustment];
		
		// Both floor objects are moved 375 units in opposite directions before their references
		// are swapped between the two slots.
		float tempYPosFloor = floor[modFloor + floorAdjustment].floor.transform.position.y + 375 * -floorAdjustment;
		Vector3 tempPosFloor = floor[modFloor + floorAdjustment].floor.transform.position;
		tempPosFloor.y = tempYPosFloor;
		floor[modFloor + floorAdjustment].floor.transform.position = tempPosFloor;

		float tempYPosModFloor = floor[modFloor].floor.transform.position.y + 375 * floorAdjustment;
		Vector3 tempPosModFloor = floor[modFloor].floor.transform.position;
		tempPosModFloor.y = tempYPosModFloor;
		floor[modFloor].floor.transform.position = tempPosModFloor;
		
		floor[modFloor + floorAdjustment].floor = floor[modFloor].floor;
		floor[modFloor].floor = tempFloor.floor;
		
		floor[modFloor + floorAdjustment].floorType = floor[modFloor].floorType;
		floor[modFloor].floorType = tempFloor.floorType;
		floor[modFloor + floorAdjustment].floorLevel = floor[modFloor].floorLevel;
		floor[modFloor].floorLevel = tempFloor.floorLevel;
		
		// The level label text is swapped, not the label objects, so each slot keeps its own
		// label.
		string tempFloorLabel = (tempFloor.floorLevelLabel.GetComponent(typeof(UILabel)) as UILabel).text;
		(floor[modFloor + floorAdjustment].floorLevelLabel.GetComponent(typeof(UILabel)) as UILabel).text = (floor[modFloor].floorLevelLabel.GetComponent(typeof(UILabel)) as UILabel).text;
		(floor[modFloor].floorLevelLabel.GetComponent(typeof(UILabel)) as UILabel).text = tempFloorLabel;
		
		floor[modFloor + floorAdjustment].floorButton = floor[modFloor].floorButton;
		floor[modFloor].floorButton = tempFloor.floorButton;
		floor[modFloor + floorAdjustment].floorLevelButton = floor[modFloor].floorLevelButton;
		floor[modFloor].floorLevelButton = tempFloor.floorLevelButton;
		floor[modFloor + floorAdjustment].prisonerTime = floor[modFloor].prisonerTime;
		floor[modFloor].prisonerTime = tempFloor.prisonerTime;
		floor[modFloor + floorAdjustment].lastSearched = floor[modFloor].lastSearched;
		floor[modFloor].lastSearched = tempFloor.lastSearched;

		// Once leveling is on at 20 floors, both swapped slots show their level label, except a
		// slot now holding the warden's quarters.
		if (numFloors == 20) {
			if (floor[modFloor].floorType != "Floor Wardens Quarters")
				NGUITools.SetActive(floor[modFloor].floorLevelLabel, true);
			else
				NGUITools.SetActive(floor[modFloor].floorLevelLabel, false);

			if (floor[modFloor + floorAdjustment].floorType != "Floor Wardens Quarters")
				NGUITools.SetActive(floor[modFloor + floorAdjustment].floorLevelLabel, true);
			else
				NGUITools.SetActive(floor[modFloor + floorAdjustment].floorLevelLabel, false);
		}
		
		//Now move the camera
		float tempYPosCamera = Camera.main.transform.position.y + 375 * floorAdjustment;
		// The camera shifts one storey with the moved floor, and modFloor follows it, so repeated
		// presses keep moving the same floor.
		Vector3 tempPosCamera = Camera.main.transform.position;
		tempPosCamera.y = tempYPosCamera;
		Camera.main.transform.position = tempPosCamera;
		
		
		//Now update modFloor
		modFloor = modFloor + floorAdjustment;
	}
}
