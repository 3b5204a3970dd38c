/*
 * Runs timed prison events, rotating upgrade sales, parole verdicts, chat bubbles and small money
 * and message helpers for the game manager. StartEvent begins the event held in activeEvent and
 * either sets a deadline in completeEventTimer or starts CompleteEvent at once; CompleteEvent sets
 * the result flag and text, pays rewards and schedules the next event in eventTimer. For parole,
 * CreateParoleRequest queues a prisoner in paroleRequest, and CalculateParoleRequest must run for
 * an index before CompleteParoleRequest, because it sets the correctVerdict that
 * CompleteParoleRequest compares the player's verdict against. Sales depend on each halved price
 * being flagged onSale, so CreateUpgrades can double it back before choosing new ones.
 * CreateChatBubble picks a speaker, and EnableChatBubble shows and blinks the bubble.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Event types either end after a deadline in completeEventTimer (Celebrity, and Execution
	/// before the super event is unlocked), are driven by the inspector or governor (Inspection,
	/// super Execution), or finish straight away through CompleteEvent (Crowded, Badass, Trade,
	/// Free).
	/// </summary>
	public void StartEvent () {
		activeEventInProgress = true;
		// Infinity means no deadline; only the cases below that set a time give the event an end
		// time.
		completeEventTimer = Mathf.Infinity;
		switch (activeEvent.eventType) {
			case EnumEventType.Celebrity:
				CreatePrisoners(1);
				// The new prisoner is read from the end of prisonersForHire, so this relies on
				// CreatePrisoners appending there; the edited copy is written back so the change
				// holds even if PrisonerClass is a struct.
				PrisonerClass tempCelebrity = prisonersForHire[prisonersForHire.Count - 1];
				tempCelebrity.isCelebrity = true;
				prisonersForHire[prisonersForHire.Count - 1] = tempCelebrity;
				prisonersToSpawn.Add(prisonersForHire[prisonersForHire.Count - 1]);
				// The celebrity leaves the hire pool and waits in the spawn queue.
				prisonersForHire.RemoveAt(prisonersForHire.Count - 1);

				prisonerSpawnTimer = Time.time; //get current time, and let some time pass before spawning prisoners
				completeEventTimer = Time.time + 90;
				// CompleteEvent passes the celebrity event only if this counter is still zero, so
				// any damage recorded during the 90 seconds fails it.
				numCelebrityDamageThisMilestone = 0;
				break;

			case EnumEventType.Inspection:
				inspector.BeginInspection();
				break;

			case EnumEventType.Execution:
				executionEventSuccessful = false;
				// Once the super event is unlocked no deadline is set and completeEventTimer stays
				// infinite; the governor visit then drives the event.
				if (!superExecutionEventUnlocked) {
					completeEventTimer = Time.time + 120;
				} else {
					governor.BeginGovernorVisit();
					ReportAchievement("012", 100);
				}

				break;

			case EnumEventType.Crowded:
				// Only the count is kept, so the loop below moves exactly numValue1 prisoners,
				// taken from the front of the list rather than from the new entries.
				int tempNum = prisonersForHire.Count;
				CreatePrisoners((int)activeEvent.numValue1);

				// Example: 3 prisoners for hire and numValue1 of 5 gives 8; the loop moves index 0
				// five times and stops when 3 are left.
				for (; prisonersForHire.Count > tempNum; prisonersForHire.RemoveAt(0)) {
					prisonersToSpawn.Add(prisonersForHire[0]);
					prisonerSpawnTimer = Time.time; //get current time, and let some time pass before spawning prisoners
				}
				StartCoroutine(CompleteEvent());
				break;

			case EnumEventType.Badass :
				// Entries before prisonerBadassIndex have been used in this cycle; when all are
				// used the index wraps to 0 and the cycle starts over.
				if (prisonerBadassIndex >= data.badassPrisoners.Length) prisonerBadassIndex = 0;
				// The integer Random.Range excludes its maximum, so the pick comes only from the
				// unused tail, from prisonerBadassIndex to the last entry.
				int tempBadass = Random.Range(prisonerBadassIndex, data.badassPrisoners.Length);
				prisonersToSpawn.Add(data.badassPrisoners[tempBadass]);

				//shuffle badasses
				PrisonerClass tempPrisoner = data.badassPrisoners[prisonerBadassIndex]; //hold current object
				// Swapping the pick into the index slot and advancing is a partial shuffle, so no
				// badass repeats until all have appeared; e.g. length 4, index 1, pick 3 swaps
				// entries 1 and 3 and the index becomes 2.
				data.badassPrisoners[prisonerBadassIndex] = data.badassPrisoners[tempBadass]; //replace current object w new one
				data.badassPrisoners[tempBadass] = tempPrisoner; //replace new object w current
				prisonerBadassIndex++;

				StartCoroutine(CompleteEvent());
				break;

			// Trade and Free have no start-up work; their effects happen in CompleteEvent.
			case EnumEventType.Trade:
				StartCoroutine(CompleteEvent());
				break;

			case EnumEventType.Free:
				StartCoroutine(CompleteEvent());
				break;
		}
	}

	/// <summary>
	/// Must be run with StartCoroutine, since a killed inspector makes it wait 5 seconds before
	/// finishing. Each case sets activeEventComplete, and the reward check at the end reads that
	/// flag.
	/// </summary>
	public IEnumerator CompleteEvent () {
		activeEventInProgress = false;
		// The integer Random.Range gives 0 to 29, so the next event starts 160 to 189 seconds from
		// now.
		eventTimer = Time.time + 160 + Random.Range(0, 30); //set a new time to begin the next event
		switch (activeEvent.eventType) {
			case EnumEventType.Celebrity:	
				if (numCelebrityDamageThisMilestone == 0) {
					activeEventComplete = true;
					activeEventText = data.eventCelebrityTextPassed;
					// Each celebrity kept safe adds 10 to the reported progress, e.g. the third
					// reports 30; after ten, nothing more is reported.
					numCelebritiesKeptSafe++;
					//check for achievements
					if (numCelebritiesKeptSafe <= 10) ReportAchievement("023", numCelebritiesKeptSafe * 10);

				}
				else {
					activeEventComplete = false;
					activeEventText = data.eventCelebrityTextFailed;
				}

				// The menu opens whether the celebrity event passed or failed.
				EnableMenu("menuEventComplete");

				//either way, remove celebrity status
				if (celebrityPrisoner) celebrityPrisoner.isCelebrity = false;
				break;

			case EnumEventType.Inspection:
				// There are three outcomes: passed, inspector killed (complete, with escalating
				// text), or failed.
				if (inspector.passedInspection) {
					activeEventComplete = true;
					activeEventText = data.eventInspectionTextPassed;

					//check for achievements
					for (int i = 0; i < inspector.floors.Count; i++) {
						// Every floor entry equal to 20 reports the achievement, so repeats report
						// it again.
						if (inspector.floors[i] == 20) ReportAchievement("026", 100);
					}

					// The total is raised before CheckForAchievement021 runs.
					numTotalInspections++;
					CheckForAchievement021();
				}
				else if (inspector.dead) {
					// Kills are counted only while haveWardensQuarters is true; without it the
					// counter never rises and the text stays at the first level.
					if (haveWardensQuarters) numInspectorsKilled++;

					// The 5 second pause comes before the inspector is set inactive and the menu
					// opens.
					yield return new WaitForSeconds(5);
					inspector.state = State.Inactive;
					activeEventComplete = true;
					// The text gets harsher with the kill count. The fourth kill also sets the
					// reward to 0, so the reward check at the end of this method does not report
					// for that event.
					switch (numInspectorsKilled) {
						case 0: activeEventText = data.eventInspectionTextDead1; break;
						case 1: activeEventText = data.eventInspectionTextDead1; break;
						case 2: activeEventText = data.eventInspectionTextDead2; break;
						case 3: activeEventText = data.eventInspectionTextDead3; break;
						case 4: 
							activeEventText = data.eventInspectionTextDead4;

							activeEvent.reward = 0;

							ReportAchievement("013", 100);
							break;
						default: activeEventText = data.eventInspectionTextDead5; break;
					}
				}
				else {
					activeEventComplete = false;
					activeEventText = data.eventInspectionTextFailed;
				}

				EnableMenu("menuEventComplete");
				break;

			case EnumEventType.Execution:
				// StartEvent clears executionEventSuccessful, so it reads true here only if
				// something set it during the event.
				if (executionEventSuccessful) {
					activeEventComplete = true;
					activeEventText = data.eventExecutionTextAfterPass;
					numSuccessfulExecutionEvents++;
					//check for achievements
					if (numSuccessfulExecutionEvents <= 10) ReportAchievement("022", numSuccessfulExecutionEvents * 10);

				}

				else {
					activeEventComplete = false;
					activeEventText = data.eventExecutionTextAfterFail;
				}

				EnableMenu("menuEventComplete");

				break;

			case EnumEventType.Trade:
				activeEventComplete = true;

				// Trade and the cases below show no result menu; they only play the cash sound and
				// settle the money.
				audio.PlayOneShot(cashSound);

				// A trade costs numValue1 in money and pays the reward in bux; a cost above
				// 1,000,000 also reports an achievement.
				UpdateMoney(-activeEvent.numValue1);
				UpdateBux(activeEvent.reward);
				if (activeEvent.numValue1 > 1000000) ReportAchievement("025", 100);
				break;

			case EnumEventType.Free:
			case EnumEventType.Badass:
			case EnumEventType.Crowded:
				// These three always succeed and only pay the reward.
				activeEventComplete = true;

				audio.PlayOneShot(cashSound);

				UpdateBux(activeEvent.reward);
				break;

		}
		// Reported only when the event counts as complete and its reward is at least 5.
		if (activeEventComplete && activeEvent.reward >= 5) ReportAchievement("010", 100);
	}

	//UI METHODS
	public void CreateInitialUpgrades () {
		// Halves four fixed items and flags them onSale. CreateUpgrades later doubles every
		// flagged price to undo the sale, so each halving must keep its flag; e.g. 100 becomes 50
		// and later 100 again.
		data.upgrades[0].onSale = true;
		data.upgrades[0].price = data.upgrades[0].price * 0.5f;
		data.upgrades[2].onSale = true;
		data.upgrades[2].price = data.upgrades[2].price * 0.5f;
		data.upgrades[5].onSale = true;
		data.upgrades[5].price = data.upgrades[5].price * 0.5f;
		data.upgrades[9].onSale = true;
		data.upgrades[9].price = data.upgrades[9].price * 0.5f;
	}

	/// <summary>
	/// Undoes the last round of sales, then puts four random applicable items on sale, plus items
	/// 13 and 14 when floor leveling is unlocked.
	/// </summary>
	public void CreateUpgrades () {
		//first take off any sales on existing sale items
		int counter = 0;
		for (int i = 0; i < data.upgrades.Length; i++) {
			if (data.upgrades[i].onSale) {
				data.upgrades[i].onSale = false;
				// Doubling brings back the price from before the sale only because every halving
				// in this file also sets onSale.
				data.upgrades[i].price = data.upgrades[i].price * 2;
			}
		}

		// Applicability is refreshed before picking, so items marked notApplicable are never
		// chosen.
		UpdateUpgradeApplicability();

		//put some new items on sale
		while (counter < 4) {
			// With an integer range the pick is 0 to Length-3, leaving out the last two items. The
			// loop runs until four different items are marked, so that range must hold at least
			// four items that are applicable and not already on sale.
			int rand = Random.Range(0, data.upgrades.Length - 2);
			if (!data.upgrades[rand].onSale && !data.upgrades[rand].notApplicable) {
				data.upgrades[rand].onSale = true;
				data.upgrades[rand].price = data.upgrades[rand].price * 0.5f;
				counter++;
			}
		}

		if (floorLevelingUnlocked) {
			data.upgrades[13].onSale = true;
			data.upgrades[13].price = data.upgrades[13].price * 0.5f;

			data.upgrades[14].onSale = true;
			data.upgrades[14].price = data.upgrades[14].price * 0.5f;
		}
	}

	/// <summary>
	/// Each follow-up upgrade can be bought only while its base upgrade has strictly more levels;
	/// e.g. items 5 and 6 both at 2 makes 6 unavailable, and buying 5 up to 3 makes it available.
	/// Items 12 to 14 follow unlock flags; other items keep their current flag.
	/// </summary>
	public void UpdateUpgradeApplicability () {
	//check to see if pipes maxed and boilers not
		if (data.upgrades[5].numUpgrades > data.upgrades[6].numUpgrades) {
			data.upgrades[6].notApplicable = false;
		} else {
			data.upgrades[6].notApplicable = true;
		}

		//check to see if one-way mirror maxed and camera not
		if (data.upgrades[7].numUpgrades > data.upgrades[8].numUpgrades) {
			data.upgrades[8].notApplicable = false;
		} else {
			data.upgrades[8].notApplicable = true;
		}

		//check to see if bed maxed and plank not
		if (data.upgrades[9].numUpgrades > data.upgrades[10].numUpgrades) {
			data.upgrades[10].notApplicable = false;
		} else {
			data.upgrades[10].notApplicable = true;
		}

		//check to see if plank maxed and pad not
		if (data.upgrades[10].numUpgrades > data.upgrades[11].numUpgrades) {
			data.upgrades[11].notApplicable = false;
		} else {
			data.upgrades[11].notApplicable = true;
		}

		//check to see if security camera event has happened, and if camera already upgraded
		if (securityCamerasUnlocked) data.upgrades[12].notApplicable = false; else data.upgrades[12].notApplicable = true;

		//check to see if elevators are locked, and if floor leveling is purchased
		if (floorLevelingUnlocked) {
			data.upgrades[13].notApplicable = false;
			data.upgrades[14].notApplicable = false;
		}
		else {
			data.upgrades[13].notApplicable = true;
			data.upgrades[14].notApplicable = true;
		}
	}
	
	public void UpdatePurchaseMenu () {
		// NGUI does not check static widgets for movement, so this is turned off while the price
		// labels and stars are changed and turned back on at the end.
		panelScrollView.widgetsAreStatic = false;
		//update upgrade applicabilities
		UpdateUpgradeApplicability();
		
		// The icon, price and lock arrays are indexed in step with data.upgrades and must be at
		// least as long.
		for (int i = 0; i < data.upgrades.Length; i++) {
			//on sale items
			if (data.upgrades[i].onSale) NGUITools.SetActive(purchaseSaleIcon[i], true);
			else NGUITools.SetActive(purchaseSaleIcon[i], false);
			
			//upgrade star state
			if (!data.upgrades[i].notApplicable) {
				NGUITools.SetActive(purchaseStarIcon[i], true);
				NGUITools.SetActive(purchasePrice[i].gameObject, true);
				purchasePrice[i].text = data.upgrades[i].price.ToString();
				NGUITools.SetActive(purchaseLocked[i], false);
				
				//set the star next to the new price
				float tempStarPosition = -70 + purchasePrice[i].relativeSize.x * 28;
				Vector3 tempPosition = purchaseStarIcon[i].transform.localPosition;
				tempPosition.x = tempStarPosition;
				purchaseStarIcon[i].transform.localPosition = tempPosition;
				
			} else {
				NGUITools.SetActive(purchaseStarIcon[i], false);
				NGUITools.SetActive(purchasePrice[i].gameObject, false);
				NGUITools.SetActive(purchaseLocked[i], true);
			}
			
		}
		
		panelScrollView.widgetsAreStatic = true;
	}
	
	/// <summary>
	/// Draws random prisoners until four are found on neither the request nor the history list, and
	/// keeps the one with the lowest maxStrength. prisonerList must hold at least one such prisoner
	/// for the loop to end.
	/// </summary>
	public void CreateParoleRequest () {
		Prisoner tempPrisoner;
		int tempInt;
		
		//Create a parole request!
		tempPrisoner = null;
		// Starting at 260 means a prisoner with a higher maxStrength is never picked; if all four
		// samples are above it, tempPrisoner stays null. With <=, a later sample wins a tie.
		float lowestMaxStrength = 260.0f;
		
		int cycleCount = 0;
		while (cycleCount < 4) { //look four times and take the lowest max strength from them
			tempInt = Random.Range(0, prisonerList.Count);
			if (!prisonerList[tempInt].onParoleRequestList 
			&& !prisonerList[tempInt].onParoleRequestHistoryList) {
				cycleCount++;
				if (prisonerList[tempInt].maxStrength <= lowestMaxStrength) {
					tempPrisoner = prisonerList[tempInt];
					lowestMaxStrength = prisonerList[tempInt].maxStrength;
				}
			} 
		}

		if (tempPrisoner) {
			paroleRequest.Add(tempPrisoner);
			tempPrisoner.onParoleRequestList = true;
			
			// More than ten requests forces a decision on the oldest: the list is cleaned of
			// destroyed prisoners, the verdict is calculated for index 0 first so correctVerdict
			// matches it, and then parole is denied.
			if (paroleRequest.Count > 10) {
				CullParoleRequests();
				CalculateParoleRequest(0);
				CompleteParoleRequest(0, false);
			}
			
			Debug.Log("Created parole request...");
		}

		else Debug.Log("Parole request was null.");
	}

	/// <summary>
	/// Unity objects that have been destroyed compare as false; stepping i back after RemoveAt
	/// makes sure the entry that moves into slot i is checked too.
	/// </summary>
	public void CullParoleRequests () {
		//first clear out null, now removed prisoners
		for (int i = 0; i < paroleRequest.Count; i++) {
			if (!paroleRequest[i]) {
				paroleRequest.RemoveAt(i);
				i--;
			}
		}
		for (int i = 0; i < paroleRequestHistory.Count; i++) {
			if (!paroleRequestHistory[i]) {
				paroleRequestHistory.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// The deserved time is a base value taken from the prisoner's ID (IDs not listed give 0), plus
	/// 2 per instigation and 20 per murder. Granting is the correct verdict only when prisonTime is
	/// strictly greater.
	/// </summary>
	public void CalculateParoleRequest (int thisIndex) {
		float prisonTimePossibilities = 0;

		//calculate prisonTimePossibilities
		switch (paroleRequest[thisIndex].ID) {
			case 0:
				prisonTimePossibilities = 5;
				break;
			case 1:
			case 111:
				prisonTimePossibilities = 15;
				break;
			case 3:
				prisonTimePossibilities = 30;
				break;
			case 4:
			case 5:
				prisonTimePossibilities = 1000;
				break;
			case 6:
			case 209:
				prisonTimePossibilities = 80;
				break;
			case 7:
				prisonTimePossibilities = 30;
				break;
			case 8:
				prisonTimePossibilities = 40;
				break;
			case 9:
				prisonTimePossibilities = 25;
				break;
			case 10:
				prisonTimePossibilities = 60;
				break;
			case 11:
				prisonTimePossibilities = 25;
				break;
			case 12:
				prisonTimePossibilities = 35;
				break;
			case 13:
				prisonTimePossibilities = 35;
				break;
			case 14:
				prisonTimePossibilities = 25;
				break;
			case 15:
				prisonTimePossibilities = 20;
				break;
			case 16:
				prisonTimePossibilities = 50;
				break;
			case 17:
				prisonTimePossibilities = 20;
				break;
			case 18:
				prisonTimePossibilities = 15;
				break;
			case 19:
				prisonTimePossibilities = 40;
				break;
			case 20:
				prisonTimePossibilities = 5;
				break;
			case 21:
				prisonTimePossibilities = 15;
				break;
			case 22:
				prisonTimePossibilities = 25;
				break;
			case 23:
				prisonTimePossibilities = 30;
				break;
			case 24:
				prisonTimePossibilities = 20;
				break;
			case 2:
			case 25:
			case 26:
			case 210:
				prisonTimePossibilities = 100;
				break;
			case 27:
			case 28:
				prisonTimePossibilities = 25;
				break;
			case 29:
				prisonTimePossibilities = 15;
				break;
			case 30:
				prisonTimePossibilities = 45;
				break;
			case 31:
				prisonTimePossibilities = 55;
				break;
			case 32:
				prisonTimePossibilities = 20;
				break;
			case 33:
				prisonTimePossibilities = 15;
				break;
			case 34:
				prisonTimePossibilities = 5;
				break;
			case 35:
				prisonTimePossibilities = 35;
				break;
			case 101:
				prisonTimePossibilities = 5;
				break;
			case 102:
				prisonTimePossibilities = 120;
				break;
			case 103:
				prisonTimePossibilities = 75;
				break;
			case 104:
				prisonTimePossibilities = 110;
				break;
			case 105:
				prisonTimePossibilities = 25;
				break;
			case 106:
				prisonTimePossibilities = 5;
				break;
			case 107:
				prisonTimePossibilities = 0;
				break;
			case 108:
				prisonTimePossibilities = 120;
				break;
			case 109:
				prisonTimePossibilities = 90;
				break;
			case 110:
				prisonTimePossibilities = 45;
				break;
			case 200:
				prisonTimePossibilities = 25;
				break;
			case 201:
				prisonTimePossibilities = 2;
				break;
			case 202:
				prisonTimePossibilities = 30;
				break;
			case 203:
				prisonTimePossibilities = 15;
				break;
			case 204:
				prisonTimePossibilities = 20;
				break;
			case 205:
				prisonTimePossibilities = 80;
				break;
			case 206:
				prisonTimePossibilities = 30;
				break;
			case 207:
				prisonTimePossibilities = 20;
				break;
			case 208:
				prisonTimePossibilities = 280;
				break;
			case 211:
				prisonTimePossibilities = 240;
				break;
		}

		//2 for each instigation
		prisonTimePossibilities += paroleRequest[thisIndex].rapSheet.numInstigations * 2;

		//20 for each murder
		prisonTimePossibilities += paroleRequest[thisIndex].rapSheet.numMurders * 20;

		if (paroleRequest[thisIndex].prisonTime > prisonTimePossibilities) {
			correctVerdict = true;
			// The remark is chosen here together with correctVerdict, so both describe the same
			// request.
			activeParoleRequestRemark = paroleRequest[thisIndex].rapSheet.paroleRemarkGrant;
		}

		else {
			correctVerdict = false;
			activeParoleRequestRemark = paroleRequest[thisIndex].rapSheet.paroleRemarkDeny;
		}
	}

	/// <summary>
	/// Compares verdict with the correctVerdict from the latest CalculateParoleRequest, which must
	/// have been run for this same index. A grant paroles the prisoner whether it was right or
	/// wrong; activeParoleComplete is true only for a correct grant.
	/// </summary>
	public void CompleteParoleRequest (int thisIndex, bool verdict) {
		//grant parole
		if (verdict) {
			if (verdict == correctVerdict) { //correct verdict
				activeParoleComplete = true;
				activeEventText = data.paroleTextGrantGood;

				StartCoroutine(paroleRequest[thisIndex].ParolePrisoner());

				numCorrectParoleGranted++;
				if (numCorrectParoleGranted <= 10) ReportAchievement("006", numCorrectParoleGranted * 10);
			} else {
				activeParoleComplete = false;
				activeEventText = data.paroleTextGrantBad;
				StartCoroutine(paroleRequest[thisIndex].ParolePrisoner());
			}
		} 

		//deny parole
		else {
			if (verdict == correctVerdict) {
				activeParoleComplete = false;
				activeEventText = data.paroleTextDenyGood;
			} else {
				activeParoleComplete = false;
				activeEventText = data.paroleTextDenyBad;

				//make them know you were wrong by reducing max conduct
				if (paroleRequest[thisIndex].maxConduct > 30) {
					paroleRequest[thisIndex].maxConduct -= 5;
					paroleRequest[thisIndex].UpdateConduct(0);
				}
				wrongfulParoleDenial = true;
			}
		}

		// The history entry and flags are written before RemoveAt, because after the removal
		// thisIndex points to the next request.
		paroleRequestHistory.Add(paroleRequest[thisIndex]);
		paroleRequest[thisIndex].onParoleRequestHistoryList = true;
		
		paroleRequest[thisIndex].onParoleRequestList = false;
		paroleRequest.RemoveAt(thisIndex);

		//check for cousin message
		if (!hiredCousin) {
			if (verdict == correctVerdict) {
				numConsecutiveCorrectVerdict++;
				if (numConsecutiveCorrectVerdict == 3) {
					messageMenuMessageBody.text = data.govVisitText10Paroles + data.eventWardenName;
					showGovVisitMessage = true;
				} 
				else if (numConsecutiveCorrectVerdict == 12) {
					messageMenuMessageBody.text = data.govVisitTextCousinJob + data.eventWardenName;
					showGovVisitMessage = true;
					hiredCousin = true;
					guardsToSpawn.Add(data.cousin);
					ReportAchievement("007", 100);
				}
			}
			else if (numConsecutiveCorrectVerdict >= 3) {
					numConsecutiveCorrectVerdict = 0;
					messageMenuMessageBody.text = data.govVisitTextWrongVerdict + data.eventWardenName;
					showGovVisitMessage = true;
			}
			else numConsecutiveCorrectVerdict = 0;
		}

	}

	/// <summary>
	/// Setting superExecutionEventUnlocked makes later Execution events start a governor visit
	/// instead of a 120 second deadline.
	/// </summary>
	public void UnlockExecutionEvent () {
		superExecutionEventUnlocked = true;
		guardsToSpawn.Add(data.governor);
		messageMenuMessageBody.text = data.govVisitTextCousinDead + data.eventWardenName;
		paperOffset = 2.5f;
		EnableMenu("menuMessage");
	}

	public void SpawnGovernator () {
		StartCoroutine(SpawnGovernator2());
	}

	/// <summary>
	/// Ends the current event, switches the warden name to the second one and queues the
	/// governator. Both timers are moved to at least 10 seconds from now; e.g. an eventTimer due in
	/// 4 seconds moves to 10 seconds, and an infinite completeEventTimer stays infinite.
	/// </summary>
	public IEnumerator SpawnGovernator2 () {
		activeEventInProgress = false; //that was easy!
		data.eventWardenName = data.eventWardenName2;

		guardsToSpawn.Add(data.governator);

		//if there's some time left between shifts, room to pull governor quick!
		if (eventTimer < Time.time + 10) eventTimer = Time.time + 10;
		if (completeEventTimer < Time.time + 10) completeEventTimer = Time.time+ 10;

		//first check to see if this is our first governor, or repeat
		if (!governatorUnlocked) {
			governatorUnlocked = true;
			deadWardenMessage.text = data.firstDeadGovernorText;
			
			//improve conduct
			for (int i = 0; i < prisonerList.Count; i++) {
				prisonerList[i].maxConduct += 25;
				if (prisonerList[i].maxConduct > 250) prisonerList[i].maxConduct = 250;
				prisonerList[i].conduct = prisonerList[i].maxConduct;
				prisonerList[i].UpdateConduct(0);
			}

		} else {
			deadWardenMessage.text = data.repeatDeadGovernorText;
			//improve conduct
			for (int i = 0; i < prisonerList.Count; i++) {
				prisonerList[i].conduct = prisonerList[i].maxConduct;
				prisonerList[i].UpdateConduct(0);
			}
		}

		// The dead-warden menu opens 3 seconds after the setup above.
		yield return new WaitForSeconds(3);
		EnableMenu("menuDeadWarden");
	}

	public IEnumerator NewGovernorMessage () {
		// The message appears 20 seconds after the coroutine starts.
		yield return new WaitForSeconds(20);
		messageMenuMessageBody.text = data.govVisitTextGovDead + data.eventWardenName;
		paperOffset = 2.5f;
		EnableMenu("menuMessage");
	}

	public void GetMoneyBag (int moneyValue, Vector3 moneyBagPosition) {
		UpdateMoney(moneyValue);
		audio.PlayOneShot(cashSound);
		// The amount is shown 100 units above the bag at a fixed depth of -200.
		ShowDollarAmount(moneyValue, new Vector3(moneyBagPosition.x, moneyBagPosition.y + 100, -200));
	}

	/// <summary>
	/// Uses a ring of ten pooled labels, so both pools need at least ten entries and the eleventh
	/// call reuses the first label. "n0" adds digit grouping with no decimals, so -1500 shows as
	/// "-$1,500" with the current culture's separator.
	/// </summary>
	public void ShowDollarAmount (int moneyValue, Vector3 textPosition) {
		audio.PlayOneShot(cashSound);
		if (moneyValue >= 0) {
			moneyBagTextScriptPool[moneyBagTextIndex].moneyBagText.text = "$" + moneyValue.ToString("n0");
			moneyBagTextScriptPool[moneyBagTextIndex].textColor = Color.green;
		}
		else {
			moneyBagTextScriptPool[moneyBagTextIndex].moneyBagText.text = "-$" + Mathf.Abs(moneyValue).ToString("n0");
			moneyBagTextScriptPool[moneyBagTextIndex].textColor = Color.red;
		}
		moneyBagTextPool[moneyBagTextIndex].position = textPosition;
		moneyBagTextScriptPool[moneyBagTextIndex].FloatUp();

		moneyBagTextIndex++;
		if (moneyBagTextIndex > 9) moneyBagTextIndex = 0;
	}

	public IEnumerator PrisonerEscaped () {
		//bad bad bad...
		audio.PlayOneShot(escapeSound);
		yield return new WaitForSeconds(2);
		// The cost is taken 2 seconds after the escape sound and shown at a fixed screen position.
		UpdateMoney(-deathCost);
		ShowDollarAmount(-deathCost, new Vector3(-1150, 130, -40));
	}

	////////////////CHAT BUBBLES
	public IEnumerator CreateChatBubble () {
		bool conditionsMet = false;
		int numAttempts = 0;
		bool foundNewMessage;
		int numOldMessagesFound;
		int i;

		//first check to see if the selected prisoner is hostile, if so then disable bubble
		if (chatBubblePrisonerName != "null") {
			for (i = 0; i < prisonersWithMessages.Count; i++) {
				if (prisonersWithMessages[i].inmateName == chatBubblePrisonerName) {
					chatBubblePrisonerIndex = i;
					conditionsMet = true;
					// continue does not stop the search, so the last prisoner with a matching name
					// is used.
					continue;
				}
			}
			// When the remembered prisoner is found and calm, conditionsMet is already true, so
			// the random search below is skipped and that prisoner speaks again.
			if (!conditionsMet) {//here because the prisoner is no longer present, so clean up and resume read
				chatBubblePrisonerName = "null";
				chatBubblePrisonerIndex = -1;
			} else if (prisonersWithMessages[chatBubblePrisonerIndex].isHostile 
			|| prisonersWithMessages[chatBubblePrisonerIndex].atElectricChair) {
				yield return new WaitForSeconds(0.1f);
				chatBubbleTimer = Time.time + 10;
				yield break;
			}
		}

		//otherwise, look for new chat bubbles, but ONLY if they don't already have a 'read' bubble!
		if (prisonersWithMessages.Count > 0) {
			while (!conditionsMet) {
				conditionsMet = true;
				foundNewMessage = false;
				numOldMessagesFound = 0;
				
				// A pick is rejected when any prisoner record with its ID has chatBubbleIndex 4.
				// One pick can add several finds, and the loop gives up after five, keeping the
				// last pick.
				while (!foundNewMessage && numOldMessagesFound < 5) {
					foundNewMessage = true;
					chatBubblePrisonerIndex = Random.Range(0, prisonersWithMessages.Count);
					for (i = 0; i < data.commonPrisoners.Length; i++) {
						if (data.commonPrisoners[i].ID == prisonersWithMessages[chatBubblePrisonerIndex].ID 
						&& data.commonPrisoners[i].chatBubbleIndex == 4) {
							foundNewMessage = false;
							numOldMessagesFound++;
						}
					}
					for (i = 0; i < data.prisoners.Length; i++) {
						if (data.prisoners[i].ID == prisonersWithMessages[chatBubblePrisonerIndex].ID 
						&& data.prisoners[i].chatBubbleIndex == 4) {
							foundNewMessage = false;
							numOldMessagesFound++;
						}
					}
					for (i = 0; i < data.badassPrisoners.Length; i++) {
						if (data.badassPrisoners[i].ID == prisonersWithMessages[chatBubblePrisonerIndex].ID 
						&& data.badassPrisoners[i].chatBubbleIndex == 4) {
							foundNewMessage = false;
							numOldMessagesFound++;
						}
					}
				}
				
				if (prisonersWithMessages[chatBubblePrisonerIndex].isHostile 
				|| prisonersWithMessages[chatBubblePrisonerIndex].atElectricChair) {
					conditionsMet = false;
				}
				
				// Failures are counted from 0 and it gives up only when the count goes past 5, so
				// the seventh rejected round ends the coroutine with no bubble.
				if (!conditionsMet)	if (numAttempts++ > 5) yield break;

				//check to see if prisoner 5 is present, if so, read his bubble
				for (i = 0; i < prisonersWithMessages.Count; i++) {
					if (prisonersWithMessages[i].ID == 5 
					&& System.Array.Find(data.commonPrisoners, c => c.ID == 5).chatBubbleIndex != 4) {
						chatBubblePrisonerIndex = i;
					}
				}

			}

			chatBubblePrisoner = prisonersWithMessages[chatBubblePrisonerIndex];
			// The name is kept so the next call can find this prisoner again.
			chatBubblePrisonerName = prisonersWithMessages[chatBubblePrisonerIndex].inmateName;
			UpdateChatBubblePosition();
			StartCoroutine(EnableChatBubble());
		}
	}

	public void UpdateChatBubblePosition () {
		// A z rotation component of zero means the prisoner has no rotation about z and gets the
		// upright offset (-130, +220); otherwise (+30, +90) is used. Depth is always -125.
		if (chatBubblePrisoner.transform.rotation.z == 0) chatBubble.position = new Vector3(chatBubblePrisoner.transform.position.x - 130, chatBubblePrisoner.transform.position.y + 220, -125);
		else chatBubble.position = new Vector3(chatBubblePrisoner.transform.position.x + 30, chatBubblePrisoner.transform.position.y + 90, -125);

		// Parenting after positioning keeps the bubble's world position, and it then moves with
		// the prisoner.
		chatBubble.parent = chatBubblePrisoner.transform;
	}

	public IEnumerator EnableChatBubble () {
		// The time is checked only at the start of each one second blink, so the bubble can stay
		// up to about 13 seconds.
		float timer = Time.time + 12;
		NGUITools.SetActive(chatBubble.gameObject, true);
		audio.PlayOneShot(chatBubbleSound);
		while (Time.time < timer) {
			NGUITools.SetActive(chatBubbleWarning, true);
			yield return new WaitForSeconds(0.5f);
			NGUITools.SetActive(chatBubbleWarning, false);
			yield return new WaitForSeconds(0.5f);
		}
		if (chatBubble.gameObject.activeSelf) NGUITools.SetActive(chatBubble.gameObject, false);
		// Unparenting frees the bubble from the prisoner for its next use.
		chatBubble.parent = null;
	}

	public void CreateSkeleton (PrisonerType prisonerType) {
		// At most 15 skeletons are made; after that the call does nothing.
		if (numSkeletons < 15) {
			GameObject tempSkeleton;
			// The integer ranges give 0 to 7, an 8 by 8 grid: x from -2250 to -1200 in steps of
			// 150, y from -280 to -980 in steps of 100.
			int randomX = Random.Range(0, 8);
			int randomY = Random.Range(0, 8);
			if (prisonerType == PrisonerType.Tough)
				tempSkeleton = (GameObject)Instantiate(Resources.Load("Prefabs/Skeleton1"), new Vector3(-2250 + randomX * 150, -280 - randomY * 100, -100), transform.rotation);
			else
				tempSkeleton = (GameObject)Instantiate(Resources.Load("Prefabs/Skeleton2"), new Vector3(-2250 + randomX * 150, -280 - randomY * 100, -100), transform.rotation);

			numSkeletons++;

			//randomize facing direction
			if (Random.value > 0.5f) {
				Vector3 tempScale = tempSkeleton.transform.localScale;
				tempScale.x = -1;
				tempSkeleton.transform.localScale = tempScale;
			}
		}
	}

	public void UnlockPlaque (int plaqueNum) {
		// Only sets the flag; CheckForPlaqueMessages later turns it into a message.
		unlockedPlaque[plaqueNum] = true;
	}

	public void EnablePlaques () {

	}

	public void DebugResetPlaques () {
		// Hides the debug options and deletes the PlayerRatedGame key from PlayerPrefs if it is
		// there.
		EnableDebugOptions(false);
		if (PlayerPrefs.HasKey("PlayerRatedGame")) PlayerPrefs.DeleteKey("PlayerRatedGame");
	}

	/// <summary>
	/// Shows one plaque message at a time: while unlockPlaqueMessage is false, the lowest pending
	/// plaque from 0 to 3 is cleared and its text written; the others wait until that flag is false
	/// again.
	/// </summary>
	public void CheckForPlaqueMessages () {
		if (!unlockPlaqueMessage) {

			if (unlockedPlaque[0]) {
				unlockedPlaque[0] = false;
				unlockPlaqueMessage = true;
				messageMenuMessageBody.text = data.unlockPlaqueBase + " " + data.unlockPlaque[0] + data.eventWardenName + data.unlockPlaqueReward;
			}
			else if (unlockedPlaque[1]) {
				unlockedPlaque[1] = false;
				unlockPlaqueMessage = true;
				messageMenuMessageBody.text = data.unlockPlaqueBase + " " + data.unlockPlaque[1] + data.eventWardenName + data.unlockPlaqueReward;
			}
			else if (unlockedPlaque[2]) {
				unlockedPlaque[2] = false;
				unlockPlaqueMessage = true;
				messageMenuMessageBody.text = data.unlockPlaqueBase + " " + data.unlockPlaque[2] + data.eventWardenName + data.unlockPlaqueReward;
			}
			else if (unlockedPlaque[3]) {
				unlockedPlaque[3] = false;
				unlockPlaqueMessage = true;
				messageMenuMessageBody.text = data.unlockPlaqueBase + " " + data.unlockPlaque[3] + data.eventWardenName + data.unlockPlaqueReward;
			}

		}

	}

	//Achievements
	public void AuthenticateGameCenter () {
	}

	/// <summary>
	/// On success it loads achievements through a callback and turns on the standard Game Center
	/// completion banner. On failure the player is told only once, and only if the session is more
	/// than 10 seconds old; the failure is logged every time.
	/// </summary>
	public void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated with Game Center, checking achievements...");
			Social.LoadAchievements(ProcessLoadedAchievements);
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		}
		else {
			if (Time.time > sessionStartTime + 10 && !seenFailedGameCenterMessage) {
				seenFailedGameCenterMessage = true;
				shortMessageMenuMessage.text = data.failedGameCenterAuthText;
				EnableMenu ("menuShortMessage");
			}
			Debug.Log ("Failed to authenticate with Game Center.");
		}
	}

	/// <summary>
	/// Only logs how many achievements were loaded; nothing is stored.
	/// </summary>
	public void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0) Debug.Log ("Error: no achievements found");
		else Debug.Log ("Got " + achievements.Length + " achievements.");
	}
}
