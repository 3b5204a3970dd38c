/*
 * Runs the floor-building menu, the contraband search and the Google Play billing and ad callbacks
 * for GameManager. ExpandFloor opens one floor option at a time and stores that option's price in
 * floorTypeCost, and BuildFloor later charges that stored price. A search goes through
 * ActionMenuSearch, then StartSearch, which pays and passes control to guard, and ShowSearchMenu
 * rolls and pays out the results for one floor. Each purchase request sets
 * waitingForPurchaseResult, and the success or failure handler clears it. The inventory query sets
 * haveProductData, which gates every purchase attempt and the warden's quarters buy button.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Boo.Lang.Runtime;

using UnityEngine;
using Random = UnityEngine.Random;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Opens the floor option at index like an accordion. It first collapses whichever option is
	/// open, then opens index, or leaves everything closed if index was the one already open.
	/// expandedIndex holds the open option and is -1 when none is open. Pauses are measured against
	/// Time.realtimeSinceStartup, so they still end when the game's time scale is zero.
	/// </summary>
	public virtual IEnumerator ExpandFloor (int index)
	{
		float waitTime;
	
		// The scroll panel's widgets are marked non-static while things move and marked static
		// again only after the final Refresh.
		panelScrollView.widgetsAreStatic=false;
		
		// The buttons stay disabled for the whole coroutine, so a second tap can't start an
		// overlapping expand while tweens are still running.
		for (int i = 0; i < floorOptionButton.Length; i++) //Disable button
			floorOptionButton[i].isEnabled = false;
		
		// Collapse step: undoes the sizes the expand branch below gave the open option.
		if(expandedIndex != -1) {
			NGUITools.SetActive (floorMenuExpanded[expandedIndex], false);
			// The image goes back to height 10 and the collider to height 120 centred at -26. An
			// expanded ordinary option uses 147 for the image and 240 centred at -85 for the
			// collider.
			Vector3 buttonScale = floorMenuButtonImage[expandedIndex].transform.localScale;
			buttonScale.y=10;
			floorMenuButtonImage[expandedIndex].transform.localScale = buttonScale;
			Vector3 colliderSize = floorOptionButtonCollider[expandedIndex].size;
			colliderSize.y=120;
			floorOptionButtonCollider[expandedIndex].size = colliderSize;
			Vector3 colliderCenter = floorOptionButtonCollider[expandedIndex].center;
			colliderCenter.y=-26;
			floorOptionButtonCollider[expandedIndex].center = colliderCenter;
			// The content container was tweened down when the option opened, so it returns to y 0
			// here.
			Vector3 contentPosition = floorOptionContent.transform.localPosition;
			contentPosition.y=0;
			floorOptionContent.transform.localPosition = contentPosition;
			
			// While an option is open, the options below it are children of floorOptionContent so
			// that they slide with it. Here they go back under floorMenu.
			for (int i = expandedIndex+1; i < floorOption.Length; i++)
				floorOption[i].parent = floorMenu.transform;
			
			// The background shrinks by exactly what the expand branch added: 140 for an ordinary
			// option, or wardensQuartersMessageSize - 10 for option 0.
			Vector3 backgroundScale = scrollView_Background.localScale;
			if(expandedIndex!=0)
				backgroundScale.y-=140;
			else
				backgroundScale.y-=wardensQuartersMessageSize-10;
			scrollView_Background.localScale = backgroundScale;
								
			// Buying is blocked while no option is open. It is turned back on further down only if
			// the newly opened option qualifies.
			canPurchaseMenuItem=false;
		
			// A 0.1 second real-time pause between the collapse and the scroll spring or the next
			// expand.
			waitTime=Time.realtimeSinceStartup+0.1f;
			while(Time.realtimeSinceStartup < waitTime)
				yield return null;
			
			// Tapping option 0 again while scrolled past a threshold springs the panel to 65. The
			// threshold depends on whether the offer row is shown.
			if(expandedIndex == index) {
				
				if(index == 0 && ((!showWardensQuartersOffer && scrollViewBar.scrollValue > 0.106557f ) || (showWardensQuartersOffer && scrollViewBar.scrollValue > 0.087838f)))
					SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, 65, 0), 8f);
				
			}
			else if(expandedIndex == 0) {
				// Moving from option 0 to another option springs the panel to 350, because option
				// 0's tall message has just been removed.
				SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, 350, 0), 8f);
			}
		}
		
		
		// Declared here because both the open branch and the close branch set it.
		float lowerBoundCoord;
	
		// Opening a different option. This is also the path when nothing was open, since -1 never
		// equals a valid index.
		if(index != expandedIndex) {
			expandedIndex = index;

			// The options after index are moved under floorOptionContent, so tweening that
			// container down makes room below the opened row.
			for (int i = index+1; i < floorOption.Length; i++)
				floorOption[i].parent = floorOptionContent.transform;

			// An ordinary option grows the background by a fixed 140.
			if(expandedIndex != 0){
				Vector3 backgroundScale = scrollView_Background.localScale;
				backgroundScale.y+=140;
				scrollView_Background.localScale = backgroundScale;
				
				// Over 0.3 seconds the content slides down 147 while the row image grows to height
				// 147. The collider becomes 240 tall, centred at -85, so the whole enlarged row
				// accepts taps.
				TweenPosition.Begin(floorOptionContent, 0.3f, new Vector3(0, -147, 0));
				
				TweenScale.Begin (floorMenuButtonImage[index], 0.3f, new Vector3(360, 147, 1));

				Vector3 colliderSize = floorOptionButtonCollider[index].size;
				colliderSize.y=240;
				floorOptionButtonCollider[index].size = colliderSize;
				Vector3 colliderCenter = floorOptionButtonCollider[index].center;
				colliderCenter.y=-85;
				floorOptionButtonCollider[index].center = colliderCenter;
				
				waitTime=Time.realtimeSinceStartup+0.3f;
			}
			else {
				// Option 0 grows by the measured height of the warden's quarters offer text
				// instead of a fixed amount.
				Vector3 backgroundScale = scrollView_Background.localScale;
				backgroundScale.y+=wardensQuartersMessageSize-10;
				scrollView_Background.localScale = backgroundScale;
				TweenPosition.Begin(floorOptionContent, 0.3f, new Vector3(0, -wardensQuartersMessageSize, 0));
				
				// Example with wardensQuartersMessageSize 366: the image height becomes 356 and
				// the collider 441 tall, centred at 30 - 220.5 = -190.5, so its top edge stays at
				// 30. expandedIndex already equals index at this point.
				TweenScale.Begin (floorMenuButtonImage[index], 0.3f, new Vector3(360, -10 + wardensQuartersMessageSize, 1));

				Vector3 colliderSize = floorOptionButtonCollider[expandedIndex].size;
				colliderSize.y = 75 + wardensQuartersMessageSize;
				floorOptionButtonCollider[expandedIndex].size = colliderSize;
				Vector3 colliderCenter = floorOptionButtonCollider[expandedIndex].center;
				colliderCenter.y = 30 - (75 + wardensQuartersMessageSize) * 0.5f;
				floorOptionButtonCollider[expandedIndex].center = colliderCenter;
				
				waitTime=Time.realtimeSinceStartup+0.3f;
			}
			
			// Waits out the 0.3 second tweens before showing the expanded contents.
			while(Time.realtimeSinceStartup < waitTime)
				yield return null;
			
			NGUITools.SetActive (floorMenuExpanded[index], true);
				
			float upperBoundCoord;
			// Scroll window for the opened row. The row number drops by one when the offer row is
			// hidden, and the ad banner height lowers both bounds. Example: index 2, offer hidden,
			// banner 0 gives upper 140 + 25 = 165 and lower 140 - 250 = -110, which is then
			// clamped to 0.
			upperBoundCoord = 140*(index-(showWardensQuartersOffer?0:1))+25-inputManager.adBannerYSize/1.22f;
			lowerBoundCoord = 140*(index-(showWardensQuartersOffer?0:1))-250-inputManager.adBannerYSize/2;
			
			Debug.Log ("lowerBoundCoord is " + lowerBoundCoord + " and upperBoundCoord is " + upperBoundCoord + " and index is "+(index-(showWardensQuartersOffer?0:1)));
			
			// The upper bound is capped at 220, or 360 when the offer row adds its 140.
			if(upperBoundCoord > 220+(showWardensQuartersOffer?140:0))
				upperBoundCoord = 220+(showWardensQuartersOffer?140:0);				
			if(lowerBoundCoord < 0)
				lowerBoundCoord = 0;
			
			float upperBoundScrollValue;
			float lowerBoundScrollValue;
			// Converts the coordinates to scroll fractions by dividing by the background height
			// minus 540. With a height of 1000, an upper bound of 165 becomes 165 / 460, about
			// 0.36.
			upperBoundScrollValue = upperBoundCoord/(scrollView_Background.localScale.y-540);
			lowerBoundScrollValue = lowerBoundCoord/(scrollView_Background.localScale.y-540);
			
			Debug.Log("Menu position is "+scrollViewBar.scrollValue+ " or "+scrollViewBar.scrollValue*scrollView_Background.localScale.y);
			
			// If the bar lies outside the window, the panel springs to the nearer bound, scaled by
			// the panel's y scale. Inside the window it stays where it is.
			if(scrollViewBar.scrollValue < lowerBoundScrollValue)
				SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, lowerBoundCoord*panelScrollView.transform.localScale.y, 0), 8f);
			else if (scrollViewBar.scrollValue > upperBoundScrollValue)
				SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, upperBoundCoord*panelScrollView.transform.localScale.y, 0), 8f);			
			
			// Option 0 leaves floorTypeCost unchanged. BuildFloor reads this field, so a build
			// charges the price of the last opened floor option.
			switch(index) {
				case 1: floorTypeCost=cellFloorCost; break;
				case 2: floorTypeCost=shopFloorCost; break;
				case 3: floorTypeCost=infirmaryFloorCost; break;
				case 4: floorTypeCost=gymFloorCost; break;
			}
			
			// Option 0's buy button lights up only when billing is ready. Other options need
			// baseFloorCost + floorTypeCost <= money, and the gym (index 4) also needs more than 3
			// floors. Example: 500 + 300 against money 800 qualifies.
			if(index == 0 && billingSupported && haveProductData) {
				canPurchaseMenuItem=true;
				StartCoroutine(TweenButton (floorMenuBuyButtonImage[index]));
			}
			else if(floorTypeCost + baseFloorCost <= money && (index < 4 || numFloors > 3)) {
				canPurchaseMenuItem=true;
				StartCoroutine(TweenButton (floorMenuBuyButtonImage[index]));
			}
			else {
				(floorMenuBuyButtonImage[index].GetComponent(typeof(UISprite)) as UISprite).color = Color.white;
			}
			
			
			
		}
		else {
			// Second tap on the open option: all options stay closed. The panel springs back if it
			// is above the lower bound of 45, or 185 with the offer, minus half the banner height.
			expandedIndex=-1;

			if(!showWardensQuartersOffer)
				lowerBoundCoord=45-inputManager.adBannerYSize/2;
			else
				lowerBoundCoord=185-inputManager.adBannerYSize/2;
					
			if(scrollViewPanelObject.transform.localPosition.y > lowerBoundCoord*panelScrollView.transform.localScale.y)
				SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, lowerBoundCoord*panelScrollView.transform.localScale.y, 0), 8f);
		}
		
		// Turns the buttons back on on every path, after both the collapse and the expand have
		// finished.
		for (int i = 0; i < floorOptionButton.Length; i+=1) //Enable buttons
			floorOptionButton[i].isEnabled = true;
			
		
			
		// Refresh picks up the new layout before the widgets are frozen as static again.
		panelScrollView.Refresh();
		panelScrollView.widgetsAreStatic=true;
	}
	
	/// <summary>
	/// The buy buttons map one to one to menu indexes. Button 0 goes to the store purchase and
	/// buttons 1 to 4 go to BuildFloor.
	/// </summary>
	public virtual void FloorMenu0_BuyButton () {
		BuyWardensQuarters ();
	}
	
	public virtual void FloorMenu1_BuyButton () {
		BuildFloor (1);
	}
	
	public virtual void FloorMenu2_BuyButton () {
		BuildFloor (2);
	}
	
	public virtual void FloorMenu3_BuyButton () {
		BuildFloor (3);
	}
	
	public virtual void FloorMenu4_BuyButton () {
		BuildFloor (4);
	}
	
	/// <summary>
	/// Charges baseFloorCost + floorTypeCost, where floorTypeCost was set by ExpandFloor for the
	/// option that is currently open. The affordability rule matches the one that lit the buy
	/// button.
	/// </summary>
	public virtual void BuildFloor (int index) {
		
		// At exactly 10 floors without the warden's quarters, building is refused with a message
		// that ends with the event warden's name.
		if(numFloors == 10 && !haveWardensQuarters) {
			messageMenuMessageBody.text = data.buildWardensQuartersMessage + data.eventWardenName;
			
			// paperOffset is set before every EnableMenu("menuMessage") call in this class.
			paperOffset=2.5f;
			EnableMenu("menuMessage");
		}
		else if(baseFloorCost + floorTypeCost <= money && (index < 4 || numFloors > 3)) {
			// Money is deducted before the floor is added.
			UpdateMoney (-baseFloorCost-floorTypeCost);
			
			// The floor type strings must match the ones ShowSearchMenu switches on to pick its
			// contraband multiplier.
			switch(index) {
				case 1: AddFloor("Floor Cells"); break;
				case 2: AddFloor("Floor Shop"); break;
				case 3: AddFloor("Floor Infirmary"); break;
				case 4: AddFloor("Floor Gym"); break;
			}

			// The menu refresh and the milestone messages only run while the floor menu is open.
			if(menuFloor) {
				UpdateFloorCosts ();
				
				// When the offer row is hidden and option 0 is active, the open option is closed
				// by calling ExpandFloor with its own index, the panel springs to the top, and the
				// menu is rebuilt.
				if(!showWardensQuartersOffer && floorOption[0].gameObject.activeSelf) {
					if(expandedIndex!=-1) {
						StartCoroutine(ExpandFloor(expandedIndex));
						SpringPanel.Begin(scrollViewPanelObject, new Vector3(0, 0, 0), 8f);
					}
					
					UpdateFloorMenu();
				}
				
				// These counts are read after AddFloor has run, so they see the floor count it
				// leaves.
				if(numFloors == 4) { 
					messageMenuMessageBody.text = data.missionText[2] + "\n\n" + data.missionText[1]; 
					paperOffset=4.5f;
					EnableMenu("menuMessage");
				}
				else if(numFloors == 7) {
					// At 7 floors the message adds mission text 4 or 5, depending on whether the
					// warden's quarters were bought.
					LogFlurryEvent("Built 7 Floors", false);
					messageMenuMessageBody.text = data.missionText[6] + "\n\n" + data.missionText[3]+"\n";
					
					if(!purchasedWardensQuarters)
						messageMenuMessageBody.text += data.missionText[4];
					else
						messageMenuMessageBody.text += data.missionText[5];
					
					paperOffset=5.5f;
					EnableMenu("menuMessage");
				}
			}
		}
		else {
			GetComponent<AudioSource>().PlayOneShot(deniedSound);
		}
	}
        
	/// <summary>
	/// While search results are pending, a tap goes to guard. Otherwise the tap toggles the search
	/// prompt open or closed.
	/// </summary>
	public virtual void ActionMenuSearch () {
		if(guard.waitingForSearchResults)
			guard.TouchedSearchIcon();
		else if(!menuSearchPrompt)
			EnableMenu ("menuSearchPrompt");
		else 
			DisableMenu ();
	}
	
	/// <summary>
	/// The cost is taken from money and also from contrabandEarningsThisMilestone, so the milestone
	/// figure is net of search costs. For example, earnings of 500 and a cost of 200 leave 300.
	/// </summary>
	public virtual void StartSearch () {		
		if(money >= modifiedSearchCost) {
			DisableMenu ();
			GetComponent<AudioSource>().PlayOneShot(cashSound);
			UpdateMoney (-modifiedSearchCost);
			contrabandEarningsThisMilestone=(int)(contrabandEarningsThisMilestone-modifiedSearchCost);
			guard.StartSearch ();
		}
		else {
			GetComponent<AudioSource>().PlayOneShot(deniedSound);
		}
	}

	/// <summary>
	/// Rolls up to five contraband items for floor thisFloor from its accumulated prisonerTime,
	/// fills the result rows, pays money and bux, resets prisonerTime, and clears graffiti in the
	/// floor's cells.
	/// </summary>
	public virtual void ShowSearchMenu (int thisFloor) {
		int shivPrisoner = -1;
		float contrabandModifierMultiplier = 0f;
		int tempInt;
		int numContrabandSet = 0;
		int numContrabandFound = 0;
		float rareContrabandChance = 0.1f;
		bool rareContrabandFound;
		int moneyEarned = 0;
		int buxEarned = 0;

		// Only the first shiv holder on the floor is recorded. Any later holders are just logged.
		for(int i = 0; i < prisonerList.Count; i++) {
			if(prisonerList[i].currentLocation.floor == thisFloor && prisonerList[i].activeWeapon == WeaponType.Shiv) {
				if(shivPrisoner == -1)
					shivPrisoner=i;
					
				Debug.Log ("Shiv found on this floor.");
			}
		}
		
		// A floor type not listed leaves the multiplier at 0, which zeroes prisonerTime on the
		// next step.
		switch(floor[thisFloor].floorType) {
			case "Floor Cells": 				contrabandModifierMultiplier=4.0f; break;
			case "Floor Shop": 				contrabandModifierMultiplier=3.0f; break;
			case "Floor Gym": 				contrabandModifierMultiplier=2.5f; break;
			case "Floor Infirmary": 			contrabandModifierMultiplier=2.0f; break;
			case "Floor Wardens Quarters": 		contrabandModifierMultiplier=3.0f; break;
		}
		
		// The scaled value is written back into the floor, and the later steps read it from there.
		floor[thisFloor].prisonerTime=(int)(floor[thisFloor].prisonerTime*contrabandModifierMultiplier);
		
		Debug.Log ("Prisoner Time on Floor: "+floor[thisFloor].prisonerTime);
							
		// Worked example: prisonerTime 10 on a cells floor becomes 40, and tempInt is capped to
		// 25.
		tempInt = floor[thisFloor].prisonerTime;
		
		if(tempInt > 25)
			tempInt = 25;
		
		// 25 / 12 is integer division, giving 2. The float Random.Range includes both ends, so 2 +
		// [0, 4] truncates to 2 to 5, and to 6 only at exactly 4.
		numContrabandFound=(int)Mathf.Floor(tempInt/12);
		numContrabandFound=(int)(numContrabandFound+Random.Range(0, Mathf.Floor(tempInt/12)+2));		
		
		// Continuing the example: 40 - 15 = 25, which is above 0, so Range(0, 25 / 24 + 1 = 2)
		// adds 0 to 2 more items.
		floor[thisFloor].prisonerTime=floor[thisFloor].prisonerTime-15;
		
		if(floor[thisFloor].prisonerTime > 0)
			numContrabandFound=(int)(numContrabandFound+Random.Range(0, Mathf.Floor(floor[thisFloor].prisonerTime/24)+1));
			
		
		// More than 5 items are capped at 5, and each extra item raises the rare chance by 0.02,
		// up to 0.2. For example, 8 items gives 0.1 + 3 × 0.02 = 0.16.
		if(numContrabandFound > 5) {
			rareContrabandChance=rareContrabandChance+(numContrabandFound-5)*0.02f;
			if(rareContrabandChance > 0.2f)
				rareContrabandChance = 0.2f;
			numContrabandFound=5;
		}
		// The else belongs to the inner if. With a shiv on the floor, a search always finds at
		// least one item at a 0.4 rare chance. Otherwise the chance is set to 0.2, which replaces
		// any bonus computed above.
		if(shivPrisoner != -1)
			if(numContrabandFound == 0) {
				numContrabandFound=1;
				rareContrabandChance=0.4f;
			}
			else
				rareContrabandChance=0.2f;
		
		// The milestone counter takes the capped count before any items are rolled.
		numContrabandFoundThisMilestone+=numContrabandFound;
		
		// Each pass fills row numContrabandSet, so rows are filled in order from 0.
		while(numContrabandSet < numContrabandFound) {
			rareContrabandFound=false;
			
			// The item is common when Random.value exceeds the rare chance. At 0.1 that is about
			// nine rolls in ten.
			if(Random.value > rareContrabandChance) {				
				// The flag serves here as "unique": the roll repeats until the item name differs
				// from every earlier row.
				while(!rareContrabandFound) {
					rareContrabandFound=true;
					
					// The upper end is exclusive, so common picks are 0 to 29 and the common
					// arrays need 30 entries.
					tempInt = Random.Range(0, 30);
					
					searchMenuItem[numContrabandSet].text=data.contrabandItemCommon[tempInt];
					searchMenuReward[numContrabandSet].text=(data.contrabandRewardCommon[tempInt]*contrabandModifier).ToString("n0");
					
					NGUITools.SetActive (searchMenuMoneyLabel[numContrabandSet], true);
					NGUITools.SetActive (searchMenuStarLabel[numContrabandSet], false);
				
					Vector3 moneyLabelPosition = searchMenuMoneyLabel[numContrabandSet].transform.localPosition;
					// Right-aligns the money icon against the reward text. For example, a width of
					// 3 gives x = 185 - 60 = 125.
					moneyLabelPosition.x = 185 - searchMenuReward[numContrabandSet].relativeSize.x*20;
					searchMenuMoneyLabel[numContrabandSet].transform.localPosition = moneyLabelPosition;
				
					for(int k = 0; k < numContrabandSet; k++) {
						if(searchMenuItem[numContrabandSet].text == searchMenuItem[k].text) {
							rareContrabandFound=false;
						}
					}
				}
				
				// Pays using tempInt from the roll that was finally accepted.
				moneyEarned+=data.contrabandRewardCommon[tempInt]*contrabandModifier;
			}
			else {
				while(!rareContrabandFound) {
					rareContrabandFound=true;
					
					// Rare picks are 1 to 14. Index 0 comes only from the shiv override below.
					tempInt = Random.Range(1, 15);
					
					// With a shiv holder still recorded, about three rare rolls in four become
					// item 0.
					if(shivPrisoner != -1 && Random.value > 0.25f)
						tempInt=0;
					
					searchMenuItem[numContrabandSet].text=data.contrabandItemRare[tempInt];
					
					// Item 0 always pays one star. Other rare items, except 3, 11 and 12, pay a
					// star instead of money 15% of the time. The reward text "1" marks a star row.
					if(tempInt == 0 || (tempInt != 3 && tempInt != 11 && tempInt != 12 && Random.value < 0.15f)) {
						searchMenuReward[numContrabandSet].text="1";
						
						NGUITools.SetActive (searchMenuMoneyLabel[numContrabandSet], false);
						NGUITools.SetActive (searchMenuStarLabel[numContrabandSet], true);
					}
					else {
						searchMenuReward[numContrabandSet].text=(data.contrabandRewardRare[tempInt]*contrabandModifier).ToString("n0");
						NGUITools.SetActive (searchMenuMoneyLabel[numContrabandSet], true);
						NGUITools.SetActive (searchMenuStarLabel[numContrabandSet], false);	
						
						Vector3 moneyLabelPosition = searchMenuMoneyLabel[numContrabandSet].transform.localPosition;
						moneyLabelPosition.x = 185 - searchMenuReward[numContrabandSet].relativeSize.x*20;
						searchMenuMoneyLabel[numContrabandSet].transform.localPosition = moneyLabelPosition;
					}
				
					int k;
					for(k = 0; k < numContrabandSet; k++) {
						if(searchMenuItem[numContrabandSet].text == searchMenuItem[k].text) {
							rareContrabandFound=false;
						}
					}
					
					// Counts an index only the first time it is found, and only when the roll
					// passed the duplicate check. Progress is the count times 6.66, truncated, so
					// 3 finds gives 19.
					if(rareContrabandFound && !rareContrabandData[tempInt]) { //If rare contraband was found
						rareContrabandData[tempInt]=true;
						numRareContrabandFound++;
						ReportAchievement ("032", (int)(numRareContrabandFound*6.66f));
					}
				}
				
				// After the shiv is removed, shivPrisoner becomes -1, so no further override
				// happens. Since Range(1, 15) can't return 0, item 0 appears at most once per
				// search.
				if(tempInt == 0) { //Shiv
					Debug.Log ("shivPrisoner is "+shivPrisoner);
					prisonerList[shivPrisoner].RemoveShiv ();
					shivPrisoner=-1;
				}
				
				// Rows showing "1" count as one bux each; all other rows add their money reward.
				if(searchMenuReward[numContrabandSet].text != "1")
					moneyEarned+=data.contrabandRewardRare[tempInt]*contrabandModifier;
				else {
					buxEarned++;
				}
			}
			
			NGUITools.SetActive (searchMenuResult[numContrabandSet], true);
			numContrabandSet++;
			Debug.Log("numContrabandSet is "+numContrabandSet);
		}
		
		// Hides the unused result rows. The menu has five rows, which matches the cap of 5.
		for(int j = numContrabandFound; j < 5; j++) {
			NGUITools.SetActive (searchMenuResult[j], false);
		}
		
		if(numContrabandFound > 0)
			NGUITools.SetActive (searchMenuLabelNone, false);
		else
			NGUITools.SetActive (searchMenuLabelNone, true);
	
		searchMenuTotal.text=moneyEarned.ToString("n0");
		
		// The total's money icon is placed 192 - width × 20, the same alignment as the row icons.
		Vector3 totalLabelPosition = searchMenuTotalMoneyLabel.localPosition;
		totalLabelPosition.x = 192 - searchMenuTotal.relativeSize.x*20;
		searchMenuTotalMoneyLabel.localPosition = totalLabelPosition;

		// Both are paid even when zero. The sound then tells the player whether anything was
		// earned.
		UpdateMoney (moneyEarned);
		UpdateBux (buxEarned);
		
		if(moneyEarned > 0 || buxEarned > 0) 
			GetComponent<AudioSource>().PlayOneShot(cashSound);
		else 
			GetComponent<AudioSource>().PlayOneShot(deniedSound);
		
		Debug.Log ("Numcontraband Found: "+numContrabandFound);
		Debug.Log ("Rare Contraband Chance: "+rareContrabandChance);
		
		// Clears the floor's accumulated time, so the next search starts from nothing.
		floor[thisFloor].prisonerTime=0;
		
		var cellToLook = -1;
		var secondCellToLook = -1;
		bool roomOccupied;
		
		// Keeps the first cell on the floor and the last one after it. Any cells in between are
		// not visited.
		for (int i = 0; i < cells.Count; i++) {
			if(cells[i].floor == thisFloor) {
				if(cellToLook == -1)
					cellToLook = i;
				else
					secondCellToLook = i;
			}
		}

		// Graffiti stays if a shiv holder is in this cell or using it for a routine.
		if(cellToLook != -1) {
		 	roomOccupied=false;
		 	for (int i = 0; i < prisonerList.Count; i++) {
		 		if(prisonerList[i].activeWeapon == WeaponType.Shiv) {
		 			if((prisonerList[i].usingRoutine || prisonerList[i].inCell) && prisonerList[i].cellScript==cells[cellToLook])
		 				roomOccupied=true;
		 		}
		 	}
		 
		 	if(!roomOccupied)
		 		cells[cellToLook].RemoveGraffiti();
		}
		
		if(secondCellToLook != -1) {
		 	roomOccupied=false;
		 	for (int i = 0; i < prisonerList.Count; i++) {
		 		if(prisonerList[i].activeWeapon == WeaponType.Shiv) {
		 			if((prisonerList[i].usingRoutine || prisonerList[i].inCell) && prisonerList[i].cellScript==cells[secondCellToLook])
		 				roomOccupied=true;
		 		}
		 	}
		 
		 	if(!roomOccupied)
		 		cells[secondCellToLook].RemoveGraffiti();
		}
		
		// Adds this search's money to the milestone earnings that StartSearch reduced by the
		// search cost.
		contrabandEarningsThisMilestone+=moneyEarned;
		EnableMenu ("menuSearch");
	}

	/// <summary>
	/// If the warden's quarters are not yet owned, starts a store purchase of skus[0], unless a
	/// purchase is already pending. Once owned, the floor is added directly.
	/// </summary>
	public virtual void BuyWardensQuarters () {
			if(!purchasedWardensQuarters) {
				if(!waitingForPurchaseResult) {
					if(billingSupported && haveProductData) {
						waitingForPurchaseResult=true;
						GoogleIAB.purchaseProduct(skus[0]);
						Debug.Log ("ANDROID BILLING: Attempting product purchase...");				
						}
					else {
						Debug.Log ("ANDROID BILLING: Unable to attempt product purchase.");
						shortMessageMenuMessage.text = data.failedAttemptProductPurchase;
						EnableMenu ("menuShortMessage");
					}
				}
			}
			else {
				DisableMenu ();
				AddFloor("Floor Wardens Quarters");
			}
			
			// Runs on every call, so any tap pushes the next parole request at least 15 seconds
			// out.
			paroleRequestTimer=Time.time+15;
	}
	
	/// <summary>
	/// Called when a past purchase is found. The price label then shows the free text instead of a
	/// store price.
	/// </summary>
	public virtual void PurchasedWardensQuarters () {
		purchasedWardensQuarters = true;
		wardensQuartersPrice.text=data.textManager.GetText("WQ_BUTTON_FREE");
	}
	
	public virtual void GetStarsMenu () {
		EnableMenu ("menuGetStars");
	}

	public virtual void GetStars0_Button () {
		GetStars (1);
	}

	public virtual void GetStars1_Button () {
		GetStars (2);
	}

	public virtual void GetStars2_Button () {
		GetStars (3);
	}

	/// <summary>
	/// packageNumber picks skus[1] to skus[3]. The three buttons pass 1 to 3, because skus[0] is
	/// the warden's quarters.
	/// </summary>
	public virtual void GetStars (int packageNumber) {
		if(!waitingForPurchaseResult) {
			if(billingSupported && haveProductData) {
				waitingForPurchaseResult=true;
				GoogleIAB.purchaseProduct(skus[packageNumber]);
				Debug.Log ("ANDROID BILLING: Attempting product purchase...");				
			}
			else {
				Debug.Log ("ANDROID BILLING: Unable to attempt product purchase.");
				shortMessageMenuMessage.text = data.failedAttemptProductPurchase;
				EnableMenu ("menuShortMessage");
			}
		}
	}

	/// <summary>
	/// The inventory query is only sent once billing is confirmed. Its results arrive in
	/// queryInventorySucceededEvent or queryInventoryFailedEvent.
	/// </summary>
	public virtual void billingSupportedEvent () {
		billingSupported = true;
		Debug.Log ("ANDROID BILLING: Billing support successful. Querying inventory...");		
		GoogleIAB.queryInventory(skus);
	}

	public virtual void billingNotSupportedEvent (string error) {
		billingSupported = false;
		Debug.Log ("ANDROID BILLING: Billing support failed.");		
	}

	/// <summary>
	/// Confirms that the store knows every local SKU, consumes leftover star packs, fills in the
	/// prices, and restores an owned warden's quarters.
	/// </summary>
	public virtual void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> serverskus) {
		int skusMatch = 0;
	
		for(int i = 0; i < serverskus.Count; i++) {
			for(int j = 0; j < skus.Length; j++) {
	 			if(serverskus[i].productId == skus[j])
	 				skusMatch++;
	 		}
	 	}
	 
	  	// haveProductData is set only when the match count equals skus.Length. That flag gates
	  	// every purchase attempt.
	  	if(skusMatch == skus.Length) {
			haveProductData=true;
			Debug.Log ("ANDROID BILLING: Query event succeeded. Total purchases: " + purchases.Count + ", total skus: " + serverskus.Count);
		
			// Everything except skus[0] is consumable. An unconsumed star pack is consumed here so
			// that it can be bought again.
			for(int j = 0; j < purchases.Count; j++) {
				if(purchases[j].productId != skus[0]) {
					GoogleIAB.consumeProduct(purchases[j].productId);
					Debug.Log ("ANDROID BILLING: Warning! Found consumable product " + purchases[j].productId + " that was not consumed. Consuming now...");		
				}
			}
		
			// Store prices go into the labels. The warden's quarters price is skipped once owned,
			// so the free text set by PurchasedWardensQuarters stays.
			for(int j = 0; j < serverskus.Count; j++) {
				if(serverskus[j].productId == skus[0] && !purchasedWardensQuarters) {
					wardensQuartersPrice.text = serverskus[j].price;
					Debug.Log ("WQ price set to: " + serverskus[j].price);
				}
				else if(serverskus[j].productId == skus[1])
					getStars_price[0].text = serverskus[j].price;
				else if(serverskus[j].productId == skus[2])
					getStars_price[1].text = serverskus[j].price;
				else if(serverskus[j].productId == skus[3])
					getStars_price[2].text = serverskus[j].price;
			}
		}
		else {
			// Goes through the failure handler, so haveProductData ends up false.
			queryInventoryFailedEvent("Server SKUs did not match local SKUs.");
		
			Debug.Log ("Serverskus count: "+serverskus.Count);
			for(int j = 0; j < serverskus.Count; j++)
				Debug.Log ("SKU" + j + ": " + serverskus[j]);		
		}
		
		// Runs whether or not the SKUs matched, so an owned warden's quarters is always restored.
		if(purchases.Count > 0) { //If the user has already purchased WQ, unlock it
			for(int j = 0; j < purchases.Count; j++) {
				if(purchases[j].productId == skus[0]) {
					PurchasedWardensQuarters ();
					Debug.Log ("ANDROID BILLING: Found transaction record for product " + skus[0]);
				}
			}
		}
	}
	 
	
	public virtual void queryInventoryFailedEvent (string error)  {
		haveProductData=false;
		Debug.Log ("ANDROID BILLING: Failed to query inventory. Error: " + error);		
	}

	/// <summary>
	/// Grants whatever product the store reports. Star packs are consumed straight away so that
	/// they can be bought again.
	/// </summary>
	public virtual void purchaseSucceededEvent (GooglePurchase purchase) {
		string productId = purchase.productId;
		if(productId == skus[0]) {
			// The floor is added only if it isn't already there and the prison has more than 6
			// floors.
			if(!haveWardensQuarters && numFloors > 6) {
				DisableMenu();
				AddFloor("Floor Wardens Quarters");
				LogFlurryEvent("Bought Wardens Quarters", false);
			}
		}
		else if(productId == skus[1]) {
			GetComponent<AudioSource>().PlayOneShot(cashSound);
			UpdateBux(10);
			GoogleIAB.consumeProduct(skus[1]);
			LogFlurryEvent("Bought 10 Stars", false);
		}
		else if(productId == skus[2]) {
			GetComponent<AudioSource>().PlayOneShot(cashSound);
			UpdateBux(75);
			GoogleIAB.consumeProduct(skus[2]);
			LogFlurryEvent("Bought 75 Stars", false);
		}
		else if(productId == skus[3]) {
			GetComponent<AudioSource>().PlayOneShot(cashSound);
			UpdateBux(400);
			GoogleIAB.consumeProduct(skus[3]);	
			LogFlurryEvent("Bought 400 Stars", false);
		}

		// If the upgrade timer is more than 200 seconds away, it is pulled in to 10 seconds, and
		// the stars tutorial counts as done.
		if(upgradeTimer > Time.time+200) {	
			upgradeTimer=Time.time+10;
			starsTutorialComplete=true;
		}
		
		// Cleared only after the product has been granted. Together with purchaseFailedEvent, this
		// ends the pending state set by the buy methods.
		waitingForPurchaseResult=false;
		
		Debug.Log ("ANDROID BILLING: Purchased product " + purchase.productId + ".");
	}

    public virtual void purchaseFailedEvent (string error) {
    	waitingForPurchaseResult=false;
        Debug.Log ("ANDROID BILLING: Failed to make purchase. Error: " + error);		
		
		shortMessageMenuMessage.text = data.failedProductPurchase;
		EnableMenu ("menuShortMessage");
    }

    public virtual void consumePurchaseSucceededEvent (GooglePurchase purchase) {
    	Debug.Log ("ANDROID BILLING: Consumed product " + purchase.productId + ".");
    }
    
    public virtual void consumePurchaseFailedEvent (string error) {
    	Debug.Log ("ANDROID BILLING: Failed to consume purchase. Error: " + error);
    }
	
	public virtual void LogFlurryEvent(string thisEvent, bool isTimed) {
		FlurryAndroid.logEvent(thisEvent, isTimed);
	}
	
	/// <summary>
	/// When a banner arrives, the upper HUD moves down by the banner height and each prisoner's
	/// hostile-icon upper bound is lowered.
	/// </summary>
	public virtual void adViewDidReceiveAdEvent() {
		Debug.Log ("DEBUG MESSAGE: Lowering upper HUD.");
		upperHUDContent = GameObject.Find("UpperHUDContent").transform;
		Vector3 hudPosition = upperHUDContent.transform.localPosition;
		hudPosition.y = -inputManager.adBannerYSize;
		upperHUDContent.transform.localPosition = hudPosition;
		
		// Null-checked because an ad can arrive before prisonerList exists.
		if(prisonerList != null)
			for(int k=0; k < prisonerList.Count; k++)
				prisonerList[k].LowerHostileIconUpperBound (true);
	}
	
	/// <summary>
	/// Intentionally empty. Both the dismissing and the failed ad events end up here.
	/// </summary>
	public virtual void adViewFailedToReceiveAdEvent(string thisError) {
	}
	
	/// <summary>
	/// The AdMob event names forward to the adView handlers, so both paths share one behaviour.
	/// </summary>
	public virtual void receivedAdEvent() {
		adViewDidReceiveAdEvent ();
	}

	public virtual void dismissingScreenEvent() {
		adViewFailedToReceiveAdEvent ("none");
	}

	public virtual void failedToReceiveAdEvent(string thisError) {
		adViewFailedToReceiveAdEvent (thisError);
	}


}
