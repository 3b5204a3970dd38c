/**
###########
GameManager:
###########

The GameManager keeps track of changes made by the player
to the game objects

This includes things like upgrades made to the cells,
shop, gym and infirmary, new floors that have been made
available and more

After performing the changes, the GameManager will update
the game objects to reflect the changes

*/

using System.Collections;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Drives the upgrade purchase menu and the floor purchase menu. UpdateUpgradeMenu fills the
	/// stock and action labels for the selected object, reading inventory counts from data.upgrades
	/// and installed flags from cell, guard, workBench, weightBench and infirmaryBed. The numbered
	/// purchase buttons start ExpandUpgrade, which collapses any open row, expands the chosen one
	/// and scrolls it into view; if the item is affordable it also starts TweenButton pulsing its
	/// buy button. canPurchaseMenuItem is the shared flag that keeps that pulse alive. The buy
	/// buttons call PurchaseUpgrade, which spends bux, adds one to stock and refreshes the menu,
	/// while UpdateFloorMenu and UpdateFloorCosts lay out and price the floor options. Each rebuild
	/// clears panelScrollView.widgetsAreStatic before changing widgets and restores it only after
	/// Refresh.
	/// </summary>
	public void UpdateUpgradeMenu() // List all available upgrades based on selection.
	{
		// Widgets must be non-static while their labels change; the flag is set back only after
		// Refresh at the end.
		panelScrollView.widgetsAreStatic = false; 
			
		// upgradeIndex counts matching upgrades, so the UI slots fill in order with no gaps
		// wherever the matches sit in data.upgrades.
		upgradeIndex = 0;
		
		for(int i = 0; i<data.upgrades.Length; i++)
		{
			// Index 12 is shown for cells, the work bench, the weight bench and the infirmary bed
			// on top of their own category; guards and prisoners see only their own category.
			if(activeSelection.tag == "Cell" && (data.upgrades[i].category == ItemCategory.Cell || i == 12))
			{
				// Stock shown is bought minus applied; for example, 3 bought and 1 installed shows
				// 2.
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// Each cell item reads Remove when installed on this cell, Add when at least one
				// spare is in stock, and the no-inventory text otherwise. An item type with no
				// branch here gets only its stock line written.
				if(data.upgrades[i].itemType == ItemType.Isolation)
				{
					if(cell.isIsolation == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				else if(data.upgrades[i].itemType == ItemType.Pillows)
				{
					if(cell.hasPillows == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				else if(data.upgrades[i].itemType == ItemType.Radio)
				{
					if(cell.hasRadio == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				else if(data.upgrades[i].itemType == ItemType.Window)
				{
					if(cell.hasWindow == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				else if(data.upgrades[i].itemType == ItemType.SecurityCamera)
				{
					// The cell's own camera flag is checked here; the work bench, weight bench and
					// infirmary bed branches check their own flags for the same item type.
					if(cell.hasSecurityCamera == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  					
				}
				
				upgradeIndex++;			
			}
			else if(activeSelection.tag == "Guard" && data.upgrades[i].category == ItemCategory.Guard)
			{
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// Kevlar is the only guard item given a label, following the same
				// Remove/Add/no-inventory rule against the selected guard.
				if(data.upgrades[i].itemType == ItemType.Kevlar)
				{
					if(guard.hasKevlar == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  
				}

				upgradeIndex++;
			}
			else if(activeSelection.tag == "WorkBench" && (data.upgrades[i].category == ItemCategory.Shop || i == 12))
			{
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// PowerTools is the lower tier under IndPowerTools and can be removed only while
				// IndPowerTools is absent. With both installed the label is blank. With neither
				// installed and stock 0 it shows the no-inventory text. With PowerTools absent but
				// IndPowerTools installed it shows Add if stock remains, and blank otherwise.
				if(data.upgrades[i].itemType == ItemType.PowerTools)
				{
					if(workBench.hasPowerTools == true && workBench.hasIndPowerTools == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(workBench.hasPowerTools == false && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied && workBench.hasIndPowerTools == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = ""; //seems weird, but is there in case you don't have power tools but have ind power tools		
				}
				else if(data.upgrades[i].itemType == ItemType.IndPowerTools)
				{
					// IndPowerTools can be added only on top of installed PowerTools; with
					// PowerTools missing and stock left the label is blank, so this tier cannot be
					// added first.
					if(workBench.hasIndPowerTools == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(workBench.hasPowerTools == true && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else	
						upgradeButtonLabel[upgradeIndex].text = "";				
				}
				else if(data.upgrades[i].itemType == ItemType.SecurityCamera)
				{
					if(workBench.hasSecurityCamera == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  					
				}
				
				upgradeIndex++;			
			}
			else if(activeSelection.tag == "WeightBench" && (data.upgrades[i].category == ItemCategory.Gym || i == 12))
			{
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// BroFlex1 and BroFlex2 follow the same two-tier rules as the power tools:
				// BroFlex1 is removable only while BroFlex2 is absent, and BroFlex2 shows Add only
				// with BroFlex1 installed.
				if(data.upgrades[i].itemType == ItemType.BroFlex1)
				{
					if(weightBench.hasBroFlex1 == true && weightBench.hasBroFlex2 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(weightBench.hasBroFlex1 == false && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied && weightBench.hasBroFlex2 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = ""; //seems weird, but is there in case you don't have power-lifting but have intense power-lifting		
				}
				else if(data.upgrades[i].itemType == ItemType.BroFlex2)
				{
					if(weightBench.hasBroFlex2 == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(weightBench.hasBroFlex1 == true && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = "";		
				}
				else if(data.upgrades[i].itemType == ItemType.SecurityCamera)
				{
					if(weightBench.hasSecurityCamera == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  					
				}
				
				upgradeIndex++;			
			}		
			else if(activeSelection.tag == "InfirmaryBed" && (data.upgrades[i].category == ItemCategory.Infirmary || i == 12))
			{
			
			//MedTech1, MedTech2, MedTech3, SecurityCamera
			
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// The three MedTech tiers chain the same way: a tier can be removed only while the
				// next tier is absent, and added only while the tier below is installed.
				if(data.upgrades[i].itemType == ItemType.MedTech1)
				{
					if(infirmaryBed.hasMedTech1 == true && infirmaryBed.hasMedTech2 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(infirmaryBed.hasMedTech1 == false && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied && infirmaryBed.hasMedTech2 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = "";		
				}
				else if(data.upgrades[i].itemType == ItemType.MedTech2)
				{
					// Example with MedTech1 and MedTech2 installed and MedTech3 not: MedTech1 is
					// blank, MedTech2 shows Remove, and MedTech3 shows Add if stock remains,
					// otherwise the no-inventory text.
					if(infirmaryBed.hasMedTech2 == true && infirmaryBed.hasMedTech3 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(infirmaryBed.hasMedTech1 == true && infirmaryBed.hasMedTech2 == false && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied && infirmaryBed.hasMedTech3 == false)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = "";		
				}
				else if(data.upgrades[i].itemType == ItemType.MedTech3)
				{
					if(infirmaryBed.hasMedTech3 == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(infirmaryBed.hasMedTech2 == true && data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else if(data.upgrades[i].numUpgrades <= data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;
					else
						upgradeButtonLabel[upgradeIndex].text = "";		
				}
				else if(data.upgrades[i].itemType == ItemType.SecurityCamera)
				{
					if(infirmaryBed.hasSecurityCamera == true)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuRemoveString;
					else if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuAddString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  					
				}
				
				upgradeIndex++;			
			}
			else if(activeSelection.tag == "Prisoner" && data.upgrades[i].category == ItemCategory.Prisoner)
			{
				upgradeStock[upgradeIndex].text = upgradeMenuStockString + "   " + (data.upgrades[i].numUpgrades - data.upgrades[i].numUpgradesApplied);
				
				// Prisoner items are consumables: the label is the drink or eat action while stock
				// remains, and there is no Remove option.
				if(data.upgrades[i].itemType == ItemType.EnergyDrink)
				{
					if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuDrinkString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				// The item types differ, so at most one of these two blocks runs for a given
				// upgrade.
				if(data.upgrades[i].itemType == ItemType.ChocolateCake)
				{
					if(data.upgrades[i].numUpgrades > data.upgrades[i].numUpgradesApplied)
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuEatString; 
					else
						upgradeButtonLabel[upgradeIndex].text = upgradeMenuNoInventoryString;  				
				}
				
				upgradeIndex++;			
			}
		}
			// Rebuild the panel while the widgets are still dynamic, then mark them static again.
			panelScrollView.Refresh();
			panelScrollView.widgetsAreStatic = true; 

	}

	/// <summary>
	/// Parameterless callbacks for the fifteen purchase rows; each passes its own row index, which
	/// ExpandUpgrade uses both as the UI slot and as the data.upgrades index.
	/// </summary>
	public void Purchase0_Button(){StartCoroutine(ExpandUpgrade(0));}
	public void Purchase1_Button(){StartCoroutine(ExpandUpgrade(1));}
	public void Purchase2_Button(){StartCoroutine(ExpandUpgrade(2));}
	public void Purchase3_Button(){StartCoroutine(ExpandUpgrade(3));}
	public void Purchase4_Button(){StartCoroutine(ExpandUpgrade(4));}
	public void Purchase5_Button(){StartCoroutine(ExpandUpgrade(5));}
	public void Purchase6_Button(){StartCoroutine(ExpandUpgrade(6));}
	public void Purchase7_Button(){StartCoroutine(ExpandUpgrade(7));}
	public void Purchase8_Button(){StartCoroutine(ExpandUpgrade(8));}
	public void Purchase9_Button(){StartCoroutine(ExpandUpgrade(9));}
	public void Purchase10_Button(){StartCoroutine(ExpandUpgrade(10));}
	public void Purchase11_Button(){StartCoroutine(ExpandUpgrade(11));}
	public void Purchase12_Button(){StartCoroutine(ExpandUpgrade(12));}
	public void Purchase13_Button(){StartCoroutine(ExpandUpgrade(13));}
	public void Purchase14_Button(){StartCoroutine(ExpandUpgrade(14));}

	/// <summary>
	/// Runs over several frames: any open row is collapsed and a 0.1 s pause follows, then a
	/// different row gets a 0.3 s expansion, while a second tap on the same row only collapses it.
	/// Both waits use Time.realtimeSinceStartup, so they keep running even when Time.timeScale is
	/// 0.
	/// </summary>
	public IEnumerator ExpandUpgrade(int index) // Animate expanding or contracting the panel an upgrade object resides in
	{
		panelScrollView.widgetsAreStatic = false;
		int i;
		float waitTime; 
		for(i=0;i<purchaseButton.Length;i++) // blocks menu from changing while animating another panel
			purchaseButton[i].isEnabled = false;
		
		// expandedIndex still holds the old row after this block; the test below uses that to tell
		// a second tap on the same row (collapse only) from a tap on another row.
		if(expandedIndex != -1) // Clear the prior panel and release the purchaseGroups to be added to the scrollView panel
		{
			NGUITools.SetActive(purchaseExpanded[expandedIndex],false);
			// Content returns to y 0, the row background to height 30, its collider to height 120
			// at centre -26 and the scroll background to 2140, undoing the expanded values set
			// below.
			purchaseMenuContent.localPosition = new Vector3(purchaseMenuContent.localPosition.x, 0, purchaseMenuContent.localPosition.z);
			purchaseButtonBackground[expandedIndex].transform.localScale = new Vector3(purchaseButtonBackground[expandedIndex].transform.localScale.x, 30, purchaseButtonBackground[expandedIndex].transform.localScale.z);
			purchaseButtonCollider[expandedIndex].size = new Vector3(purchaseButtonCollider[expandedIndex].size.x, 120, purchaseButtonCollider[expandedIndex].size.z);
			purchaseButtonCollider[expandedIndex].center = new Vector3(purchaseButtonCollider[expandedIndex].center.x, -26, purchaseButtonCollider[expandedIndex].center.z);
			scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, 2140, scrollView_Background.localScale.z);
			
			// Rows below the old one go back under purchaseMenu, so moving the content no longer
			// moves them.
			for(i=expandedIndex+1; i<purchaseGroup.Length; i++)
				purchaseGroup[i].parent = purchaseMenu.transform; 
				
			// Clearing the flag ends any TweenButton pulse on the old row's buy button.
			canPurchaseMenuItem = false;
			
			waitTime = Time.realtimeSinceStartup + .1f;
			while(Time.realtimeSinceStartup < waitTime)
				yield return null;
				
			if(tutorialActive)
				NGUITools.SetActive(tutorialHighlightShop,true);
			
		}
		
		float lowerBoundCoord;
		
		if(index != expandedIndex) // Expand the selected panel and anchor the purchaseGroups back to the scrollView panel, in place
		{
			expandedIndex = index;
			
			if(tutorialActive)
				NGUITools.SetActive(tutorialHighlightShop,false);
			

			// Rows below the chosen one are parented to purchaseMenuContent, so the -147 tween
			// below shifts them down along with it.
			for(i=index+1; i<purchaseGroup.Length; i++)
			{
				purchaseGroup[i].parent = purchaseMenuContent;
			}
			
			// 2296 is 156 more than the collapsed 2140, extending the scroll range for the open
			// row.
			scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, 2296, scrollView_Background.localScale.z);
			
			TweenPosition.Begin(purchaseMenuContent.gameObject, 0.3f, new Vector3(0, -147, 0));
			TweenScale.Begin(purchaseButtonBackground[index], 0.3f, new Vector3(360,147,1));
			// The row's collider doubles from 120 to 240 tall, matching the enlarged background.
			purchaseButtonCollider[index].size = new Vector3(purchaseButtonCollider[index].size.x, 240, purchaseButtonCollider[index].size.z);
			purchaseButtonCollider[index].center = new Vector3(purchaseButtonCollider[index].center.x, -85, purchaseButtonCollider[index].center.z);
			
			// Wait out the 0.3 s tweens before showing the expanded content.
			waitTime = Time.realtimeSinceStartup + .3f;
			while(Time.realtimeSinceStartup < waitTime)
				yield return null;
				
			NGUITools.SetActive(purchaseExpanded[index],true);
			
			float upperBoundCoord;
			float upperBoundScrollValue;
			float lowerBoundScrollValue;
			
			// Rows are 140 units apart. With index 5 and no ad banner, upper is 725 and lower is
			// 450; a banner lowers both, by its height over 1.22 and over 2 respectively.
			upperBoundCoord = 140 * index + 25 - (inputManager.adBannerYSize/1.22f);
			lowerBoundCoord = 140 * index - 250 - (inputManager.adBannerYSize/2);
			
			Debug.Log("lowerBoundCoord is " + lowerBoundCoord + " and upperBoundCoord is " + upperBoundCoord + " and index is " + index);
			
			// The clamps keep the targets within 0 to 1600.
			if(upperBoundCoord > 1600)
				upperBoundCoord = 1600;
				
			if(lowerBoundCoord < 0)
				lowerBoundCoord = 0;
				
			// Coordinates become scroll fractions by dividing by the background height less 540;
			// in the example the divisor is 1756, giving about 0.413 and 0.256.
			upperBoundScrollValue = upperBoundCoord/(scrollView_Background.localScale.y - 540);
			lowerBoundScrollValue = lowerBoundCoord/(scrollView_Background.localScale.y - 540);
			
			Debug.Log("Menu position is " + scrollViewBar.scrollValue + " or " +(scrollViewBar.scrollValue * (scrollView_Background.localScale.y)));
			
			// The panel springs, with strength 8, only when the current scroll lies outside that
			// band, going to the nearer bound scaled by the panel's y scale; inside the band it
			// stays put.
			if(scrollViewBar.scrollValue < lowerBoundScrollValue)
				SpringPanel.Begin(scrollViewPanelObject, new Vector3( 0, (lowerBoundCoord)*panelScrollView.transform.localScale.y , 0), 8);
			else if (scrollViewBar.scrollValue > upperBoundScrollValue)
				SpringPanel.Begin(scrollViewPanelObject, new Vector3( 0, (upperBoundCoord)*panelScrollView.transform.localScale.y), 8);
				
			// Affordable, applicable items set canPurchaseMenuItem and pulse the buy button;
			// otherwise the button is left plain white and no pulse starts.
			if(data.upgrades[index].price <= bux && !(data.upgrades[index].notApplicable))
			{
				canPurchaseMenuItem = true;
				StartCoroutine(TweenButton(purchaseBuyButtonBackground[index]));
			}
			else
				purchaseBuyButtonBackground[index].GetComponent<UISprite>().color = Color.white;
			
		}
		else
		{
			// On a second tap the row stays collapsed. Because the background is back at 2140, a
			// panel scrolled beyond 1585 (less half the banner height) times its scale springs
			// back to that position.
			expandedIndex = -1;
		
			lowerBoundCoord = 1585 - (inputManager.adBannerYSize/2);
				
			if(scrollViewPanelObject.transform.localPosition.y > lowerBoundCoord * panelScrollView.transform.localScale.y ) 
				SpringPanel.Begin(scrollViewPanelObject, new Vector3( 0, (lowerBoundCoord)*panelScrollView.transform.localScale.y , 0), 8);
		}
		
		for(i=0;i<purchaseButton.Length;i++) // Allows the menu to function again
			purchaseButton[i].isEnabled = true;
			
		panelScrollView.Refresh();
		panelScrollView.widgetsAreStatic = true;
			
	}


	/// <summary>
	/// Pulses a buy button yellow then white, one second each, without end. It checks
	/// canPurchaseMenuItem every frame and stops once the flag is false, which is how ExpandUpgrade
	/// and PurchaseUpgrade end it. Because the flag is shared, clearing it stops every running
	/// pulse at once.
	/// </summary>
	public IEnumerator TweenButton(GameObject thisButton)
	{
		float waitTime;

		while(true)
		{
			TweenColor.Begin(thisButton,1,Color.yellow);
			
			waitTime = Time.realtimeSinceStartup + 1;
			
			while(Time.realtimeSinceStartup < waitTime)
				{
					if(!canPurchaseMenuItem)
						yield break;
					yield return null;
				}
			
			TweenColor.Begin(thisButton,1,Color.white);
			
			waitTime = Time.realtimeSinceStartup + 1;
			while(Time.realtimeSinceStartup < waitTime)
				{
					if(!canPurchaseMenuItem)
						yield break;
					yield return null;
				}
		}
	}

	/// <summary>
	/// Parameterless buy-button callbacks; each passes its row index, which is also the
	/// data.upgrades index, to PurchaseUpgrade.
	/// </summary>
	public void Purchase0_BuyButton(){PurchaseUpgrade(0);}
	public void Purchase1_BuyButton(){PurchaseUpgrade(1);}
	public void Purchase2_BuyButton(){PurchaseUpgrade(2);}
	public void Purchase3_BuyButton(){PurchaseUpgrade(3);}
	public void Purchase4_BuyButton(){PurchaseUpgrade(4);}
	public void Purchase5_BuyButton(){PurchaseUpgrade(5);}
	public void Purchase6_BuyButton(){PurchaseUpgrade(6);}
	public void Purchase7_BuyButton(){PurchaseUpgrade(7);}
	public void Purchase8_BuyButton(){PurchaseUpgrade(8);}
	public void Purchase9_BuyButton(){PurchaseUpgrade(9);}
	public void Purchase10_BuyButton(){PurchaseUpgrade(10);}
	public void Purchase11_BuyButton(){PurchaseUpgrade(11);}
	public void Purchase12_BuyButton(){PurchaseUpgrade(12);}
	public void Purchase13_BuyButton(){PurchaseUpgrade(13);}
	public void Purchase14_BuyButton(){PurchaseUpgrade(14);}


	/// <summary>
	/// Buys one unit into stock; only numUpgrades grows here and numUpgradesApplied is untouched.
	/// The same price and notApplicable test as in ExpandUpgrade gates it; failing it plays
	/// deniedSound and changes nothing.
	/// </summary>
	public void PurchaseUpgrade(int index)
	{
		if(data.upgrades[index].price <= bux && !(data.upgrades[index].notApplicable))
		{
			audio.PlayOneShot(cashSound,1); 
			
			// The price is negated and cast to int before UpdateBux applies it.
			UpdateBux((int)(-data.upgrades[index].price)); //deduct the cost from the wallet

			// A sale covers one purchase only: a sale price of 50 is paid once, and the price then
			// becomes 100. Indices 13 and above keep onSale and their price unchanged.
			if(data.upgrades[index].onSale && index < 13)
			{
				data.upgrades[index].onSale = false;
				data.upgrades[index].price = data.upgrades[index].price * 2; // ongoing sale happens once, then price doubles
			}
		
			data.upgrades[index].numUpgrades = data.upgrades[index].numUpgrades + 1; // adds another of this upgrade to inventory 
			// Achievement progress is numTotalUpgrades times 4, so the 25th purchase reports 100
			// and later purchases report nothing.
			numTotalUpgrades++;
			if(numTotalUpgrades <= 25)
				ReportAchievement("005",numTotalUpgrades*4);
			if(tutorialActive && tutorialStep == 18)
				StartCoroutine(AdvanceTutorial()); // advance tutorial off purchasing a number of upgrades

			UpdatePurchaseMenu();
			
			// After paying, bux has dropped and the price may have doubled, so the item can become
			// unaffordable; in that case the pulse stops and the button goes back to white.
			if(data.upgrades[index].price > bux || data.upgrades[index].notApplicable)
			{
				canPurchaseMenuItem = false;
				purchaseBuyButtonBackground[index].GetComponent<UISprite>().color = Color.white;
			}
		}
		else
			audio.PlayOneShot(deniedSound,1); 
	}


	/// <summary>
	/// Rebuilds the floor menu in order: prices first, then the lock state of option 4, then the
	/// row layout for the warden's quarters offer.
	/// </summary>
	public void UpdateFloorMenu()
	{
	panelScrollView.widgetsAreStatic = false;
	// This must run first, because it writes a price into floorMenuCost[4] that the locked branch
	// below overwrites.
	UpdateFloorCosts();

	// Option 4 stays locked until numFloors reaches 4, showing the locked text at x -80 with no
	// money icon. Once it unlocks, the icon returns and the text moves to x -35 beside it.
	if(numFloors < 4)
	{
	floorMenuCost[4].text = data.textManager.GetText( "PURCHASE_MENU_LOCKED");
	NGUITools.SetActive(floorOption4_moneyIcon,false);
	floorMenuCost[4].transform.localPosition = new Vector3(-80, floorMenuCost[4].transform.localPosition.y, floorMenuCost[4].transform.localPosition.z);

	}
	else
	{
	NGUITools.SetActive(floorOption4_moneyIcon,true);
	floorMenuCost[4].transform.localPosition = new Vector3(-35, floorMenuCost[4].transform.localPosition.y, floorMenuCost[4].transform.localPosition.z);
	}
		
	// Base background height with option 0 hidden; the offer branch adds 140 for it, giving 750.
	scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, 610, scrollView_Background.localScale.z);

	// Without the offer, option 0 is hidden and options 1 to 4 sit 140 apart, from y 10 down to
	// -410.
	if(!showWardensQuartersOffer)
	{
		if(floorOption[0].gameObject.activeSelf)
			NGUITools.SetActive(floorOption[0].gameObject,false);

		floorOption[1].localPosition = new Vector3(floorOption[1].localPosition.x, 10, floorOption[1].localPosition.z);
		floorOption[2].localPosition = new Vector3(floorOption[2].localPosition.x, -130, floorOption[2].localPosition.z);
		floorOption[3].localPosition = new Vector3(floorOption[3].localPosition.x, -270, floorOption[3].localPosition.z);
		floorOption[4].localPosition = new Vector3(floorOption[4].localPosition.x, -410, floorOption[4].localPosition.z);
	}
	else
	{
		// With the offer, option 0 is shown at the top and every other option moves down one
		// 140-unit step, to -130 through -550.
		if(!floorOption[0].gameObject.activeSelf)
			NGUITools.SetActive(floorOption[0].gameObject,true);

		floorOption[1].localPosition = new Vector3(floorOption[1].localPosition.x, -130, floorOption[1].localPosition.z);
		floorOption[2].localPosition = new Vector3(floorOption[2].localPosition.x, -270, floorOption[2].localPosition.z);
		floorOption[3].localPosition = new Vector3(floorOption[3].localPosition.x, -410, floorOption[3].localPosition.z);
		floorOption[4].localPosition = new Vector3(floorOption[4].localPosition.x, -550, floorOption[4].localPosition.z);
		
		scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollView_Background.localScale.y + 140, scrollView_Background.localScale.z);

	}

		panelScrollView.Refresh();
		panelScrollView.widgetsAreStatic = true;

	}
	/// <summary>
	/// Each displayed price is that option's cost plus baseFloorCost, formatted with "n0" as a
	/// whole number with group separators in the current culture; 5000 plus 1000 shows 6,000 under
	/// an English culture. Option 0 gets no price here.
	/// </summary>
	public void UpdateFloorCosts()
	{
		floorMenuCost[1].text = (cellFloorCost + baseFloorCost).ToString("n0");
		floorMenuCost[2].text = (shopFloorCost + baseFloorCost).ToString("n0");
		floorMenuCost[3].text = (infirmaryFloorCost + baseFloorCost).ToString("n0");
		floorMenuCost[4].text = (gymFloorCost + baseFloorCost).ToString("n0");
	}

	/// <summary>
	/// Each of the five floor options starts ExpandFloor with its own index, matching
	/// floorOption[0] to floorOption[4].
	/// </summary>
	public void FloorMenu0_Button(){StartCoroutine(ExpandFloor(0));}
	public void FloorMenu1_Button(){StartCoroutine(ExpandFloor(1));}
	public void FloorMenu2_Button(){StartCoroutine(ExpandFloor(2));}
	public void FloorMenu3_Button(){StartCoroutine(ExpandFloor(3));}
	public void FloorMenu4_Button(){StartCoroutine(ExpandFloor(4));}
}
