/*
 * Runs the GameManager's per-frame game loop, driven by deadline fields compared against
 * Time.time. The first if/else-if chain runs at most one timed job per frame, in priority order:
 * milestone menu, events, upkeep, prisoner and guard hiring, upgrades, then leaders. Each job
 * pushes its own timer forward, so a job that is due but ranked lower waits for a later frame.
 * After that chain come independent steps: the spawn queues, the metal detector light, a
 * half-second inspector refresh for the selected guard or prisoner, parole requests, the action
 * menu for the current selection, and chat bubbles. The inspector and selection code read and
 * rewrite the shared guard, prisoner, cell and bench fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Object=UnityEngine.Object;

public partial class GameManager : MonoBehaviour
{
	public virtual void Update()
	{
		//Checks
		if (Time.time > milestoneTimer && menuChatBubble == false && tutorialActive == false)
		{
			// The milestone menu reopens every 600 seconds, but only while no chat bubble or
			// tutorial is up.
			EnableMenu("menuMilestone");
			milestoneTimer = Time.time + 600;
		}
		else if (activeEventInProgress == false && Time.time > eventTimer && menuChatBubble == false && tutorialActive == false)
		{
			// The event is created before its menu opens, so the menu has an event to show.
			CreateEvent();
			EnableMenu("menuEvent");
		}
		else if (activeEventInProgress == true && Time.time > completeEventTimer && Time.time > 15 && menuChatBubble == false && tutorialActive == false)
		{
			// Start only after the first 15 seconds of play, and only while an event is in
			// progress and past its completion time.
			StartCoroutine(CompleteEvent());
		}
		else if (Time.time > upkeepTimer)
		{
			// Upkeep runs once per 10-second tick: prisoner income minus one thirtieth of payroll.
			// For example, 10 prisoners at a bonus of 5 with a payroll of 300 gives 50 - 10 = 40.
			upkeep = numPrisoners * prisonerBonus - payroll / 30;
			UpdateMoney(upkeep);
			// These running totals add up the same income and wage parts that went into upkeep.
			prisonerBonusesThisMilestone += numPrisoners * prisonerBonus;
			guardWagesThisMilestone += payroll / 30;
			// Game time advances by 10, matching the 10-second upkeep interval set below.
			totalGameTime += 10;
			upkeepTimer = Time.time + 10;
		}
		else if (Time.time > createPrisonerTimer)
		{
			// Free capacity is three per cell, plus numFloors - 2, minus current prisoners. With 4
			// cells, 5 floors and 10 prisoners that is 12 + 3 - 10 = 5, which the next check caps
			// at 3.
			numPrisonersForHire = (cells.Count * 3) + (numFloors - 2) - prisonerList.Count;
			if (numPrisonersForHire > 3)
				numPrisonersForHire = 3;
			// New candidates are made only when capacity exceeds the number already offered; the
			// existing offers are redeemed first, then a fresh set is created.
			if (numPrisonersForHire > prisonersForHire.Count)
			{
				RedeemPrisonersForHire();
				CreatePrisoners(numPrisonersForHire);
				StartCoroutine(AlertIcon("HireIcon", 15));
			}
			// Random.Range with int arguments excludes the maximum, so the next check comes 170 to
			// 229 seconds later.
			createPrisonerTimer = Time.time + 170 + UnityEngine.Random.Range(0, 60);
		}
		else if (prisonersForHire.Count == 0 && numPrisoners < (cells.Count * 2 + 2) && createPrisonerTimer > (Time.time + 30) && tutorialActive == false && Time.time > 30)
		{
			// After the first 30 seconds, outside the tutorial, with nobody offered and prisoners
			// below cells*2+2, a distant hiring check is pulled in to 30 seconds.
			createPrisonerTimer = Time.time + 30;
		}
		else if (Time.time > createGuardTimer)
		{
			// Guard capacity is numFloors + 3 minus current guards. For example, 5 floors and 6
			// guards gives 2 to hire.
			numGuardsForHire = (numFloors + 3) - guardList.Count;
			if (numGuardsForHire > 0)
			{
				if (numGuardsForHire > 3)
					numGuardsForHire = 3;
				RedeemGuardsForHire();
				CreateGuards(numGuardsForHire);
				StartCoroutine(AlertIcon("HireIcon", 15));
			}
			// The next guard check comes 200 to 259 seconds later.
			createGuardTimer = Time.time + 200 + UnityEngine.Random.Range(0, 60);
		}
		else if (guardsForHire.Count == 0 && numGuards < numFloors && createGuardTimer > (Time.time + 30) && tutorialActive == false && Time.time > 30)
		{
			// This is the guard version of the pull-forward above: with no guards offered and
			// fewer guards than floors, the next check moves to 30 seconds away.
			createGuardTimer = Time.time + 30;
		}
		else if (Time.time > upgradeTimer)
		{
			CreateUpgrades();
			StartCoroutine(AlertIcon("SaleIcon", 15));
			// Upgrades come back every 120 to 179 seconds.
			upgradeTimer = Time.time + 120 + UnityEngine.Random.Range(0, 60);
		}
		else if (Time.time > leaderTimer)
		{
			CreateLeader();
			// Below 5 floors the next leader comes in 360 to 419 seconds; otherwise both remaining
			// branches give 240 to 299.
			if (numFloors < 5)
				leaderTimer = Time.time + 360 + UnityEngine.Random.Range(0, 60);
			else if (numFloors < 10)
				leaderTimer = Time.time + 240 + UnityEngine.Random.Range(0, 60);
			else
				leaderTimer = Time.time + 240 + UnityEngine.Random.Range(0, 60);
		}
		
		//Spawning
		if (prisonersToSpawn.Count > 0 && Time.time > prisonerSpawnTimer)
		{
			// Queued prisoners arrive one at a time, at least 2 seconds apart, and each arrival
			// rings the doorbell.
			SpawnPrisoner();
			StartCoroutine(RingDoorBell());
			prisonerSpawnTimer = Time.time + 2;
		}
		
		// Guards come off their own queue, separate from prisoners and on their own 2-second
		// spacing.
		if (guardsToSpawn.Count > 0 && Time.time > guardSpawnTimer)
		{
			SpawnGuard();
			guardSpawnTimer = Time.time + 2;
		}
		
		//Metal Detector Light
		if (metalDetectorTimer > 0)
		{
			// Counts down by frame time; while it is positive, the light is triggered again at
			// most once a second.
			metalDetectorTimer -= Time.deltaTime;
			if (Time.time > metalDetectorLightTimer)
			{
				StartCoroutine(TriggerMetalDetector());	
				metalDetectorLightTimer = Time.time + 1;
			}
		}
		
		//Update Inspector
		if (showingInspectorGuard == true && Time.time > inspectorTimer)
		{	
			// The health bar's fill value is scaled by 80 into the bar's x scale.
			float healthWidth = 80 * guard.healthBar.healthBar;
			var localScale = inspectorHealthBar.localScale;
			localScale.x = healthWidth;
			inspectorHealthBar.localScale = localScale;
			
			//Infirmary
			float guardHealthBarFullsWidth = guard.health;
			var localScale2 = inspectorGuardHealthBarFull.localScale;
			localScale2.x = guardHealthBarFullsWidth;
			inspectorGuardHealthBarFull.localScale = localScale2;
			
			//Update Debug Label
			inspectorRoutineIcon.SetActive(false);
			inspectorLeaderIcon.SetActive(false);
			
			if (showDebug == true)
				debugBarLabel.text = "Floor:" + guard.currentLocation.floor + "  Stairs:" + guard.currentLocation.stairs;
			
			//Hide Inspector if guard is unhurt
			if (inspectorHealthBar.localScale.x < 1)
			{
				if (inspectorHealthBar.gameObject.activeSelf)
					NGUITools.SetActive(inspectorHealthBar.gameObject, false);
			}
			else if (inspectorHealthBar.gameObject.activeSelf == false)
				NGUITools.SetActive(inspectorHealthBar.gameObject, true);
			// Both inspector branches share this timer, so whichever is showing refreshes every
			// half second.
			inspectorTimer = Time.time + 0.5f;
		}
		
		else if (showingInspectorPrisoner == true && Time.time > inspectorTimer && prisoner)
		{
			//Health Bar
			float healthWidth = 80 * prisoner.healthBar.healthBar;
			// The branch above also checks that prisoner is not a destroyed or missing Unity
			// object before the fields are read here.
			var localScale = inspectorHealthBar.localScale;
			localScale.x = healthWidth;
			inspectorHealthBar.localScale = localScale;
			
			//Energy Bar
			float energyWidth = prisoner.energy;
			var localScale2 = inspectorPrisonerEnergyBarFull.localScale;
			localScale2.x = energyWidth;
			inspectorPrisonerEnergyBarFull.localScale = localScale2;
			
			//Strength Bar
			float strengthWidth = prisoner.strength;
			var localScale3 = inspectorPrisonerStrengthBarFull.localScale;
			localScale3.x = strengthWidth;
			inspectorPrisonerStrengthBarFull.localScale = localScale3;
			
			//Max strength indicator
			if (prisoner.strength >= 250)
			{
				// At 250 or more, each stat switches on its max overlay; it is only toggled when
				// its state actually changes.
				if (inspectorPrisonerStrengthBarMaxFull.activeSelf == false)
				{
					inspectorPrisonerStrengthBarMaxFull.SetActive(true);
				}
			}
			else 
			{
				if (inspectorPrisonerStrengthBarMaxFull.activeSelf == true)
				{
					inspectorPrisonerStrengthBarMaxFull.SetActive(false);
				}
			}
			
			//Max Energy Indicator
			if (prisoner.energy >= 250)
			{
				if (inspectorPrisonerEnergyBarMaxFull.activeSelf == false)
				{
					inspectorPrisonerEnergyBarMaxFull.SetActive(true);
				}
			}
			else 
			{
				if (inspectorPrisonerEnergyBarMaxFull.activeSelf == true)
				{
					inspectorPrisonerEnergyBarMaxFull.SetActive(false);
				}
			}			
			
			//Max Conduct Indicator
			if (prisoner.conduct >= 250)
			{
				if (inspectorPrisonerConductBarMaxFull.activeSelf == false)
				{
					inspectorPrisonerConductBarMaxFull.SetActive(true);
				}
			}
			else 
			{
				if (inspectorPrisonerConductBarMaxFull.activeSelf == true)
				{
					inspectorPrisonerConductBarMaxFull.SetActive(false);
				}
			}		
			
			//Conduct Bar
			float conductWidth = prisoner.conduct;
			var localScale4 = inspectorPrisonerConductBarFull.localScale;
			localScale4.x = conductWidth;
			inspectorPrisonerConductBarFull.localScale = localScale4;
			
			// The minimum-strength marker only updates once floor leveling is unlocked.
			if (floorLevelingUnlocked == true)
			{
				//Minimum Strength Bar
				float strengthMinWidth = prisoner.minStrength;
				var localScale6 = inspectorPrisonerStrengthBarMin.localScale;
				localScale6.x = strengthMinWidth;
				inspectorPrisonerStrengthBarMin.localScale = localScale6;
			}
			
			//Salary
			timeSalaryLabel.text = prisoner.prisonTimeText;
		
			//Hide empty bars
			if (prisoner.energy < 1)
			{
				// Energy and conduct bars below 1 are hidden, the same way as the health bar.
				if (inspectorPrisonerEnergyBarFull.gameObject.activeSelf)
					NGUITools.SetActive(inspectorPrisonerEnergyBarFull.gameObject, false);
			}
			else
			{
				if (inspectorPrisonerEnergyBarFull.gameObject.activeSelf == false)
					NGUITools.SetActive(inspectorPrisonerEnergyBarFull.gameObject, true);
			}
			
			if (prisoner.conduct < 1)
			{
				if (inspectorPrisonerConductBarFull.gameObject.activeSelf)
					NGUITools.SetActive(inspectorPrisonerConductBarFull.gameObject, false);
			}
			else
			{
				if (inspectorPrisonerConductBarFull.gameObject.activeSelf == false)
					NGUITools.SetActive(inspectorPrisonerConductBarFull.gameObject, true);
			}
			
			if (inspectorHealthBar.localScale.x < 1) 
			{
				if (inspectorHealthBar.gameObject.activeSelf)
					NGUITools.SetActive(inspectorHealthBar.gameObject, false);
			}
			else if(inspectorHealthBar.gameObject.activeSelf == false)
				NGUITools.SetActive(inspectorHealthBar.gameObject, true);
			
			// The routine button sprite and icon follow the prisoner: on a routine, or holding a
			// routine it is not following.
			if (prisoner.usingRoutine == true)
			{
				if (routineButtonIcon.spriteName != "routine_button")
					UpdateRoutineButton("on");
				
				if (inspectorRoutineIcon.activeSelf == true)
					inspectorRoutineIcon.SetActive(false);
				
			}
			else if (prisoner.haveRoutine == true)
			{
				if (routineButtonIcon.spriteName != "offroutine_button")
					UpdateRoutineButton("off");
			
				if (inspectorRoutineIcon.activeSelf == false)
					inspectorRoutineIcon.SetActive(true);
			}
			
			if (prisoner.isLeader == true)
			{
				if (inspectorLeaderIcon.activeSelf == false)
					inspectorLeaderIcon.SetActive(true);
			}
			else if (inspectorLeaderIcon.activeSelf == true)
				inspectorLeaderIcon.SetActive(false);
			
			
			//Update Debug Label
			if (showDebug == true)
				debugBarLabel.text = "Floor:" + prisoner.currentLocation.floor + "  Stairs:" + prisoner.currentLocation.stairs;
			
			inspectorTimer = Time.time + 0.5f;
		}
		
		
		//Spawn Paroles
		if (haveWardensQuarters == true && Time.time > paroleRequestTimer)
		{
			// Only the oldest entry is dropped per pass, after its flag is cleared, so a history
			// of 4 shrinks to 3.
			if (paroleRequestHistory.Count > 3)
			{
				paroleRequestHistory[0].onParoleRequestHistoryList = false;
				paroleRequestHistory.RemoveAt(0);
			}
			
			// A request is made only if more than 5 prisoners are neither pending nor in history.
			// For example, 12 - 2 - 3 = 7 qualifies; otherwise the check retries in 15 seconds.
			if(prisonerList.Count - paroleRequest.Count - paroleRequestHistory.Count > 5)
			{
				CreateParoleRequest();
				StartCoroutine(AlertIcon("ParoleIcon", 15));
				// After a request, the next one comes 180 to 239 seconds later.
				paroleRequestTimer = Time.time + 180 + UnityEngine.Random.Range(0, 60);
			}
			else paroleRequestTimer = Time.time + 15;
		}
		
		
		//ActionMenu
		if (activeSelection != null && Time.time > activeSelectionTimer)
		{
			// While anything is selected, the main menu buttons are hidden once, and
			// gameActionMenu records that.
			if (gameActionMenu == true)
			{
				gameActionMenu = false;
				NGUITools.SetActive(peopleButton, false);
				NGUITools.SetActive(shopButton, false);
				NGUITools.SetActive(infoButton, false);
				NGUITools.SetActive(gameButton, false);
				NGUITools.SetActive(gameCenterButton, false);
			}
			
			if (activeSelection.tag == "Guard")
			{
				if(showingInspectorGuard == false)
					ShowInspectorGuard(true);

				// The release button sits at x 222 for the warden and 118 for other guards, and is
				// only moved when it is being shown.
				if (guard.havePrisoner == true && actionMenuButtonReleasePrisoner.activeSelf == false)
				{
					if (guard.isWarden == true)
						actionMenuButtonReleasePrisoner.transform.localPosition = new Vector3(222, actionMenuButtonReleasePrisoner.transform.localPosition.y, 0);
					else
						actionMenuButtonReleasePrisoner.transform.localPosition = new Vector3(118, actionMenuButtonReleasePrisoner.transform.localPosition.y, 0);
					
					actionMenuButtonReleasePrisoner.SetActive(true);
				}
				else if (guard.havePrisoner == false && actionMenuButtonReleasePrisoner.activeSelf == true)
				{
					actionMenuButtonReleasePrisoner.SetActive(false);
				}
			}
			else if (activeSelection.tag == "Prisoner")
			{
				if (showingInspectorPrisoner == false)
					ShowInspectorPrisoner(true);
			}
			else if (activeSelection.tag == "Cell")
			{
				// The selection is clamped to the last occupant. For example, index 2 in a cell
				// that drops to one prisoner becomes 0; an empty cell gives -1.
				if (actionMenuSelection > cell.prisoners.Count - 1)
					actionMenuSelection = cell.prisoners.Count - 1;
				if (actionMenuSelection != -1)
				{
					if (actionMenuSelection > cell.prisoners.Count - 1)
						actionMenuSelection = cell.prisoners.Count - 1;
					prisonerObject = cell.prisoners[actionMenuSelection];
					prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
					
					// A name mismatch means another cellmate is now selected, so the inspector is
					// rebuilt.
					if (showingInspectorPrisoner == false || prisoner.inmateName != nameLabel.text)
						ShowInspectorPrisoner(true);
					
					//Hide Active Selections and show what it should.
					if (prisoner.activeSelection == false && prisoner.dead == false)
					{
						// All cellmates are cleared before the chosen one is highlighted, so only
						// one stays marked.
						Debug.Log("Making sure the correct prisoner is highlighted in the cell...");
						for (int i = 0; i < cell.prisoners.Count; i++)
						{
							Prisoner currentPrisoner = (Prisoner)cell.prisoners[i].GetComponent(typeof(Prisoner));
							currentPrisoner.ToggleActiveSelection(false);
						}
						
						prisoner.ToggleActiveSelection(true);
					}
					
					actionMenuSelected.SetActive(true);
					// The marker x is 118 + index * 104, giving 118, 222 and 326 for the three
					// slots.
					actionMenuSelectedTransform.localPosition = new Vector3(118 + (actionMenuSelection * 104),	actionMenuSelectedTransform.localPosition.y, 0);	
				}
				else if (cell.prisoners.Count > 0)
					actionMenuSelection = 0;
				else if (showingInspectorPrisoner == true)
				{
					ShowInspectorPrisoner(false);
					actionMenuSelected.SetActive(false);	
				}
				
				//Show Available Action Menu Options.
				if (cell.prisoners.Count == 3)
				{
					// One action button per occupant, up to three, with the rest hidden.
					actionMenuButton1.SetActive(true);
					actionMenuButton2.SetActive(true);
					actionMenuButton3.SetActive(true);
				}
				else if (cell.prisoners.Count == 2)
				{
					actionMenuButton1.SetActive(true);
					actionMenuButton2.SetActive(true);
					actionMenuButton3.SetActive(false);
				}
				else if (cell.prisoners.Count == 1)
				{
					actionMenuButton1.SetActive(true);
					actionMenuButton2.SetActive(false);
					actionMenuButton3.SetActive(false);
				}
				else 
				{
					actionMenuButton1.SetActive(false);
					actionMenuButton2.SetActive(false);
					actionMenuButton3.SetActive(false);
				}
				
				// A cell selection always shows the station outline.
				if (stationSelectionOutline.renderer.enabled == false)
					stationSelectionOutline.renderer.enabled = true;
			}
			else if (activeSelection.tag == "WorkBench")
			{
				// An occupied bench shows its occupant's inspector and hides the outline; an empty
				// bench closes the inspector and shows the outline.
				if (workBench.isEmpty == false)
				{
					prisonerObject = workBench.prisoner;
					prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
					
					ShowInspectorPrisoner(true);
					
					if (stationSelectionOutline.renderer.enabled == true)
						stationSelectionOutline.renderer.enabled = false;
				}
				else 
				{
					if (showingInspectorPrisoner == true)
					ShowInspectorPrisoner(false);
					
					if (stationSelectionOutline.renderer.enabled == false)
						stationSelectionOutline.renderer.enabled = true;
				}
			}
			else if (activeSelection.tag == "WeightBench")
			{
				if (weightBench.isEmpty == false)
				{
					prisonerObject = weightBench.prisoner;
					prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
					
					ShowInspectorPrisoner(true);
					if (stationSelectionOutline.renderer.enabled == true)
						stationSelectionOutline.renderer.enabled = false;
				}
				else 
				{
					if (showingInspectorPrisoner == true)
					ShowInspectorPrisoner(false);
					
					if (stationSelectionOutline.renderer.enabled == false)
						stationSelectionOutline.renderer.enabled = true;
				}
			}
			else if (activeSelection.tag == "InfirmaryBed")
			{
				if (infirmaryBed.isEmpty == false)
				{
					// A bed can hold a guard or a prisoner, told apart by the occupant's tag.
					if (infirmaryBed.prisoner.tag == "Prisoner")
					{
						prisonerObject = infirmaryBed.prisoner;
						prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
						
						ShowInspectorPrisoner(true);
					}
					else
					{
						guardObject = infirmaryBed.prisoner;
						guard = (Guard)guardObject.GetComponent(typeof(Guard));
						
						ShowInspectorGuard(true);
					}
					
					if (stationSelectionOutline.renderer.enabled == true)
						stationSelectionOutline.renderer.enabled = false;
				}
				else 
				{
					if (showingInspectorPrisoner == true)
					ShowInspectorPrisoner(false);
				
					if (showingInspectorGuard == true)
				ShowInspectorGuard(false);
				
					if (stationSelectionOutline.renderer.enabled == false)
						stationSelectionOutline.renderer.enabled = true;
				}
			}
			// Selection handling is throttled to twice a second.
			activeSelectionTimer = Time.time + 0.5f;
		}
		//Show ActionMenu
		else if (activeSelection == null)
		{
			// With nothing selected, the cell index resets to -1 and the main buttons come back
			// once.
			actionMenuSelection = -1;
			if (gameActionMenu == false)
			{
				gameActionMenu = true;

				peopleButton.SetActive(true);
				shopButton.SetActive(true);
				infoButton.SetActive(true);
				gameButton.SetActive(true);
				gameCenterButton.SetActive(true);
			}
		}
		
		//Charbubble
		if (Time.time > chatBubbleTimer && tutorialActive == false)
		{
			// Chat bubbles appear every 100 seconds outside the tutorial.
			StartCoroutine(CreateChatBubble());
			chatBubbleTimer = Time.time + 100;
		}
	}
	
	//Operations
	public virtual void EnableDebugOptions(bool enable)
	{
		// Sets debugEnabled and shows or hides the debug button and FPS counter to match it.
		if (enable == true) 
		{
			this.debugEnabled = true;
			NGUITools.SetActive(debugButton, true);
			NGUITools.SetActive(guiFPSCounter, true);
			Debug.Log("Enabled debug options.");
			
		}
		else 
		{
			this.debugEnabled = false;	
			NGUITools.SetActive(debugButton, false);
			NGUITools.SetActive(guiFPSCounter, false);
			Debug.Log("Disabled debug options.");
		}
	}
	
	
	
	//Audio
	public virtual IEnumerator RingDoorBell()
	{
		// Waits half a second, then plays the bell only after 3 seconds of game time and 5 seconds
		// since the last ring, so rapid spawns share one chime.
		yield return new WaitForSeconds(0.5f);
		if (Time.time > doorbellPlayTime && Time.time > 3)
		{
			audio.PlayOneShot(doorbellSound);
			doorbellPlayTime = Time.time + 5;
		}
	}
}
