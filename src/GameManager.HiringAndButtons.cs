/*
 * Manages the pools of prisoners and guards offered for hire, the queues that turn hires into
 * spawned objects, leader promotion, and the handlers behind menu and action buttons.
 * data.commonPrisoners, data.prisoners, data.commonGuards and data.guards are each split by an
 * index: entries below it have been drawn, and entries from it to the end are still available. The
 * Create methods draw by swapping a random available entry down to the index, and the Redeem
 * methods swap drawn entries back. Slot 0 of data.prisoners and data.guards is a template that
 * common draws are copied into, which is why those indexes restart at 1. GetPrisoner and HireGuard
 * move an offer into prisonersToSpawn or guardsToSpawn, and SpawnPrisoner and SpawnGuard consume
 * the head of those queues.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class GameManager : MonoBehaviour {

		/// <summary>
		/// Returns unhired prisoner offers to their pools before the offers are cleared. For each
		/// offer it searches the drawn part of each array by name. On a match, the entry is swapped
		/// with the last drawn entry and the index drops by one, so the entry lands back in the
		/// available range.
		/// </summary>
		public virtual void RedeemPrisonersForHire(){
			for(var i1=0; i1<prisonersForHire.Count; i1++){
				for(var i2=0; i2<prisonerCommonIndex; i2++){
					if(prisonersForHire[i1].inmateName == data.commonPrisoners[i2].inmateName){
						Debug.Log("Redeeming prisoner " + data.commonPrisoners[i2].inmateName);
						var temp1 = data.commonPrisoners[prisonerCommonIndex - 1];
						var temp2 = data.commonPrisoners[i2];
						data.commonPrisoners[prisonerCommonIndex - 1] = temp2;
						data.commonPrisoners[i2] = temp1;
						prisonerCommonIndex -= 1;
					}
				}
				// Starts at 1 because slot 0 is the template that common draws are copied into,
				// not a pool entry.
				for(var i3=1; i3<prisonerIndex; i3++){
					if(prisonersForHire[i1].inmateName == data.prisoners[i3].inmateName){
						Debug.Log("Redeeming prisoner " + data.prisoners[i3].inmateName);
						var temp3 = data.prisoners[prisonerIndex - 1];
						var temp4 = data.prisoners[i3];
						data.prisoners[prisonerIndex - 1] = temp4;
						data.prisoners[i3] = temp3;
						prisonerIndex -= 1;
					}
				}
			}
			prisonersForHire.Clear();
		}

		/// <summary>
		/// Draws numNewPrisoners offers into prisonersForHire, each one taken either from the
		/// common pool or from the special prisoners array.
		/// </summary>
		public virtual void CreatePrisoners(int numNewPrisoners){
		
			int randomIndex;
		
				// Resets a pool whose available range has fewer than numNewPrisoners entries left,
				// which returns every drawn entry to it. With Length 20 and 3 new prisoners, an
				// index of 17 resets to 0, while 16 is kept and its three draws end at index 19.
				if(prisonerCommonIndex >= data.commonPrisoners.Length - numNewPrisoners) prisonerCommonIndex = 0;
				if(prisonerIndex >= data.prisoners.Length - numNewPrisoners) prisonerIndex = 1;
				for(var i=0; i<numNewPrisoners; i++){
					// Picks the common pool when Random.value exceeds 0.15, about 85% of draws, or
					// 0.35 under superMax, about 65%. The tutorial and a totalGameTime under 600
					// force the common pool.
					if (Random.value > (!superMax ? 0.15f : 0.35f) || tutorialActive || totalGameTime < 600){
                        randomIndex = Random.Range(prisonerCommonIndex, data.commonPrisoners.Length);
                        // The first offer made while prisonerList is empty is fixed to common
                        // entry 5 instead of a random one.
                        if (prisonerList.Count == 0 && i == 0) randomIndex = 5;
                        // Copies the chosen common entry's fields into template slot 0, and that
                        // slot is what gets added as the offer.
                        data.prisoners[0].inmateName = data.commonPrisoners[randomIndex].inmateName;
						data.prisoners[0].crime = data.commonPrisoners[randomIndex].crime;
						data.prisoners[0].paroleRemarkGrant = data.commonPrisoners[randomIndex].paroleRemarkGrant;
						data.prisoners[0].paroleRemarkDeny = data.commonPrisoners[randomIndex].paroleRemarkDeny;
						data.prisoners[0].prisonerType = data.commonPrisoners[randomIndex].prisonerType;
						data.prisoners[0].ID = data.commonPrisoners[randomIndex].ID;
						prisonersForHire.Add(data.prisoners[0]);
						// Swaps the drawn entry down to prisonerCommonIndex and advances the
						// index, so it cannot be drawn again until it is redeemed or the pool
						// resets.
						var temp1 = data.commonPrisoners[prisonerCommonIndex];
						var temp2 = data.commonPrisoners[randomIndex];
						data.commonPrisoners[prisonerCommonIndex] = temp2;
						data.commonPrisoners[randomIndex] = temp1;
						prisonerCommonIndex += 1;
					}
					else{
                        // Special prisoners are added directly from the array rather than through
                        // the template.
                        randomIndex = Random.Range(prisonerIndex, data.prisoners.Length);
						prisonersForHire.Add(data.prisoners[randomIndex]);
						var temp3 = data.prisoners[prisonerIndex];
						var temp4 = data.prisoners[randomIndex];
						data.prisoners[prisonerIndex] = temp4;
						data.prisoners[randomIndex] = temp3;
						prisonerIndex += 1;
					}
				}
				for(var i1=0; i1<prisonersForHire.Count; i1++){
					Debug.Log(prisonersForHire[i1].inmateName);
				}
	}

		/// <summary>
		/// Guard counterpart of RedeemPrisonersForHire. It matches offers to pool entries by
		/// guardName and swaps matches back into the available ranges of data.commonGuards and
		/// data.guards.
		/// </summary>
		public virtual void RedeemGuardsForHire(){
			for(var i1=0; i1<guardsForHire.Count; i1++){
				for(var i2=0; i2<guardCommonIndex; i2++){
					if(guardsForHire[i1].guardName == data.commonGuards[i2].guardName){
						Debug.Log("Redeeming guard " + data.commonGuards[i2].guardName);
						var temp1 = data.commonGuards[guardCommonIndex - 1];
						var temp2 = data.commonGuards[i2];
						data.commonGuards[guardCommonIndex - 1] = temp2;
						data.commonGuards[i2] = temp1;
						guardCommonIndex -= 1;
					}
				}
				// Starts at 1 because slot 0 of data.guards is the template for common draws.
				for(var i3=1; i3<guardIndex; i3++){
					if(guardsForHire[i1].guardName == data.guards[i3].guardName){
						Debug.Log("Redeeming guard " + data.guards[i3].guardName);
						var temp3 = data.guards[guardIndex - 1];
						var temp4 = data.guards[i3];
						data.guards[guardIndex - 1] = temp4;
						data.guards[i3] = temp3;
						guardIndex -= 1;
					}
				}
			}
			guardsForHire.Clear();
		}

		/// <summary>
		/// Draws numNewGuards offers into guardsForHire with the same swap-to-index scheme as
		/// CreatePrisoners, then randomizes each new offer's stats and prices it.
		/// </summary>
		public virtual void CreateGuards(int numNewGuards){

			int randomIndex;

				// Resets an index whose available range can no longer hold numNewGuards draws;
				// data.guards resets to 1 to keep the template slot out of the pool.
				if(guardCommonIndex >= data.commonGuards.Length - numNewGuards) guardCommonIndex = 0;
				if(guardIndex >= data.guards.Length - numNewGuards) guardIndex = 1;
				for(var i=0; i<numNewGuards; i++){
					// About 80% of draws use the common pool, and every draw does while
					// totalGameTime is under 600.
					if (Random.value > 0.2f || totalGameTime < 600){
						randomIndex = Random.Range(guardCommonIndex, data.commonGuards.Length);
						data.guards[0].guardName = data.commonGuards[randomIndex].guardName;
						data.guards[0].ID = data.commonGuards[randomIndex].ID;
						guardsForHire.Add(data.guards[0]);
						var temp1 = data.commonGuards[guardCommonIndex];
						var temp2 = data.commonGuards[randomIndex];
						data.commonGuards[guardCommonIndex] = temp2;
						data.commonGuards[randomIndex] = temp1;
						guardCommonIndex += 1;
					}
					else{
						randomIndex = Random.Range(guardIndex, data.guards.Length);
						guardsForHire.Add(data.guards[randomIndex]);
						var temp3 = data.guards[guardIndex];
						var temp4 = data.guards[randomIndex];
						data.guards[guardIndex] = temp4;
						data.guards[randomIndex] = temp3;
						guardIndex += 1;
					}

					// Reads the offer just added, adjusts it and writes it back into the list, so
					// the randomized values are the ones the guard viewer shows and HireGuard
					// charges.
					var tempGuard2 = guardsForHire[guardsForHire.Count - 1];
					// Each base stat is moved by a random amount between minus and plus its own
					// modifier.
					tempGuard2.moveSpeedBase = tempGuard2.moveSpeedBase + Random.Range(-tempGuard2.moveSpeedModifier, tempGuard2.moveSpeedModifier);
					tempGuard2.healthBase = tempGuard2.healthBase + Random.Range(-tempGuard2.healthModifier, tempGuard2.healthModifier);
					tempGuard2.strengthBase = tempGuard2.strengthBase + Random.Range(-tempGuard2.strengthModifier, tempGuard2.strengthModifier);
					// The integer Random.Range excludes its upper bound, so the salary shifts by
					// 500 times a value from -5 to 4, that is from -2500 to +2000.
					tempGuard2.salary = tempGuard2.salary + 500 * Random.Range(-5, 5);
					// Grows the salary by 4% per floor upgrade and rounds down to a multiple of
					// 100. A salary of 5000 with two upgrades gives 5000 × 1.0816 = 5408, stored
					// as 5400.
					tempGuard2.adjustedSalary = Mathf.Floor((tempGuard2.salary * Mathf.Pow(1.04f, totalNumFloorUpgrades))/100)*100;
					guardsForHire[guardsForHire.Count - 1] = tempGuard2;
				}
				for(var i1=0; i1<guardsForHire.Count; i1++){
					Debug.Log(guardsForHire[i1].guardName);
				}
	}

		public virtual void SpawnPrisoner(){ SpawnPrisoner(false); }
		/// <summary>
		/// Creates a prisoner object at a fixed spawn point and adds it to the counts, floor 1 and
		/// prisonerList. When fromLoad is false, prisonersToSpawn must be non-empty: the object is
		/// initialized from the head of that queue and the head is removed. When fromLoad is true,
		/// the queue is untouched and no properties are passed in.
		/// </summary>
		public virtual void SpawnPrisoner(bool fromLoad){

			var newPrisoner = (GameObject)Instantiate(prisonerPrefab, new Vector3(-750,90,-10), Quaternion.identity);
			var prisonerScript = (Prisoner)newPrisoner.GetComponent(typeof(Prisoner));
			
			numPrisoners++;
			floor[1].numPrisoners++;
			
			if(!fromLoad){
				StartCoroutine(prisonerScript.InitializeProperties(prisonersToSpawn[0]));
				// A celebrity is also kept in celebrityPrisoner.
				if(prisonersToSpawn[0].isCelebrity == true){
					prisonerScript.isCelebrity = true;
					celebrityPrisoner = prisonerScript;
				}
				prisonersToSpawn.RemoveAt(0);
			}

			prisonerList.Add(prisonerScript);
		}

		public virtual void SpawnGuard(){ SpawnGuard(false); }
		/// <summary>
		/// Guard counterpart of SpawnPrisoner. When not loading, the queued guard's adjustedSalary
		/// is added to payroll as an int, dropping any fraction.
		/// </summary>
		public virtual void SpawnGuard(bool fromLoad){
		
			var newGuard= (GameObject)Instantiate(guardPrefab, new Vector3(-750,90,-15), Quaternion.identity);
			var guardScript = (Guard)newGuard.GetComponent(typeof(Guard));
			
			numGuards++;
			floor[1].numGuards++;

			if(!fromLoad){
				StartCoroutine(guardScript.InitializeProperties(guardsToSpawn[0]));
				payroll += (int)guardsToSpawn[0].adjustedSalary;
				guardsToSpawn.RemoveAt(0);
			}
			guardList.Add(guardScript);
			// Only guards whose ID is below 203 ring the door bell.
			if(guardScript.ID < 203) StartCoroutine(RingDoorBell());
		}

		public virtual void SpawnWarden(){
			StartCoroutine(SpawnWarden2());
		}

		/// <summary>
		/// Clears haveWarden, then waits 15 seconds if the game has run 15 seconds or less,
		/// otherwise 3, before showing the dead warden menu with its text.
		/// </summary>
		public virtual IEnumerator SpawnWarden2(){
			haveWarden = false;
			if(Time.time <= 15){
				yield return new WaitForSeconds(15);
			}
			else{
				yield return new WaitForSeconds(3);
			}
			deadWardenMessage.text = data.deadWardenText;
			EnableMenu("menuDeadWarden");
		}

		/// <summary>
		/// Promotes at most one prisoner per call. A random prisoner with leadership exactly 100
		/// becomes leader only if it is not one already, there are more than three floors, and the
		/// current leader count times 5 is below numFloors. With 11 floors, promotion happens at 0,
		/// 1 or 2 existing leaders (0, 5, 10 &lt; 11) but not at 3 (15), so at most three leaders.
		/// </summary>
		public virtual void CreateLeader(){
			var tempLeaders = new List<Prisoner>();
			int randomIndex;
			int numLeaders;
			
			for(var i=0; i<prisonerList.Count; i++){
				if(prisonerList[i].leadership == 100) tempLeaders.Add(prisonerList[i]);
			}
			if(tempLeaders.Count > 0){
				randomIndex = Random.Range(0, tempLeaders.Count);
				if(tempLeaders[randomIndex].isLeader == false && numFloors > 3){
					numLeaders = 0;
					for(var i1=0; i1<prisonerList.Count; i1++){
						if(prisonerList[i1].isLeader == true) numLeaders += 1;
					}
					if(numLeaders * 5 < numFloors) tempLeaders[randomIndex].MakeLeader(true);
				}
			}
		}
		
		//UI and Page Navigation

		public virtual void PeopleButton(){

			if(!menuHire){
				EnableMenu("menuHire");
			}
			else{
				DisableMenu();
			}
		}

		public virtual void ShopButton(){

			if(!menuPurchase){
				EnableMenu("menuPurchase");
			}
			else{
				DisableMenu();
			}
		}

		public virtual void InfoButton(){

			if(!menuParole){
				// CullParoleRequests runs before the menu opens, so any change it makes to
				// paroleRequest is in place when the list is shown.
				CullParoleRequests();
				EnableMenu("menuParole");
			}
			else{
				DisableMenu();
			}
		}
		
		public virtual void GameButton(){

			if(!menuGame){
				EnableMenu("menuGame");
			}
			else{
				DisableMenu();
			}
		}

	public virtual void GameCenterButton(){
		// While the tutorial is active this button does nothing, neither opening nor closing the
		// game services menu.
		if(!tutorialActive){
			if(!menuGooglePlay){
				EnableMenu("menuGooglePlay");
			}
			else{
				DisableMenu();
			}
		}
	}

	public virtual void ViewGooglePlayAchievements(){
		// When not signed in, this only starts authentication; achievements appear on a later
		// press once signed in.
		if(PlayGameServices.isSignedIn()) {
			Debug.Log("Attempting to show achievements...");
			PlayGameServices.showAchievements();
		}
		else{
			Debug.Log("Attempting to authenticate Google Play...");
			PlayGameServices.authenticate();
		}
	}

	public virtual void ViewGooglePlayLeaderboards(){
		// Same sign-in check as ViewGooglePlayAchievements, here for leaderboards.
		if(PlayGameServices.isSignedIn()) {
			Debug.Log("Attempting to show leaderboards...");
			PlayGameServices.showLeaderboards();
		}
		else{
			Debug.Log("Attempting to authenticate Google Play...");
			PlayGameServices.authenticate();
		}
	}

		public virtual void DebugButton(){
			if(!menuDebug){
				EnableMenu("menuDebug");
			}
			else{
				DisableMenu();
			}
		}

		public virtual void InspectorButton(){

			if(!menuProfile){
				EnableMenu("menuProfile");
			}
			else{
				DisableMenu();
			}
		}
		
		public virtual void ActionMenuUpgradeButton(){
		
			if(!menuUpgrade){
				EnableMenu("menuUpgrade");
			}
			else{
				DisableMenu();
			}
		}
		
		public virtual void ActionMenuDeselectButton(){
			
			// Only the profile and upgrade menus are closed here, but the selection is cleared
			// whatever menu is open.
			if(menuProfile || menuUpgrade){
				DisableMenu();
			}
	
			inputManager.ClearActiveSelection();
		}
	
		public virtual void ActionMenuButton1(){
		
			// Button 1 acts on the tag of the selected object. In a cell it selects the first
			// occupant; on a bench or bed it releases the occupant through the prisoner or guard
			// field already set for the current selection.
			if(activeSelection.tag == "Cell"){
				if(cell.prisoners.Count > 0){
					if(actionMenuSelection != 0){
						// Selecting slot n moves the marker to x = 116 + n × 106, so slots 0, 1
						// and 2 sit at 116, 222 and 328. Pressing the slot already selected does
						// nothing.
						actionMenuSelection = 0;
						prisonerObject = cell.prisoners[0];
						prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
						ShowInspectorPrisoner(true);
						// moves the selection marker of the action menu
						
						// 116 + actionMenuSelection 106
						var tempX = 116 + actionMenuSelection * 106;
						var tempPosition = actionMenuSelectedTransform.localPosition;
						tempPosition.x = tempX;
						actionMenuSelectedTransform.localPosition = tempPosition;
						
					}
				}

			}
			else if(activeSelection.tag == "WorkBench"){
					if(!workBench.isEmpty){
						prisoner.ReleasePrisonerFromWorkBench();
					}
			}

			else if(activeSelection.tag == "WeightBench"){
					if(!weightBench.isEmpty){
						prisoner.ReleasePrisonerFromWeightBench();
					}
			}
			
			else if(activeSelection.tag == "InfirmaryBed"){
					if(!infirmaryBed.isEmpty){
						// The occupant's tag decides whether the prisoner or the guard release
						// path runs.
						if(infirmaryBed.prisoner.tag == "Prisoner"){
							prisoner.ReleasePrisonerFromInfirmaryBed();
						}
						else{
							guard.ReleaseGuardFromInfirmaryBed();
						}
					}
			}
		}
	
		public virtual void ActionMenuButton2(){
		
			// Unlike button 1, buttons 2 and 3 read cell without checking activeSelection's tag.
			// They act only when the cell holds at least two or three prisoners.
			if(actionMenuSelection != 1){
				if(cell.prisoners.Count > 1){
					actionMenuSelection = 1;
					prisonerObject = cell.prisoners[1];
					prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
					ShowInspectorPrisoner(true);
					// moves the selection marker of the action menu
					                    
					// 116 + actionMenuSelection 106
					var tempX = 116 + actionMenuSelection * 106;
					var tempPosition = actionMenuSelectedTransform.localPosition;
					tempPosition.x = tempX;
					actionMenuSelectedTransform.localPosition = tempPosition;
				}
			}
		}

		public virtual void ActionMenuButton3(){

			if(actionMenuSelection != 2){
				if(cell.prisoners.Count > 2){
					actionMenuSelection = 2;
					prisonerObject = cell.prisoners[2];
					prisoner = (Prisoner)prisonerObject.GetComponent(typeof(Prisoner));
					ShowInspectorPrisoner(true);
					// moves the selection marker of the action menu
	
					// 116 + actionMenuSelection 106
					var tempX = 116 + actionMenuSelection * 106;
					var tempPosition = actionMenuSelectedTransform.localPosition;
					tempPosition.x = tempX;
					actionMenuSelectedTransform.localPosition = tempPosition;
				}
			}
		}
		
		/// <summary>
		/// Only sets up the confirmation; ConfirmButton fires the guard once confirmType is
		/// FireGuard.
		/// </summary>
		public virtual void ActionMenuFireGuard(){
		
			if(!menuConfirm){
				confirmMenuMessage.text = data.confirmFireGuardText;
				confirmType = ConfirmType.FireGuard;
				EnableMenu("menuConfirm");
			}
			else{
				DisableMenu();
			}
		}
		
		public virtual void ConfirmButton(){
			
			// Acts on the confirmType recorded by whichever handler opened the confirm menu; enum
			// values without a case do nothing.
			switch(confirmType){
				case ConfirmType.FireGuard :
					DisableMenu();
					guard.FireGuard();
					break;
				case ConfirmType.StartNewGame :
					DisableMenu();

					inputManager.ZeroMomentum();

					// Wipes the stored preferences and the save file, clears saveOnQuit, then
					// reloads the "game" scene.
					PreviewLabs.PlayerPrefs.Flush();
					PreviewLabs.PlayerPrefs.DeleteAll();
					// make sure the save file is completely cleared
					File.Delete(Application.persistentDataPath + "/PlayerPrefs.txt");
					Debug.Log("DELETED SAVE GAME...");
					saveOnQuit = false;
					Debug.Log("LOADING SCENE...");
					Application.LoadLevel("game");
					break;
	
	case ConfirmType.FlagNoSave :
					// Same wipe as StartNewGame, but the current scene keeps running.
					DisableMenu();
					
					PreviewLabs.PlayerPrefs.Flush();
					PreviewLabs.PlayerPrefs.DeleteAll();
					// make sure the save file is completely cleared
					File.Delete(Application.persistentDataPath + "/PlayerPrefs.txt");
					saveOnQuit = false;
					break;
					
				case ConfirmType.DisableTutorial :
					// Marks every tutorial complete and sets upgradeTimer 30 seconds ahead before
					// CompleteTutorial starts.
					DisableMenu();
					tutorialDisabled = true;
					introTutorialComplete = true;
					starsTutorialComplete = true;
					custodyTutorialComplete = true;
					moveFloorTutorialComplete = true;
					electricChairTutorialComplete = true;
					saveOnQuit = true;
					upgradeTimer = Time.time + 30.0f;
					StartCoroutine(CompleteTutorial());
					break;
			}
		}
		
		/// <summary>
		/// Sets PlayerRatedGame to 1, opens the store page, and after one second plays the cash
		/// sound and calls UpdateBux(3). It must be started with StartCoroutine, or the wait and
		/// reward never run.
		/// </summary>
		public virtual IEnumerator RateGameOK(){
			DisableMenu();
			PlayerPrefs.SetInt("PlayerRatedGame", 1);
			PlayerPrefs.Save();
			Application.OpenURL ("market://details?id=YOUR_APP_ID");
			yield return new WaitForSeconds(1);
			audio.PlayOneShot(cashSound);
			UpdateBux(3);
		}
		
		/// <summary>
		/// Sets the same rated flag as RateGameOK, without the store page or reward.
		/// </summary>
		public virtual void RateGameNever(){
			DisableMenu();
			PlayerPrefs.SetInt("PlayerRatedGame", 1);
			PlayerPrefs.Save();
		}

		public virtual void ActionMenuReleasePrisoner(){

			// Detaching also advances the tutorial, but only at step 15.
			guard.DetachPrisoner();
			
			if(tutorialActive){
				if(tutorialStep == 15){
					StartCoroutine(AdvanceTutorial());
				}
			}
		}

		public virtual void ActionMenuHostile(){

			// The instigation is counted both on this prisoner's rap sheet and in the milestone
			// total.
			prisoner.GoHostile(true);
			// use to set prisoner specific incident report status
			prisoner.rapSheet.numInstigations++;
			numInstigationsThisMilestone++;
		}
	
		public virtual void ActionMenuRoutine(){
			
			// Toggles between on and off. A prisoner with no routine is left unchanged, and the
			// button icon is not updated.
			if(prisoner.usingRoutine){
				prisoner.EnableRoutine(false);
				UpdateRoutineButton("off");
			}
			else if(prisoner.haveRoutine){
				prisoner.EnableRoutine(true);
				UpdateRoutineButton("on");
			}
		}
		
		public virtual void UpdateRoutineButton(string thisState){
		
			// All sprite states get the same sprite, so the button looks the same when pressed or
			// disabled. A string other than the three cases changes nothing.
			switch(thisState){
				case "none" :
					routineButtonIcon.spriteName = "noroutine_button";
					actionMenuButtonRoutineImage.normalSprite = "noroutine_button";
					actionMenuButtonRoutineImage.pressedSprite = "noroutine_button";
					actionMenuButtonRoutineImage.disabledSprite = "noroutine_button";
					break;
				case "on" :
					routineButtonIcon.spriteName = "routine_button";
					actionMenuButtonRoutineImage.normalSprite = "routine_button";
					actionMenuButtonRoutineImage.pressedSprite = "routine_button";
					actionMenuButtonRoutineImage.disabledSprite = "routine_button";
					break;
				case "off" :
					routineButtonIcon.spriteName = "offroutine_button";
					actionMenuButtonRoutineImage.normalSprite = "offroutine_button";
					actionMenuButtonRoutineImage.pressedSprite = "offroutine_button";
					actionMenuButtonRoutineImage.disabledSprite = "offroutine_button";
					break;
			}
		}

		public virtual void ScrollViewCancelButton(){			

			// When the rap sheet is open, the prisoner inspector is hidden before the menu closes.
			if(menuRapSheet){
				ShowInspectorPrisoner(false);
			}
			
			DisableMenu();
		}
		
		public virtual void ParoleRequest0_Button(){
		
			// Button k shows paroleRequest[Count - 1 - k], so button 0 is the most recently added
			// request; each button needs at least k + 1 requests in the list.
			ViewParoleRequest(paroleRequest.Count - 1);
		}

		public virtual void ParoleRequest1_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 2);
		}

		public virtual void ParoleRequest2_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 3);
		}

		public virtual void ParoleRequest3_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 4);
		}

		public virtual void ParoleRequest4_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 5);
		}

		public virtual void ParoleRequest5_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 6);
		}

		public virtual void ParoleRequest6_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 7);
		}

		public virtual void ParoleRequest7_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 8);
		}

		public virtual void ParoleRequest8_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 9);
		}

		public virtual void ParoleRequest9_Button(){
		
			ViewParoleRequest(paroleRequest.Count - 10);
		}
		
		/// <summary>
		/// Makes the request active and computes it, deselects the prisoner and clears input
		/// selection. It then fills the inspector from that prisoner before opening the rap sheet
		/// menu.
		/// </summary>
		public virtual void ViewParoleRequest(int thisRequest){
			
			activeParoleRequest = thisRequest;
			CalculateParoleRequest(thisRequest);
			
			paroleRequest[thisRequest].ToggleActiveSelection(false);
			inputManager.ClearActiveSelection();
			
			prisoner = paroleRequest[thisRequest];
		
			ShowInspectorPrisoner(true);


			// The health bar is 80 units wide at full, so a healthBar of 0.5 gives a scale of 40.
			float tempX = 80.0f * prisoner.healthBar.healthBar;
			var tempScale = inspectorHealthBar.localScale;
			tempScale.x = tempX;
			inspectorHealthBar.localScale = tempScale;

			// Energy, strength and conduct scale their bars by the raw stat value, and a stat at
			// 245 or above also shows its max marker.
			float tempFraction = prisoner.energy;
			tempScale = inspectorPrisonerEnergyBarFull.localScale;
			tempScale.x = tempFraction;
			inspectorPrisonerEnergyBarFull.localScale = tempScale;

			tempFraction = prisoner.strength;
			tempScale = inspectorPrisonerStrengthBarFull.localScale;
			tempScale.x = tempFraction;
			inspectorPrisonerStrengthBarFull.localScale = tempScale;

			if(prisoner.strength < 245) inspectorPrisonerStrengthBarMaxFull.SetActive(false);
			else inspectorPrisonerStrengthBarMaxFull.SetActive(true);
			
			if(prisoner.energy < 245) inspectorPrisonerEnergyBarMaxFull.SetActive(false);
			else inspectorPrisonerEnergyBarMaxFull.SetActive(true);

			if(prisoner.conduct < 245) inspectorPrisonerConductBarMaxFull.SetActive(false);
			else inspectorPrisonerConductBarMaxFull.SetActive(true);

			tempFraction = prisoner.conduct;
			tempScale = inspectorPrisonerConductBarFull.localScale;
			tempScale.x = tempFraction;
			inspectorPrisonerConductBarFull.localScale = tempScale;
			
			if(floorLevelingUnlocked){
				// The minimum strength bar is updated only when floor leveling is unlocked.
				tempFraction = prisoner.minStrength;
				tempScale = inspectorPrisonerStrengthBarMin.localScale;
				tempScale.x = tempFraction;
				inspectorPrisonerStrengthBarMin.localScale = tempScale;
			}
			
			// The routine icon is shown when the prisoner is not using a routine and hidden when
			// it is.
			if(prisoner.usingRoutine){
				if(inspectorRoutineIcon.activeSelf) inspectorRoutineIcon.SetActive(false);
			}
			else{
				if(!inspectorRoutineIcon.activeSelf) inspectorRoutineIcon.SetActive(true);
			}

			if(prisoner.isLeader){
				if(!inspectorLeaderIcon.activeSelf) inspectorLeaderIcon.SetActive(true);
			}
			else{
				if(inspectorLeaderIcon.activeSelf) inspectorLeaderIcon.SetActive(false);
			}
			
			// A stat below 1 hides its bar entirely instead of drawing a near-zero one.
			if(prisoner.energy < 1)NGUITools.SetActive(inspectorPrisonerEnergyBarFull.gameObject, false);
			else NGUITools.SetActive(inspectorPrisonerEnergyBarFull.gameObject, true);
			
			
			if(prisoner.conduct < 1)NGUITools.SetActive(inspectorPrisonerConductBarFull.gameObject, false);
			else NGUITools.SetActive(inspectorPrisonerConductBarFull.gameObject, true);
			
			EnableMenu("menuRapSheet");
		}
				
		/// <summary>
		/// Refreshes the counts and the scroll view. Call it after changing either for-hire list.
		/// </summary>
		public virtual void UpdateHireMenu(){
			hireMenuPrisonersAvailable.text = prisonersForHire.Count.ToString();
			hireMenuGuardsAvailable.text = guardsForHire.Count.ToString();
			
			panelScrollView.Refresh();
		}
		
		/// <summary>
		/// Hiring a prisoner costs nothing. The first offer moves to prisonersToSpawn and
		/// prisonerSpawnTimer is set two seconds ahead; with no offers, the denied sound plays.
		/// </summary>
		public virtual IEnumerator GetPrisoner(){

			if(prisonersForHire.Count > 0){
				prisonersToSpawn.Add(prisonersForHire[0]);
				prisonerSpawnTimer = Time.time + 2.0f;
				prisonersForHire.RemoveAt(0);
					
				UpdateHireMenu();
				
				// At tutorial step 1 the tutorial advances, the menu closes, and five seconds
				// later it advances again. Otherwise the affinity tutorial starts once any
				// prisoner exists, unless it is complete or tutorials are disabled.
				if(tutorialActive && tutorialStep == 1){
					StartCoroutine(AdvanceTutorial());
					DisableMenu();
					yield return new WaitForSeconds(5);
					StartCoroutine(AdvanceTutorial());
				}
				else if(numPrisoners>0 && !prisonerAffinityTutorialComplete && !tutorialDisabled){
					PrisonerAffinityTutorial();
				}
			}
			else{
				audio.PlayOneShot(deniedSound);
			}
		}
		
		/// <summary>
		/// Opens the guard viewer only when there are offers.
		/// </summary>
		public virtual void ViewGuards(){
		
			if(guardsForHire.Count > 0){
				EnableMenu("menuViewGuard");
			}
			else{
				audio.PlayOneShot(deniedSound);
			}
		}
		
		/// <summary>
		/// An index at or past the number of offers shows the message instead of guard details.
		/// </summary>
		public virtual void UpdateViewGuardsMenu(int index){
		
			if(index < guardsForHire.Count){
				NGUITools.SetActive(viewGuardMessage.gameObject, false);
				NGUITools.SetActive(viewGuardContent, true);
				
				viewGuardName.text = guardsForHire[index].guardName;
				
				// Salaries of a million or more are shown in thousands with a K, so 2,345,600
				// becomes 2345.6, rounded to "$2,346K".
				if(guardsForHire[index].adjustedSalary < 1000000){
					viewGuardSalary.text = "$" + guardsForHire[index].adjustedSalary.ToString("n0");
				}
				else{
					viewGuardSalary.text = "$" + Mathf.Round(guardsForHire[index].adjustedSalary / 1000).ToString("n0") + "K";
				}
				
				// The resume text is looked up by the key GUARD_RESUME_ followed by the guard's
				// ID.
				viewGuardNotes.text = data.textManager.GetText("GUARD_RESUME_" + guardsForHire[index].ID);
				
				// Each bar's width is the base stat times 0.88.
				float tempFraction = guardsForHire[index].healthBase * 0.88f;
				var tempScale = viewGuardHealthBarFull.localScale;
				tempScale.x = tempFraction;
				viewGuardHealthBarFull.localScale = tempScale;

				tempFraction = guardsForHire[index].strengthBase * 0.88f;
				tempScale = viewGuardStrengthBarFull.localScale;
				tempScale.x = tempFraction;
				viewGuardStrengthBarFull.localScale = tempScale;

				tempFraction = guardsForHire[index].moveSpeedBase * 0.88f;
				tempScale = viewGuardSpeedBarFull.localScale;
				tempScale.x = tempFraction;
				viewGuardSpeedBarFull.localScale = tempScale;
			}
			else{
				NGUITools.SetActive(viewGuardMessage.gameObject, true);
				NGUITools.SetActive(viewGuardContent, false);
			}
		}
		
		public virtual void ViewGuardsForward(){

			// Wraps back to 0 after the last offer.
			viewGuardIndex++;
			if(viewGuardIndex == guardsForHire.Count) viewGuardIndex = 0;
		
			UpdateViewGuardsMenu(viewGuardIndex);
		}
		
		public virtual void ViewGuardsBack(){

			viewGuardIndex--;
			// Wraps to the last guard, and to 0 when the list is empty, which
			// UpdateViewGuardsMenu shows as the message view.
			if(viewGuardIndex < 0) viewGuardIndex = guardsForHire.Count - 1;
			if(viewGuardIndex < 0) viewGuardIndex = 0;
			
			UpdateViewGuardsMenu(viewGuardIndex);
		}
		
		/// <summary>
		/// Requires a valid viewGuardIndex into a non-empty guardsForHire. If money covers
		/// adjustedSalary, the salary is charged and the guard is queued, with guardSpawnTimer set
		/// two seconds ahead, and removed from offers. Otherwise the denied sound plays.
		/// </summary>
		public virtual void HireGuard(){

			if(guardsForHire[viewGuardIndex].adjustedSalary <= money){
				UpdateMoney(-guardsForHire[viewGuardIndex].adjustedSalary);
				audio.PlayOneShot(cashSound);
				guardsToSpawn.Add(guardsForHire[viewGuardIndex]);
				guardSpawnTimer = Time.time + 2.0f;
				guardsForHire.RemoveAt(viewGuardIndex);
				// Clamps the index to the shortened list, and to 0 when the list is now empty,
				// which the viewer shows as the message.
				if(viewGuardIndex > guardsForHire.Count - 1) viewGuardIndex = guardsForHire.Count - 1;
				if(viewGuardIndex < 0) viewGuardIndex = 0;
				UpdateViewGuardsMenu(viewGuardIndex);
			}
			else{
				audio.PlayOneShot(deniedSound);
			}
		}
}
