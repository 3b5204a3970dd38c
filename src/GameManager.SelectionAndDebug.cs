/*
 * Handles ad callbacks, the paid floor move, debug cheats, and the player's selection of
 * characters and stations. UpdateActiveSelection is the hub: it closes the open panels and the
 * station outline, then uses the selected object's tag to fill the shared guard, prisoner, cell
 * and station fields. Only after that does it call ShowInspectorGuard, ShowInspectorPrisoner and
 * ShowActionMenu, which read those fields, so the fields must be set before those calls. Most
 * debug methods move a timer to just after Time.time and close the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// This is the main game manager.  This handles spawning and managing all prisoners and guards, 
/// money and resources, events, milestones, and anything else not related to game flow.

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Only logs the error; nothing else reacts to a failed ad.
	/// </summary>
	public virtual void DidFailToShowAd(string thisError)
	{
        Debug.Log("DEBUG MESSAGE: No ad due to error: " + thisError);
    }
    public virtual void DidShowAd()
	{
    }
    public virtual void DidHideAd()
	{
    }
    public virtual void DidClick()
	{
		// Records the ad click as an analytics event; the second argument is passed as false.
		LogFlurryEvent("Clicked AdBuddiz Ad", false);
	}
	
	
	
	/// <summary>
	/// The move fee is charged once. While paidMoveFloorCost stays true, further moves cost
	/// nothing. For example, with money 900 and a cost of 1000, only the denied sound plays and the
	/// floor does not move.
	/// </summary>
	public virtual void MoveFloorUpButton()
	{
		if (!paidMoveFloorCost)
		{
			if (money >= moveFloorCost)
			{
				audio.PlayOneShot(cashSound);
				// The negative amount deducts the fee. The flag is set before MoveFloor, so a
				// second press does not charge again.
				UpdateMoney(-moveFloorCost);
				paidMoveFloorCost = true;
				MoveFloor("up");
			}
			else
			{
				audio.PlayOneShot(deniedSound);
			}
		}
		else MoveFloor("up");
	}
	/// <summary>
	/// Same rule as MoveFloorUpButton, moving in the other direction.
	/// </summary>
	public virtual void MoveFloorDownButton()
	{
		if (!paidMoveFloorCost)
		{
			if (money >= moveFloorCost)
			{
				audio.PlayOneShot(cashSound);
				UpdateMoney(-moveFloorCost);
				paidMoveFloorCost = true;
				MoveFloor("down");
			}
			else
			{
				audio.PlayOneShot(deniedSound);
			}
		}
		else MoveFloor("down");
	}
	/// <summary>
	/// Places the move-floor menu beside the floor being modified by projecting a world point into
	/// screen space.
	/// </summary>
	public virtual void UpdateMoveFloorMenu()
	{
		/// Position the menu (this is in GameManager because it needs to redraw when the camera moves).
		modFloorMenuPos = Camera.main.WorldToScreenPoint(new Vector3(0, 470 + ((modFloor - 1) * 375), 0));
		
		var _menuPos = moveFloorMenu.transform.localPosition;
		
		// Only y changes. The screen y is scaled by guiSize to turn it into the menu's local
		// coordinates.
		_menuPos.y = modFloorMenuPos.y * guiSize;
		moveFloorMenu.transform.localPosition = _menuPos;
	}
	/// <summary>
	/// Coroutine that turns every prisoner hostile and adds one instigation to each rap sheet.
	/// After a 20 second wait it queues a new warden.
	/// </summary>
	public virtual IEnumerator DeadWarden()
	{
		for(var i=0;i<prisonerList.Count; i++)
		{
			prisonerList[i].GoHostile(true);
			prisonerList[i].rapSheet.numInstigations += 1;
		}
		yield return new WaitForSeconds(20);
		// haveWarden is checked after the wait, and setting it here stops a second queued warden
		// if the coroutine runs again.
		if (!haveWarden)
		{
			guardsToSpawn.Add(data.warden);
			haveWarden = true;
			Debug.Log("Spawning Warden...");
		}
	}
	/// <summary>
	/// Does not start a game. It opens the confirm menu, and confirmType tells the confirm handler
	/// which action to run.
	/// </summary>
	public virtual void StartNewGame()
	{
		confirmMenuMessage.text = data.confirmStartNewGameText;
		confirmType = ConfirmType.StartNewGame;
		EnableMenu("menuConfirm");
	}
	public virtual void DebugAddGoldStars()
	{
		audio.PlayOneShot(cashSound);
		UpdateBux(25);
	}
	public virtual void DebugAddMoney()
	{
		audio.PlayOneShot(cashSound);
		UpdateMoney(50000000);
	}
	public virtual void DebugAddBigMoney()
	{
		audio.PlayOneShot(cashSound);
		UpdateMoney(2000000000);
	}
	public virtual void DebugCreateParoleRequest()
	{
		// Puts the parole request one second ahead and closes the menu so the request can appear.
		paroleRequestTimer = Time.time + 1;
		DisableMenu();
	}
	public virtual void DebugAddGuard()
	{
		// Creates one hire candidate, then moves the head of guardsForHire into the spawn queue.
		// Index 0 must exist when RemoveAt runs.
		CreateGuards(1);
		guardsToSpawn.Add(guardsForHire[0]);
		guardsForHire.RemoveAt(0);
	}
	public virtual void DebugAddPrisoner()
	{
		// Same pattern as DebugAddGuard, using the prisoner hire and spawn lists.
		CreatePrisoners(1);
		prisonersToSpawn.Add(prisonersForHire[0]);
		prisonersForHire.RemoveAt(0);
	}
	public virtual void DebugGetNewSales()
	{
		// Moves the upgrade timer to one second ahead to bring in new sales.
		upgradeTimer = Time.time + 1;
		DisableMenu();
	}
	public virtual void DebugRefreshHires()
	{
		/// force a hire gen
		createGuardTimer = Time.time + 0.5f;
		// The prisoner timer lands one second after the guard timer, so the two generations are
		// staggered.
		createPrisonerTimer = Time.time +1.5f;
		DisableMenu();
	}
	public virtual void DebugStartEvent()
	{
		// Moves the event timer to one second ahead and closes the menu.
		eventTimer = Time.time + 1;
		DisableMenu();	
	}
	public virtual void DebugStartReview()
	{
		// Moves the milestone timer to one second ahead and closes the menu.
		milestoneTimer = Time.time + 1;
		DisableMenu();		
	}
	public virtual void DebugFlagNoSave()
	{
		// Goes through the confirm menu, tagged with FlagNoSave, instead of acting at once.
		confirmMenuMessage.text = data.confirmFlagNoSaveText;
		confirmType = ConfirmType.FlagNoSave;
		EnableMenu("menuConfirm");
	}
	public virtual void DebugResetSuperEventGov()
	{
		// Each special guard is only touched if it exists. Its name is blanked and it takes 1000
		// fist damage.
		if(cousin)
		{
			cousin.guardName = string.Empty;
			cousin.TakeDamage(1000, WeaponType.Fist);
		}
		if(governor)
		{
			governor.guardName = string.Empty;
			governor.TakeDamage(1000, WeaponType.Fist);
		}
		// Clears the hire flag, the unlock flag and the verdict streak so the super event can be
		// earned again.
		hiredCousin = false;
		superExecutionEventUnlocked = false;
		numConsecutiveCorrectVerdict = 0;
		Debug.Log("Reset governor super event...");
	}
	public virtual void DebugShowDebugBar()
	{
		// Toggles showDebug. The debug bar itself only appears the next time an inspector is
		// shown.
		if (!showDebug) showDebug = true;
		else  showDebug = false;
	}
	public virtual void DebugResetAchievements()
	{
	}
	public virtual void DebugCreateLeader()
	{
		// Moves the leader timer to one second ahead and closes the menu.
		leaderTimer = Time.time + 1;
		DisableMenu();
	}
	
	public virtual void HelpButton()
	{
		EnableMenu("menuHelp");
	}
	
	/// <summary>
	/// Changes the current selection and rebuilds the inspector, the action menu and the station
	/// outline for the new target. Passing null clears everything.
	/// </summary>
	public virtual void UpdateActiveSelection(GameObject newActiveSelection)
	{
		// Clicks if either the old or the new selection exists. A non-null new selection plays a
		// second click further down.
		if (activeSelection || newActiveSelection) audio.PlayOneShot(clickSound);
		
		activeSelection = newActiveSelection;
		Debug.Log("New activeSelection is " + activeSelection);
		
		// Open panels are closed first so the new selection starts from a hidden state. The
		// numbered action buttons are also hidden.
		if (showingInspectorPrisoner) ShowInspectorPrisoner(false);
		if (showingInspectorGuard) ShowInspectorGuard(false);
		if (showingActionMenu)
		{
			ShowActionMenu(false);
			actionMenuButton1.SetActive(false);
			actionMenuButton2.SetActive(false);
			actionMenuButton3.SetActive(false);
			actionMenuSelected.SetActive(false);
		}
		
		// The outline is unparented, moved to x 0 and hidden. Only station branches re-parent and
		// reposition it; its renderer is not re-enabled here.
		stationSelectionOutline.parent = null;
		var _outlinePos = stationSelectionOutline.position;
		_outlinePos.x = 0;
		stationSelectionOutline.position = _outlinePos;
		if (stationSelectionOutline.renderer.enabled) stationSelectionOutline.renderer.enabled = false;

		
		if (activeSelection)
		{
			audio.PlayOneShot(clickSound);
			// Clears prisoner and guard so a stale target is not carried over. The cell and
			// station fields are left as they were.
			prisoner = null;
			guard = null;
			
			// Tags are compared in order. A tag outside this chain only gets the reset and the
			// broadcast.
			if (activeSelection.tag == "Guard")
			{
				guard = (Guard) activeSelection.GetComponent(typeof(Guard));
				ShowInspectorGuard(true);
				ShowActionMenu(true);
			}
			
			else if (activeSelection.tag == "Prisoner")
			{
				prisoner = (Prisoner) activeSelection.GetComponent(typeof(Prisoner));
				ShowInspectorPrisoner(true);
				ShowActionMenu(true);
			}
			
			else if (activeSelection.tag == "Cell")
			{
				cell = (Cell) activeSelection.GetComponent(typeof(Cell));
				// A cell with occupants inspects its first prisoner and sets actionMenuSelection
				// to 0. An empty cell sets it to -1.
				if (cell.prisoners.Count > 0)
				{
					actionMenuSelection = 0;
					prisonerObject = cell.prisoners[0];
					prisoner = (Prisoner) prisonerObject.GetComponent(typeof(Prisoner));
					ShowInspectorPrisoner(true);
				}
				else actionMenuSelection = -1;
				
				UpdateCellPortraits();
				ShowActionMenu(true);
				
				if (!cell.isIsolation)
				{
					actionMenuIconSprite.spriteName = "cells_actionicon";
					// The outline sits 5 units toward the camera on z. The isolation branch also
					// shifts it 5 units on x.
					stationSelectionOutline.position = new Vector3(activeSelection.transform.position.x, activeSelection.transform.position.y, activeSelection.transform.position.z - 5);
					stationSelectionOutlineAnim.Play("Station_Cell_Outline");
				}
				else
				{
					actionMenuIconSprite.spriteName = "icon_isolation";
					stationSelectionOutline.position = new Vector3(activeSelection.transform.position.x + 5, activeSelection.transform.position.y, activeSelection.transform.position.z - 5);
					stationSelectionOutlineAnim.Play("Station_Isolation_Outline");
				}
				
				// Parenting the outline to the station keeps it attached to that object.
				stationSelectionOutline.parent = activeSelection.transform;
				// Cells use scale 151.5, while the bench and bed branches use 181.8.
				stationSelectionOutlineSprite.scale = new Vector3(151.5f, 151.5f, 151.5f);
			}
			
			else if (activeSelection.tag == "WorkBench")
			{
				workBench = (WorkBench) activeSelection.GetComponent(typeof(WorkBench));
				
				// Maps the shop slot to its icon. Any other value leaves the previous icon in
				// place.
				var _shopPos = workBench.shopPosition;
				if(_shopPos == "Shop1") actionMenuIconSprite.spriteName = "icon_tablesaw";
				else if (_shopPos == "Shop2") actionMenuIconSprite.spriteName = "icon_hydraulicpress";
				else if (_shopPos == "Shop3") actionMenuIconSprite.spriteName = "icon_opticallaser";
				
				// An occupied bench sets prisoner for the action menu but does not open the
				// prisoner inspector.
				if (!workBench.isEmpty)
				{
					prisonerObject = workBench.prisoner;
					prisoner = (Prisoner) prisonerObject.GetComponent(typeof(Prisoner));
				}
				
				ShowActionMenu(true);
				
				stationSelectionOutline.position = new Vector3(activeSelection.transform.position.x, activeSelection.transform.position.y, activeSelection.transform.position.z - 5);
				stationSelectionOutline.parent = activeSelection.transform;
				stationSelectionOutlineSprite.scale = new Vector3(181.8f, 181.8f, 181.8f);
				// The animation name is built from the slot; for example, "Shop2" gives
				// "Station_Shop2_Outline".
				stationSelectionOutlineAnim.Play("Station_" + workBench.shopPosition + "_Outline");
			}
			else if (activeSelection.tag == "WeightBench")
			{
				weightBench = (WeightBench) activeSelection.GetComponent(typeof(WeightBench));
				
				// Same pattern as the work bench, keyed on the gym slot.
				var _gymPos = weightBench.gymPosition;
				if (_gymPos == "Gym1") actionMenuIconSprite.spriteName = "icon_weightbench";
				else if (_gymPos == "Gym2") actionMenuIconSprite.spriteName = "icon_broflex";
				else if (_gymPos == "Gym3") actionMenuIconSprite.spriteName = "icon_broflex9000";
				
				if (!weightBench.isEmpty)
				{
					prisonerObject = weightBench.prisoner;
					prisoner = (Prisoner) prisonerObject.GetComponent(typeof(Prisoner));
				}
				
				ShowActionMenu(true);
				
				stationSelectionOutline.position = new Vector3(activeSelection.transform.position.x, activeSelection.transform.position.y, activeSelection.transform.position.z - 5);
				stationSelectionOutline.parent = activeSelection.transform;
				stationSelectionOutlineSprite.scale = new Vector3(181.8f, 181.8f, 181.8f);
				stationSelectionOutlineAnim.Play("Station_" + weightBench.gymPosition + "_Outline");
			}
			
			else if (activeSelection.tag == "InfirmaryBed")
			{
				// Beds always use one icon and one outline animation, whatever their position.
				infirmaryBed = (InfirmaryBed) activeSelection.GetComponent(typeof(InfirmaryBed));
				
				actionMenuIconSprite.spriteName = "icon_infirmarybed";
				
				if (!infirmaryBed.isEmpty)
				{
					prisonerObject = infirmaryBed.prisoner;
					prisoner = (Prisoner) prisonerObject.GetComponent(typeof(Prisoner));
				}
				
				ShowActionMenu(true);
				
				stationSelectionOutline.position = new Vector3(activeSelection.transform.position.x, activeSelection.transform.position.y, activeSelection.transform.position.z - 5);
				stationSelectionOutline.parent = activeSelection.transform;
				stationSelectionOutlineSprite.scale = new Vector3(181.8f, 181.8f, 181.8f);
				stationSelectionOutlineAnim.Play("Station_Infirmary_Outline");
			}
		}
		
		// Time of the last selection change, kept for later checks.
		activeSelectionTimer = Time.time;
		NGUITools.Broadcast("Refresh");  // Inform listeners of activeSelection changes
	}
	
	/// <summary>
	/// Does nothing while menuChatBubble is set. Showing reads the guard field, so guard must be
	/// assigned first.
	/// </summary>
	public virtual void ShowInspectorGuard(bool show)
		{
			if (!menuChatBubble)
				 {
					if (show)
					{
						showingInspectorGuard = true;
						
						// Warden is checked before governor. Only warden and ordinary guard
						// portraits have a Kevlar variant.
						if (guard.isWarden)
						{
							if (!guard.hasKevlar) inspectorCharacter.spriteName = "Portrait_Warden";
							else inspectorCharacter.spriteName = "Portrait_WardenKevlar";
						}
						else if (guard.isGovernor)
						{
							inspectorCharacter.spriteName = "Portrait_Governor";
						}
						else
						{
							if (!guard.hasKevlar) inspectorCharacter.spriteName = "Portrait_Guard";
							else inspectorCharacter.spriteName = "Portrait_GuardKevlar";
						}
		
						inspectorShared.SetActive(true);
						
						inspectorGuard.SetActive(true);
						
						nameLabel.text = guard.guardName;
						// Salaries of one million or more are shown in thousands; for example,
						// 2,500,000 becomes "$2,500K".
						if (guard.adjustedSalary >= 1000000)
						{
							timeSalaryLabel.text = "$" + Mathf.Round(guard.adjustedSalary / 1000).ToString("n0") + "K";
						}
						else timeSalaryLabel.text = "$" + guard.adjustedSalary.ToString("n0");

						/// Don't need to animate these, they never deplete.  If we use inspector for idle guards, animate.
						var _health = guard.maxHealth;
						// Each bar's x scale is set straight to the stat value. Health writes to
						// the "Empty" transform, while speed and strength write to the "Full"
						// ones.
						var _barTrans = inspectorGuardHealthBarEmpty;
						var _newScale = _barTrans.localScale;
						_newScale.x = _health;
						_barTrans.localScale = _newScale;
					
						var _move = guard.maxMoveSpeed;
						_barTrans = inspectorGuardSpeedBarFull;
						_newScale = _barTrans.localScale;
						_newScale.x = _move;
						_barTrans.localScale = _newScale;
						
						var _strength = guard.maxStrength;
						_barTrans = inspectorGuardStrengthBarFull;
						_newScale = _barTrans.localScale;
						_newScale.x = _strength;
						_barTrans.localScale = _newScale;

						inspectorTimer = Time.time;
						
						// The debug bar appears only when showDebug is on. Hiding the inspector
						// always turns it off.
						if (showDebug) NGUITools.SetActive(debugBar, true);
						
					}

					else
					{
						showingInspectorGuard = false;
						inspectorShared.SetActive(false);
						inspectorGuard.SetActive(false);
						NGUITools.SetActive(debugBar, false);
					}
				}
		}	
		
		
		
	/// <summary>
	/// Same gate as ShowInspectorGuard. The prisoner field must be set before showing.
	/// </summary>
	public virtual void ShowInspectorPrisoner(bool show)
	{
		if (!menuChatBubble)
			{
				if (show)
				{
					showingInspectorPrisoner = true;
					
					// The portrait name combines type and color; for example, type A with color B
					// gives "Portrait_Monster_A_B".
					inspectorCharacter.spriteName = "Portrait_Monster_" + prisoner.prisonerType + "_" + prisoner.prisonerColor;
					
					inspectorShared.SetActive(true);
					
					inspectorPrisoner.SetActive(true);
					
					nameLabel.text = prisoner.inmateName;
					timeSalaryLabel.text = prisoner.prisonTimeText;

					var _energy = prisoner.maxEnergy;
					var _barTrans = inspectorPrisonerEnergyBarEmpty;
					var _newScale = _barTrans.localScale;
					_newScale.x = _energy;
					_barTrans.localScale = _newScale;
					
					// The max overlay appears at 250 or more; for example, maxEnergy 249 hides it
					// and 250 shows it. Strength and conduct use the same threshold.
					if (prisoner.maxEnergy < 250)
					{
						inspectorPrisonerEnergyBarMaxEmpty.SetActive(false);
					}
					else inspectorPrisonerEnergyBarMaxEmpty.SetActive(true);
					
					var _strength = prisoner.maxStrength;
					_barTrans = inspectorPrisonerStrengthBarEmpty;
					_newScale = _barTrans.localScale;
					_newScale.x = _strength;
					_barTrans.localScale = _newScale;
					
					if (prisoner.maxStrength < 250)
					{
						inspectorPrisonerStrengthBarMaxEmpty.SetActive(false);
					}
					else inspectorPrisonerStrengthBarMaxEmpty.SetActive(true);
					
					
					var _conduct = prisoner.maxConduct;
					_barTrans = inspectorPrisonerConductBarEmpty;
					_newScale = _barTrans.localScale;
					_newScale.x = _conduct;
					_barTrans.localScale = _newScale;
					
					if (prisoner.maxConduct < 250)
					{
						inspectorPrisonerConductBarMaxEmpty.SetActive(false);
					}
					else inspectorPrisonerConductBarMaxEmpty.SetActive(true);

					// The minimum-strength bar is only updated while floor leveling is unlocked.
					// Otherwise it keeps its last scale.
					if (floorLevelingUnlocked)
					{
						var _minStrength = prisoner.minStrength;
						_barTrans = inspectorPrisonerStrengthBarMin;
						_newScale = _barTrans.localScale;
						_newScale.x = _minStrength;
						_barTrans.localScale = _newScale;
					}
					
					inspectorTimer = Time.time;
					
					if (showDebug) NGUITools.SetActive(debugBar, true);
				}

				else
				{
					showingInspectorPrisoner = false;
					inspectorShared.SetActive(false);
					inspectorPrisoner.SetActive(false);
					NGUITools.SetActive(debugBar, false);
				}
			}
	}
	
	/// <summary>
	/// Showing reads activeSelection.tag, so it needs a non-null selection. It also needs the
	/// guard, prisoner or cell field that matches that tag.
	/// </summary>
	public virtual void ShowActionMenu(bool show)
	{	
		if (show)
		{
			// Collapses the main game buttons if they were open, so the two menus never show at
			// once.
			if (gameActionMenu)
			{
				gameActionMenu = false;
				NGUITools.SetActive(peopleButton, false);
				NGUITools.SetActive(shopButton, false);
				NGUITools.SetActive(infoButton, false);
				NGUITools.SetActive(gameButton, false);
				NGUITools.SetActive(gameCenterButton, false);
			}
			showingActionMenu = true;
			NGUITools.SetActive(actionMenuShared, true);
			if (activeSelection.tag == "Guard")
			{
				actionMenuIcon.SetActive(false);
				
				// Search is hidden for cousin and governor. Fire is offered only to guards who are
				// not warden, cousin or governor.
				if (!guard.isCousin && !guard.isGovernor) actionMenuButtonSearch.SetActive(true);
				if (!guard.isWarden && !guard.isCousin && !guard.isGovernor) actionMenuButtonFireGuard.SetActive(true);
				if (!guard.isGovernor) NGUITools.SetActive(actionMenuButtonUpgrade, true);			// Governor can't buy gold-plated ammo
				else NGUITools.SetActive(actionMenuButtonUpgrade, false);
			}
			else if (activeSelection.tag == "Prisoner")
			{
				actionMenuIcon.SetActive(false);
				
				// The hostile button is offered only when debug is enabled.
				if (debugEnabled)
				{
					actionMenuButtonHostile.SetActive(true);
				}
				actionMenuButtonRoutine.SetActive(true);
				// The routine button takes one of three states: no routine, routine in use, or
				// routine present but unused.
				if (!prisoner.haveRoutine) UpdateRoutineButton("none");
				else if (prisoner.usingRoutine) UpdateRoutineButton("on");
				else UpdateRoutineButton("off");
				
				NGUITools.SetActive(actionMenuButtonUpgrade, true);
			}
			else if (activeSelection.tag == "Cell")
			{
				actionMenuIcon.SetActive(true);
				NGUITools.SetActive(actionMenuButtonFrames1, true);
				
				// The second frames button is shown only for cells that are not isolation cells.
				if (!cell.isIsolation) NGUITools.SetActive(actionMenuButtonFrames2, true);
				
				NGUITools.SetActive(actionMenuButtonUpgrade, true);
			}
			else
			{
				actionMenuIcon.SetActive(true);
				
				NGUITools.SetActive(actionMenuButtonUpgrade, true);
			}
		}
		else
		{
			// Hiding turns off every button, including ones that only certain tags show, so the
			// next show starts clean.
			showingActionMenu = false;
			NGUITools.SetActive(actionMenuShared, false);
			actionMenuSelected.SetActive(false);
			actionMenuButton1.SetActive(false);
			actionMenuButton2.SetActive(false);
			actionMenuButton3.SetActive(false);
			actionMenuButtonFireGuard.SetActive(false);
			actionMenuButtonSearch.SetActive(false);
			actionMenuButtonHostile.SetActive(false);
			actionMenuButtonReleasePrisoner.SetActive(false);
			actionMenuButtonRoutine.SetActive(false);
			NGUITools.SetActive(actionMenuButtonFrames1, false);			
			NGUITools.SetActive(actionMenuButtonFrames2, false);				
			NGUITools.SetActive(actionMenuButtonUpgrade, false);
		}
		
	}
	
	/// <summary>
	/// Fills up to three portraits from the cell's first three prisoners. Slots past the count keep
	/// their earlier sprite names.
	/// </summary>
	public virtual void UpdateCellPortraits()
	{
		if (cell.prisoners.Count > 0)
		{
			var _prisoner1 = (Prisoner) cell.prisoners[0].GetComponent(typeof(Prisoner));
			actionMenuCharacter1.spriteName = "Portrait_Monster_" + _prisoner1.prisonerType + "_" + _prisoner1.prisonerColor;			
		}
		if (cell.prisoners.Count > 1)
		{
			var _prisoner2 = (Prisoner) cell.prisoners[1].GetComponent(typeof(Prisoner));
			actionMenuCharacter2.spriteName = "Portrait_Monster_" + _prisoner2.prisonerType + "_" + _prisoner2.prisonerColor;						
		}
		if (cell.prisoners.Count > 2)
		{
			var _prisoner3 = (Prisoner) cell.prisoners[2].GetComponent(typeof(Prisoner));
			actionMenuCharacter3.spriteName = "Portrait_Monster_" + _prisoner3.prisonerType + "_" + _prisoner3.prisonerColor;						
		}
	}
	
	
	/// <summary>
	/// The overload with no arguments forwards "none" to the overload that takes a menu name.
	/// </summary>
	public virtual void EnableMenu()
	{
		EnableMenu("none");
	}

}
