/*
 * Opens one named game menu. While the tutorial runs, the requested key is first narrowed to what
 * the current step allows, and a pending one-time message can then take over the request. The game
 * is paused and masked and the previous menu is closed, then one switch case fills that menu's
 * text, toggles NGUI objects and sizes shared layout pieces from the measured text. Most cases
 * reuse one scroll view whose background height comes from the content and is raised to at least
 * 499 after the switch. Each case sets its own menu flag, and menuParoleComplete also gates the
 * government-visit message at the top. The slide-in coroutine starts last, once all layout is
 * done.
 */
using UnityEngine;
using System;


public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// thisMenu is a key matched against the case labels below. A key with no case, such as
	/// "menuWait", still gets the shared pause, mask, background floor and tween, but nothing
	/// menu-specific runs.
	/// </summary>
	public virtual void EnableMenu(String thisMenu) {
		
		// During the tutorial the key is rewritten so the player can reach only the menu the
		// current step teaches, plus the confirm dialog; anything else becomes "menuTutorial".
		// Example: at step 9 a request for "menuHire" becomes "menuTutorial", while "menuProfile"
		// and "menuConfirm" pass through unchanged.
		if (tutorialActive) {
			switch (tutorialStep) {
				
			case 1: // hire
				if (thisMenu != "menuHire" && thisMenu != "menuConfirm") {
					thisMenu = "menuTutorial";
				}
				break;
				
			case 2: // floor
				// Step 2 leaves the method at once. No menu opens, time isn't stopped, and no
				// pending message flag is read or cleared.
				return;
				
			case 9: // ext
				if (thisMenu != "menuProfile" && thisMenu != "menuConfirm") {
					thisMenu = "menuTutorial";
				}
				break;
				
			case 18: // shop
				if (thisMenu != "menuPurchase" && thisMenu != "menuConfirm") {
					thisMenu = "menuTutorial";
				}
				break;
			
			case 22: // upgr
				if (thisMenu != "menuUpgrade" && thisMenu != "menuConfirm") {
					thisMenu = "menuTutorial";
				}
				break;
			// Every tutorial step not listed above lets only the confirm dialog through.
			default:

				if (thisMenu != "menuConfirm")
				{
					thisMenu = "menuTutorial";
				}
			
				break;
			}
		}
		
		// The flag is set on every call while any of the first four plaque entries is true. It is
		// cleared below only when the plaque message is the one actually chosen.
		if (unlockedPlaque[0] || unlockedPlaque[1] || unlockedPlaque[2] || unlockedPlaque[3])
			unlockPlaqueMessage = true;
		
		
		// A pending message replaces whatever was asked for, even a tutorial redirect made above.
		// Only one is shown per call, in this order: super-max, then government visit, then
		// plaque. Each flag is cleared when its message is chosen, so a lower-priority flag stays
		// set and can win on a later call.
		if (showSuperMaxMessage) {
			thisMenu = "menuMessage";
			showSuperMaxMessage = false;
		}
		else if (showGovVisitMessage && menuParoleComplete) {
			// The government-visit message waits until menuParoleComplete is true, which the
			// "menuParoleComplete" case below sets when that menu opens.
			thisMenu = "menuMessage";
			showGovVisitMessage = false;
		}
		else if (unlockPlaqueMessage) {
			thisMenu = "menuMessage";
			unlockPlaqueMessage = false;
		}
		
		// NGUI panels with static widgets don't pick up moved widgets. These two are switched back
		// to dynamic so the repositioning done by the cases below shows up.
		panelScrollView.widgetsAreStatic = false;
		panelCancelButton.widgetsAreStatic = false;
		
		// DisableMenu is skipped only for "menuWait". Every other key closes the open menu before
		// its own objects are activated.
		if (thisMenu != "menuWait") DisableMenu("toEnable");
		
		// A time scale of zero halts scaled-time game updates behind the menu. The chat bubble and
		// the tutorial overlay are the two keys that leave the game running.
		if (thisMenu != "menuChatBubble" && thisMenu != "menuTutorial") Time.timeScale = 0;
		
		// The tutorial overlay neither marks the game paused nor shows the mask, so the scene
		// beneath it stays in view and usable.
		if (thisMenu != "menuTutorial") {
			gamePaused = true;
			menuMask.SetActive(true);
		}
		
		
		inputManager.ZeroMomentum();
		
		// The running case refills menuObject. Cases that add nothing, such as confirm, tutorial,
		// chat bubble and move floor, leave it empty.
		menuObject.Clear();

		// This holds the y scale given to scrollView_Background, which acts as the height of the
		// shared scroll view. Cases that don't set it leave the background at its previous height,
		// and the check after the switch still applies.
		float scrollViewIncrement;

		switch (thisMenu) {
            
            case "menuParole":
                menuParole = true;
                // Requests are culled before the count is read, so the message, the button list
                // and the background height all use the trimmed list.
                CullParoleRequests();
			
                // Without the warden's quarters the "no quarters" text wins even when requests
                // exist. The empty string clears the message when there are requests to list.
                if (!haveWardensQuarters)
                    paroleMenuMessage.text = data.paroleRequestsNoWQText;
                else if (paroleRequest.Count == 0)
                    paroleMenuMessage.text = data.paroleRequestsNoneText;
                else
                    paroleMenuMessage.text = String.Empty;
				
                // Buttons list requests in reverse: button i shows entry Count-1-i. With 3
                // requests, button 0 shows index 2 and button 2 shows index 0. The portrait sprite
                // name joins the prisoner type and color into one atlas name.
                for (int i = 0; i < paroleRequest.Count; i ++)
                {
                    NGUITools.SetActive(paroleRequestButton[i], true);
				
                    paroleRequestName[i].text = paroleRequest[paroleRequest.Count - i - 1].inmateName;
                    paroleRequestCrime[i].text = paroleRequest[paroleRequest.Count - i - 1].rapSheet.crime;
                    paroleRequestImage[i].spriteName = "Portrait_Monster_" + paroleRequest[paroleRequest.Count - i - 1].prisonerType + "_" + paroleRequest[paroleRequest.Count - i - 1].prisonerColor;
				}

                // The remaining buttons up to ten are hidden, so a shorter list doesn't leave
                // stale entries from an earlier opening.
                for (int i = paroleRequest.Count; i < 10; i ++)
                    NGUITools.SetActive(paroleRequestButton[i], false);

                // Height is 80 plus 140 per request. With 3 requests that gives 500; with 2 it
                // gives 360, which the floor after the switch raises to 499.
                scrollViewIncrement = 80 + (paroleRequest.Count * 140);
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                // The three shared objects are added in this order because they are then
                // positioned by index 0, 1 and 2. All sit at x -350 and differ only in z (0, 5 and
                // -10). Most cases below repeat this same trio.
                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(paroleMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                // ResetPosition is called after the panel is activated and the background is
                // resized. The draggable list then starts at its initial scroll position and is
                // measured against the new height.
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                // The panels are refreshed after every label, sprite and transform change, so they
                // redraw with the new content.
                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
            
            case "menuRapSheet":

                menuRapSheet = true;
                
                // activeParoleRequest is used as a direct list index with no reversal. To show
                // what parole button i listed, it therefore has to hold Count-1-i.
                rapSheetName.text = paroleRequest[activeParoleRequest].inmateName;
                rapSheetTime.text = paroleRequest[activeParoleRequest].prisonTimeText;
                rapSheetFights.text = paroleRequest[activeParoleRequest].rapSheet.numInstigations.ToString();
                rapSheetMurders.text = paroleRequest[activeParoleRequest].rapSheet.numMurders.ToString();
                rapSheetCrime.text = paroleRequest[activeParoleRequest].rapSheet.crime;
                rapSheetRemarks.text = activeParoleRequestRemark;

                rapSheetPrisoner.spriteName = "Portrait_Monster_" + paroleRequest[activeParoleRequest].prisonerType + "_" + paroleRequest[activeParoleRequest].prisonerColor;

                // This fixed 480 is below the 499 floor, so the background ends up at 499.
                scrollViewIncrement = 480;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                // The rap sheet and the profile share rapSheetMenu. Here the profile content is
                // hidden and the parole buttons are shown; the "menuProfile" case does the
                // reverse.
                NGUITools.SetActive(profileContent, false);
                NGUITools.SetActive(profilePrisoner, true);
                NGUITools.SetActive(profileGuard, false);

                NGUITools.SetActive(rapSheetParoleButtons, true);
                NGUITools.SetActive(rapSheetMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuProfile":

                menuProfile = true;

                // The prisoner branch runs when `prisoner` passes Unity's object test, which is
                // false both for null and for a destroyed object. Otherwise the guard branch runs
                // and uses `guard`.
                if (prisoner) {
                    // This is a linear search, and the last match wins. If the prisoner isn't in
                    // prisonerList, profileIndex keeps whatever value it held before.
                    for (int i = 0; i < prisonerList.Count; i ++)
                        if (prisoner == prisonerList[i])
                            profileIndex = i;

                    UpdateProfileMenu(prisoner);

                    // The prisoner layout puts content at y -10, buttons at 20 and the strength
                    // row at -105. The guard layout uses -30, 40 and -75. The stats block
                    // therefore sits 30 lower for prisoners.
                    int contentIncrement = -10;
                    profileContent.transform.localPosition = new Vector3(profileContent.transform.localPosition.x, contentIncrement, profileContent.transform.localPosition.z);

                    int buttonsIncrement = 20;
                    profileButtons.transform.localPosition = new Vector3(profileButtons.transform.localPosition.x, buttonsIncrement, profileButtons.transform.localPosition.z);

                    int statsIncrement = -105;
                    profileStrength.transform.localPosition = new Vector3(profileStrength.transform.localPosition.x, statsIncrement, profileStrength.transform.localPosition.z);

                    // Prisoners show energy, strength, conduct and health and hide speed. Guards
                    // show health, strength and speed and hide energy and conduct.
                    NGUITools.SetActive(profilePrisoner, true);
                    NGUITools.SetActive(profileGuard, false);

                    NGUITools.SetActive(profileEnergy, true);
                    NGUITools.SetActive(profileStrength, true);
                    NGUITools.SetActive(profileConduct, true);
                    NGUITools.SetActive(profileHealth, true);
                    NGUITools.SetActive(profileSpeed, false);
                }
                else {
                    // This is the same last-match search over guardList. profileIndex is left
                    // unchanged when the guard isn't found.
                    for (int i = 0; i < guardList.Count; i ++)
                        if (guard == guardList[i])
                            profileIndex = i;

                    UpdateProfileMenu(guard);

                    int contentIncrement = -30;
                    profileContent.transform.localPosition = new Vector3(profileContent.transform.localPosition.x, contentIncrement, profileContent.transform.localPosition.z);

                    int buttonsIncrement = 40;
                    profileButtons.transform.localPosition = new Vector3(profileButtons.transform.localPosition.x, buttonsIncrement, profileButtons.transform.localPosition.z);

                    int statsIncrement = -75;
                    profileStrength.transform.localPosition = new Vector3(profileStrength.transform.localPosition.x, statsIncrement, profileStrength.transform.localPosition.z);

                    NGUITools.SetActive(profileGuard, true);
                    NGUITools.SetActive(profilePrisoner, false);

                    NGUITools.SetActive(profileHealth, true);
                    NGUITools.SetActive(profileStrength, true);
                    NGUITools.SetActive(profileSpeed, true);
                    NGUITools.SetActive(profileEnergy, false);
                    NGUITools.SetActive(profileConduct, false);
                }

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(rapSheetParoleButtons, false);
                NGUITools.SetActive(profileContent, true);
                NGUITools.SetActive(rapSheetMenu, true);

                // The inspector highlight is switched off once the profile opens during the
                // tutorial.
                if (tutorialActive)
                    NGUITools.SetActive(tutorialHighlightInspector, false);


                // As with the rap sheet, 480 is raised to 499 after the switch.
                scrollViewIncrement = 480;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuHire":

                menuHire = true;

                // The hire menu is filled before it is activated.
                UpdateHireMenu();

                // The hire menu is its own single animated object and doesn't use the shared
                // scroll view, so its layout doesn't depend on the background height.
                menuObject.Add(hireMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);


                NGUITools.SetActive(hireMenu, true);

                // The menu highlight is turned off once the hire menu is reached during the
                // tutorial.
                if (tutorialActive)
                    NGUITools.SetActive(tutorialHighlightMenu, false);

                panelHUD.Refresh();
                break;

            case "menuEvent":

                menuEvent = true;
                // The body is the event text with the warden's name appended. Its relativeSize.y,
                // the printed height in font-size units, grows with the wrapped lines and drives
                // every offset in this case.
                eventMenuMessageBody.text = activeEventText + data.eventWardenName;

                NGUITools.SetActive(eventMenuReward, true);
                // The reward row's y is 225 minus 22 per unit of body height, so it moves down as
                // the text grows. Example: a height of 4 puts it at 225 - 88 = 137.
                float eventRewardIncrement = 225 - eventMenuMessageBody.relativeSize.y * 22;
                eventMenuReward.transform.localPosition = new Vector3(eventMenuReward.transform.localPosition.x, eventRewardIncrement, eventMenuReward.transform.localPosition.z);

                eventMenuRewardMessage.text = eventMenuRewardString + " " + activeEvent.reward;

                // The star's x is -175 plus the printed width times the label's scale, placing it
                // just past the reward text. It uses the text as it stands here, before any suffix
                // below is appended.
                float eventRewardStarIncrement = -175 + eventMenuRewardMessage.relativeSize.x * eventMenuRewardMessage.transform.localScale.x;
                eventMenuRewardStar.transform.localPosition = new Vector3(eventRewardStarIncrement, eventMenuRewardStar.transform.localPosition.y, eventMenuRewardStar.transform.localPosition.z);

                // Only Crowded and Trade events get a suffix; all other types keep the bare reward
                // line. The "n0" format adds group separators with no decimals, so 25000 prints as
                // "25,000" in an English culture.
                switch (activeEvent.eventType) {
                case EnumEventType.Crowded:
                    eventMenuRewardMessage.text = eventMenuRewardMessage.text + "     " + menuForString + "  " + activeEvent.numValue1 + "  " + menuPrisonersString;
                    break;
                case EnumEventType.Trade:
                    eventMenuRewardMessage.text = eventMenuRewardMessage.text + "     " + menuForString + "  $" + activeEvent.numValue1.ToString("n0");
                    break;
                }

				
				
                // The upper paper grows by 22 per unit of body height above 2.5. Example: a height
                // of 4 gives 90 + 1.5 × 22 = 123. The lower paper is then placed at 230 - 123 =
                // 107 and starts at a fixed height of 122.
                float paperIncrement = 90 + ((eventMenuMessageBody.relativeSize.y - 2.5f) * 22);
                eventMenuPaperUpper.localScale = new Vector3(eventMenuPaperUpper.localScale.x, paperIncrement, eventMenuPaperUpper.localScale.z);

                float paperLowerPos = 230 - eventMenuPaperUpper.localScale.y;
                eventMenuPaperLower.localPosition = new Vector3(eventMenuPaperLower.localPosition.x, paperLowerPos, eventMenuPaperLower.localPosition.z);
                paperIncrement = 122;
                eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);

                // The two paper pieces must reach at least 430 together. In the example, 123 + 122
                // = 245, so the lower piece grows to 430 - 123 = 307. A body of height 20 gives an
                // upper piece of 475, and the lower piece keeps 122.
                if (eventMenuPaperUpper.localScale.y + eventMenuPaperLower.localScale.y < 430) {
                    paperIncrement = 430 - eventMenuPaperUpper.localScale.y;
                    eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);
                }

                // Exactly one of the three button sets ends up active: accept/decline when the
                // player has a choice, otherwise the OK-accept button.
                if (activeEventPlayerOption) {
                    NGUITools.SetActive(eventMenuButtonAcceptDecline, true);

                    NGUITools.SetActive(eventMenuButtonOKAccept, false);
                    NGUITools.SetActive(eventMenuButtonOK, false);



                    // The button sits at 5 minus 22 per unit of body height but never above -255.
                    // A height of 4 gives -83, which is clamped to -255; a height of 15 gives
                    // -325, which stays.
                    eventRewardIncrement = 5 - eventMenuMessageBody.relativeSize.y * 22;
                    eventMenuButtonAcceptDecline.transform.localPosition = new Vector3(eventMenuButtonAcceptDecline.transform.localPosition.x, eventRewardIncrement, eventMenuButtonAcceptDecline.transform.localPosition.z);
					
                    if (eventMenuButtonAcceptDecline.transform.localPosition.y > -255) {
                        eventRewardIncrement = -255;
                        eventMenuButtonAcceptDecline.transform.localPosition = new Vector3(eventMenuButtonAcceptDecline.transform.localPosition.x, eventRewardIncrement, eventMenuButtonAcceptDecline.transform.localPosition.z);
                    }



                    // The background is 305 plus 22 per unit of body height. A height of 4 gives
                    // 393, later raised to 499; a height of 12 gives 569.
                    scrollViewIncrement = 305 + (eventMenuMessageBody.relativeSize.y * 22);
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
                }
                else {
                    NGUITools.SetActive(eventMenuButtonOKAccept, true);

                    NGUITools.SetActive(eventMenuButtonOK, false);
                    NGUITools.SetActive(eventMenuButtonAcceptDecline, false);

                    eventRewardIncrement = 5 - eventMenuMessageBody.relativeSize.y * 22;
                    eventMenuButtonOKAccept.transform.localPosition = new Vector3(eventMenuButtonOKAccept.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOKAccept.transform.localPosition.z);
					
                    if (eventMenuButtonOKAccept.transform.localPosition.y > -255) {
                        eventRewardIncrement = -255;
                        eventMenuButtonOKAccept.transform.localPosition = new Vector3(eventMenuButtonOKAccept.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOKAccept.transform.localPosition.z);
                    }

                    scrollViewIncrement = 305 + (eventMenuMessageBody.relativeSize.y * 22);
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                }

                // Backgrounds taller than 560, meaning a body height above about 11.6 since (560 -
                // 305) / 22 ≈ 11.6, shift the event menu to x -5.
                if (scrollView_Background.localScale.y > 560) {
                    float xIncrement = -5;
                    eventMenu.transform.localPosition = new Vector3(xIncrement, eventMenu.transform.localPosition.y, eventMenu.transform.localPosition.z);
                }
					
       
                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);
                NGUITools.SetActive(eventMenu, true);

                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();


                panelScrollView.Refresh();
                panelHUD.Refresh();
                break;
			
            case "menuEventComplete":
			
                menuEventComplete = true;
                // Completion reuses the event menu panel, its body label and its paper pieces.
                // Only the reward row and the OK button differ from "menuEvent".
                eventMenuMessageBody.text = activeEventText + data.eventWardenName;
			
                // activeEventComplete decides whether a reward row is shown. Both branches set
                // paperOffset to the same 2.5 and place the OK button the same way.
                if (activeEventComplete) {
			
                    NGUITools.SetActive(eventMenuReward, true);
                    eventRewardIncrement = 225 - eventMenuMessageBody.relativeSize.y * 22;
                    eventMenuReward.transform.localPosition = new Vector3(eventMenuReward.transform.localPosition.x, eventRewardIncrement, eventMenuReward.transform.localPosition.z);
				
                    eventMenuRewardMessage.text = eventMenuRewardString + " " + activeEvent.reward;
				
                    eventRewardStarIncrement = -175 + eventMenuRewardMessage.relativeSize.x * eventMenuRewardMessage.transform.localScale.x;
                    eventMenuRewardStar.transform.localPosition = new Vector3(eventRewardStarIncrement, eventMenuRewardStar.transform.localPosition.y, eventMenuRewardStar.transform.localPosition.z);
				
                    // paperOffset is a field rather than a local. The "menuMessage" case reads its
                    // last value, so what is set here carries over to later messages.
                    paperOffset = 2.5f;
					
                    // An inspection event with exactly four inspectors killed unlocks the security
                    // cameras once: the reward text is swapped and the star hidden. The flag set
                    // here keeps later inspection events from repeating it.
                    if (activeEvent.eventType == EnumEventType.Inspection && numInspectorsKilled == 4 && !securityCamerasUnlocked) {
                        securityCamerasUnlocked = true;
                        eventMenuRewardMessage.text = data.textManager.GetText("MENU_EVENT_SECURITY_CAMERA_REWARD");
                        NGUITools.SetActive(eventMenuRewardStar, false);
                    }
                    else NGUITools.SetActive(eventMenuRewardStar, true);

                    // The OK button's y uses the same 5 - 22 × height rule as the event buttons.
                    // Its -255 clamp is applied further down, after the paper is sized.
                    eventRewardIncrement = 5 - eventMenuMessageBody.relativeSize.y * 22;
                    eventMenuButtonOK.transform.localPosition = new Vector3(eventMenuButtonOK.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOK.transform.localPosition.z);

                    scrollViewIncrement = 305 + (eventMenuMessageBody.relativeSize.y * 22);
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
                }
                else {
			
                    NGUITools.SetActive(eventMenuReward, false);
                    paperOffset = 2.5f;

                    eventRewardIncrement = 5 - eventMenuMessageBody.relativeSize.y * 22;
                    eventMenuButtonOK.transform.localPosition = new Vector3(eventMenuButtonOK.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOK.transform.localPosition.z);

                    scrollViewIncrement = 305 + (eventMenuMessageBody.relativeSize.y * 22);
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
                }
				
				
                // The paper follows the "menuEvent" rule but takes its offset from paperOffset.
                // The lower piece is 45 + (2.5 + 1) × 22 = 122, the same height "menuEvent" uses
                // directly.
                paperIncrement = 90 + ((eventMenuMessageBody.relativeSize.y - paperOffset) * 22);
                eventMenuPaperUpper.localScale = new Vector3(eventMenuPaperUpper.localScale.x, paperIncrement, eventMenuPaperUpper.localScale.z);
				
                paperLowerPos = 230 - eventMenuPaperUpper.localScale.y;
                eventMenuPaperLower.localPosition = new Vector3(eventMenuPaperLower.localPosition.x, paperLowerPos, eventMenuPaperLower.localPosition.z);
                paperIncrement = (45 + ((paperOffset + 1) * 22));
                eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);
				
                if (eventMenuPaperUpper.localScale.y + eventMenuPaperLower.localScale.y < 430) {
                    paperIncrement = 430 - eventMenuPaperUpper.localScale.y;
                    eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);
                }
				
                // The OK button is clamped to at most -255, as in "menuEvent". A body height of 4
                // gives -83, which becomes -255.
                if (eventMenuButtonOK.transform.localPosition.y > -255) {
                    eventRewardIncrement = -255;
                    eventMenuButtonOK.transform.localPosition = new Vector3(eventMenuButtonOK.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOK.transform.localPosition.z);
                }

                // Only the plain OK button is active on a completion screen; the two other event
                // button sets are hidden.
                NGUITools.SetActive(eventMenuButtonOK, true);

                NGUITools.SetActive(eventMenuButtonOKAccept, false);
                NGUITools.SetActive(eventMenuButtonAcceptDecline, false);

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);
				
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);
                NGUITools.SetActive(eventMenu, true);

                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();

			
                panelScrollView.Refresh();

                panelHUD.Refresh();
                break;
			
            case "menuParoleComplete":
			
                menuParoleComplete = true;
                eventMenuMessageBody.text = activeEventText + data.eventWardenName;
			
                if (activeParoleComplete) {
            
                    // Parole completion always shows a reward of exactly 1 when granted, rather
                    // than a value taken from an event.
                    NGUITools.SetActive(eventMenuReward, true); eventMenuRewardMessage.text = eventMenuRewardString + " 1";
                    NGUITools.SetActive(eventMenuRewardStar, true);
                    // This row uses its own rule, 260 minus 26 per unit of body height. Example: a
                    // height of 4 gives 260 - 104 = 156.
                    eventRewardIncrement = 260 - eventMenuMessageBody.relativeSize.y * 26;
                    eventMenuReward.transform.localPosition = new Vector3(eventMenuReward.transform.localPosition.x, eventRewardIncrement, eventMenuReward.transform.localPosition.z);
                    eventRewardStarIncrement = -175 + eventMenuRewardMessage.relativeSize.x * eventMenuRewardMessage.transform.localScale.x;
                    eventMenuRewardStar.transform.localPosition = new Vector3(eventRewardStarIncrement, eventMenuRewardStar.transform.localPosition.y, eventMenuRewardStar.transform.localPosition.z);
				
                    paperOffset = 2.5f;
                }
                else {
			
                    NGUITools.SetActive(eventMenuReward, false);
                    paperOffset = 2.5f;
                }


                NGUITools.SetActive(eventMenuButtonOK, true);

                NGUITools.SetActive(eventMenuButtonOKAccept, false);
                NGUITools.SetActive(eventMenuButtonAcceptDecline, false);


                // The button, background, paper and clamp steps below repeat the
                // "menuEventComplete" formulas with paperOffset at 2.5.
                eventRewardIncrement = 5 - eventMenuMessageBody.relativeSize.y * 22;
                eventMenuButtonOK.transform.localPosition = new Vector3(eventMenuButtonOK.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOK.transform.localPosition.z);

                scrollViewIncrement = 305 + (eventMenuMessageBody.relativeSize.y * 22);
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
            
                paperIncrement = 90 + ((eventMenuMessageBody.relativeSize.y - paperOffset) * 22);
                eventMenuPaperUpper.localScale = new Vector3(eventMenuPaperUpper.localScale.x, paperIncrement, eventMenuPaperUpper.localScale.z);
			
                paperLowerPos = 230 - eventMenuPaperUpper.localScale.y;
                eventMenuPaperLower.localPosition = new Vector3(eventMenuPaperLower.localPosition.x, paperLowerPos, eventMenuPaperLower.localPosition.z);
                paperIncrement = (45 + ((paperOffset + 1) * 22));
                eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);
			
                if (eventMenuPaperUpper.localScale.y + eventMenuPaperLower.localScale.y < 430) {
                    paperIncrement = 430 - eventMenuPaperUpper.localScale.y;
                    eventMenuPaperLower.localScale = new Vector3(eventMenuPaperLower.localScale.x, paperIncrement, eventMenuPaperLower.localScale.z);
                }
				
                if (eventMenuButtonOK.transform.localPosition.y > -255) {
                    eventRewardIncrement = -255;
                    eventMenuButtonOK.transform.localPosition = new Vector3(eventMenuButtonOK.transform.localPosition.x, eventRewardIncrement, eventMenuButtonOK.transform.localPosition.z);
                }

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(eventMenu, true);

                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();


                panelScrollView.Refresh();

                panelHUD.Refresh();
                break;
			
			
            case "menuUpgrade":

                menuUpgrade = true;

                // upgradeIndex counts matching upgrades and also serves as the next slot to fill.
                // After the loop it holds the match count, which drives the hiding and the height
                // below.
                upgradeIndex = 0;

                for (int i = 0; i < data.upgrades.Length; i ++) {
                    // Because && binds tighter than ||, each tag is tested together with its own
                    // category clause. Upgrade index 12 is added for Cell, WorkBench, InfirmaryBed
                    // and WeightBench selections but not for Guard or Prisoner. A tag matching
                    // none of these leaves upgradeIndex at 0, so every slot is hidden.
                    if (activeSelection.tag == "Cell" && (data.upgrades[i].category == ItemCategory.Cell || i == 12)
                        || activeSelection.tag == "Guard" && data.upgrades[i].category == ItemCategory.Guard
                        || activeSelection.tag == "WorkBench" && (data.upgrades[i].category == ItemCategory.Shop || i == 12)
                        || activeSelection.tag == "InfirmaryBed" && (data.upgrades[i].category == ItemCategory.Infirmary || i == 12)
                        || activeSelection.tag == "WeightBench" && (data.upgrades[i].category == ItemCategory.Gym || i == 12)
                        || activeSelection.tag == "Prisoner" && data.upgrades[i].category == ItemCategory.Prisoner) {
                        upgradeName[upgradeIndex].text = data.upgrades[i].label;
                        upgradeIcon[upgradeIndex].spriteName = data.upgrades[i].image;
                        NGUITools.SetActive(upgradeObject[upgradeIndex], true);

                        upgradeIndex ++;
                    }
                }

                // Slots past the last match are hidden, so slots shown on an earlier opening don't
                // linger.
                for (int i = upgradeIndex; i < upgradeObject.Length; i ++)
                    NGUITools.SetActive(upgradeObject[i], false);

                // UpdateUpgradeMenu runs after the slots are chosen, so it sees the final
                // upgradeIndex and the active slot set.
                UpdateUpgradeMenu();

                // Height is 150 per shown upgrade plus 90. Three upgrades give 540. One upgrade
                // gives 240, which is raised to 350 here and then to 499 by the floor after the
                // switch.
                scrollViewIncrement = upgradeIndex * 150 + 90;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                if (scrollView_Background.localScale.y < 350) {
                    scrollViewIncrement = 350;
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
                }

                NGUITools.SetActive(upgradeMenu, true);

                // At tutorial step 22 the generic menu highlight gives way to the upgrade
                // highlight. In any other state a leftover upgrade highlight is switched off.
                if (tutorialActive && tutorialStep == 22) {
                    NGUITools.SetActive(tutorialHighlightMenu, false);
                    NGUITools.SetActive(tutorialHighlightUpgrade, true);
                }
					
                else if (tutorialHighlightUpgrade.activeSelf)
                    NGUITools.SetActive(tutorialHighlightUpgrade, false);


                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuPurchase":

                menuPurchase = true;

                UpdatePurchaseMenu();

                // This runs after UpdatePurchaseMenu, so every purchase button opens disabled
                // whatever that update set.
                for (int i = 0; i < purchaseButton.Length; i ++)
                    purchaseButton[i].isEnabled = false;


                // The shop list uses a fixed background height of 2140.
                scrollViewIncrement = 2140;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                // At tutorial step 18 the generic menu highlight gives way to the shop highlight.
                if (tutorialActive && tutorialStep == 18) {
                    NGUITools.SetActive(tutorialHighlightMenu, false);
                    NGUITools.SetActive(tutorialHighlightShop, true);
                }

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(purchaseMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuFloor":

                menuFloor = true;

                UpdateFloorMenu();

                // As in the shop, every floor option opens disabled, overriding anything
                // UpdateFloorMenu set.
                for (int i = 0; i < floorOptionButton.Length; i ++)
                    floorOptionButton[i].isEnabled = false;

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(floorMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuMoveFloor":

                menuMoveFloor = true;

                // Moving floors plays the metal click at 0.3 volume and shows a standalone panel
                // without the shared scroll view.
                audio.PlayOneShot(metalClickSound, 0.3f);

                UpdateMoveFloorMenu();

                NGUITools.SetActive(moveFloorMenu, true);

                panelHUD.Refresh();
                break;
			
            case "menuConfirm":
			
                menuConfirm = true;

                // The confirm dialog passes the tutorial filter at every step except step 2. Like
                // the next two cases, it only plays the new-message sound and shows its panel,
                // adding nothing to menuObject.
                audio.PlayOneShot(newMessageSound);

                NGUITools.SetActive(confirmMenu, true);
			
                panelHUD.Refresh();
                break;
			
            case "menuRateGame":
			
                menuRateGame = true;

                audio.PlayOneShot(newMessageSound);

                NGUITools.SetActive(rateGameMenu, true);
			
                panelHUD.Refresh();
                break;
			
            case "menuFacebook":
			
                menuFacebook = true;

                audio.PlayOneShot(newMessageSound);
			
                NGUITools.SetActive(facebookMenu, true);
			
                panelHUD.Refresh();
                break;
			
            case "menuDeadWarden":
			
                menuDeadWarden = true;

                // The dead-warden menu and the game menu below are each animated as a single
                // object at x -350.
                menuObject.Add(deadWardenMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
			
                NGUITools.SetActive(deadWardenMenu, true);
			
                panelHUD.Refresh();
                break;
			
            case "menuGame":
			
                menuGame = true;

                menuObject.Add(gameMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
			
                NGUITools.SetActive(gameMenu, true);
			
                panelHUD.Refresh();
                break;
			
            case "menuDebug":
			
                menuDebug = true;

                // The debug panel sits inside the shared scroll view with a fixed height of 2010.
                scrollViewIncrement = 2010;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                NGUITools.SetActive(debugMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);
			
                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
			
            case "menuMilestone":
			
                menuMilestone = true;

                // ResolveMilestone is called before any milestone figure below is read.
                ResolveMilestone();
			
                // With the warden's quarters the base sits at y 0 and the super-max section is
                // shown, giving a height of 1266. Without it, the base moves to y 210 and the
                // section is hidden, giving 1056. The 210 difference matches the base shift.
                if (haveWardensQuarters) {
                    milestoneMenuBase.localPosition = new Vector3(milestoneMenuBase.localPosition.x, 0, milestoneMenuBase.localPosition.z);
                    NGUITools.SetActive(milestoneMenuSuperMax, true);
				
                    // The percentage is floored. A superMaxPercent of 0.456 shows "45%".
                    milestoneMenu_superMaxPercent.text = Mathf.Floor(superMaxPercent * 100) + "%";
                    // The bar is 360 wide at 100%. The label follows the bar's end at -175 plus
                    // its width, capped at 105. At 0.5 the bar is 180 and the label sits at 5. At
                    // 0.9 the bar is 324 and the label at 149, which is capped to 105.
                    milestoneMenu_superMaxFull.localScale = new Vector3(360 * superMaxPercent, milestoneMenu_superMaxFull.localScale.y, milestoneMenu_superMaxFull.localScale.z);
                    milestoneMenu_superMaxPercent.gameObject.transform.localPosition = new Vector3(-175 + milestoneMenu_superMaxFull.localScale.x, milestoneMenu_superMaxPercent.gameObject.transform.localPosition.y, milestoneMenu_superMaxPercent.gameObject.transform.localPosition.z);
                    if (milestoneMenu_superMaxPercent.gameObject.transform.localPosition.x > 105)
                        milestoneMenu_superMaxPercent.gameObject.transform.localPosition = new Vector3(105, milestoneMenu_superMaxPercent.gameObject.transform.localPosition.y, milestoneMenu_superMaxPercent.gameObject.transform.localPosition.z);
				
                    // The super-max death count leaves out electric-chair deaths.
                    milestoneMenu_superMax_deaths.text = (numDeathsThisMilestone - numElectricChairDeathsThisMilestone).ToString();
                    milestoneMenu_superMax_fights.text = numInstigationsThisMilestone.ToString();
				
                    // Income per floor is shown only when net revenue is positive; otherwise "0"
                    // is shown.
                    if (netRevenueThisMilestone > 0)
                        milestoneMenu_superMax_income.text = (netRevenueThisMilestone / numFloors).ToString("n0");
                    else
                        milestoneMenu_superMax_income.text = "0";
				
                    scrollViewIncrement = 1266; // 1266
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
			
                }
                else {
			
                    milestoneMenuBase.localPosition = new Vector3(milestoneMenuBase.localPosition.x, 210, milestoneMenuBase.localPosition.z);
			
                    NGUITools.SetActive(milestoneMenuSuperMax, false);
                    scrollViewIncrement = 1056;
                    scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
			
                }
			
                milestoneMenu_prisoners.text = numPrisoners.ToString();
                milestoneMenu_prisonerBudget.text = prisonerBonusesThisMilestone.ToString("n0");
                milestoneMenu_guards.text = numGuards.ToString();
                milestoneMenu_guardPayroll.text = guardWagesThisMilestone.ToString("n0");
                milestoneMenu_licensePlates.text = numPlatesMadeThisMilestone.ToString("n0");
                milestoneMenu_shopIncome.text = licensePlateIncomeThisMilestone.ToString("n0");
                // Billable seconds count 2 per heal, and medical costs are heals times healCost.
                milestoneMenu_billableSeconds.text = (numHealsThisMilestone * 2).ToString("n0");
                milestoneMenu_medicalCosts.text = (numHealsThisMilestone * healCost).ToString("n0");
                milestoneMenu_deaths.text = numDeathsThisMilestone.ToString();
                // Funeral costs add both death kinds at their own rates. Example: 3 deaths at a
                // deathCost of 100 plus 1 chair death at 500 gives 800.
                milestoneMenu_funeralCosts.text = ((numDeathsThisMilestone * deathCost) + (numElectricChairDeathsThisMilestone * electricChairCost)).ToString("n0");
                milestoneMenu_numContraband.text = numContrabandFoundThisMilestone.ToString();
                // Contraband earnings are shown as a magnitude. Label slot 5 carries the sign as a
                // gained or lost word, using the first color for gains and the second for losses.
                milestoneMenu_contrabandEarnings.text = Mathf.Abs(contrabandEarningsThisMilestone).ToString("n0");

                if (contrabandEarningsThisMilestone >= 0) {
                    milestoneMenu_label_gainedLost[5].text = menuGainedString;
                    milestoneMenu_label_gainedLost[5].color = new Color(.2666f, .5216f, .2784f, 1f);
                }
                else {
                    milestoneMenu_label_gainedLost[5].text = menuLostString;
                    milestoneMenu_label_gainedLost[5].color = new Color(.5686f, 0, 0, 1);
                }

                // Net revenue follows the same magnitude-plus-label rule, with its text taken from
                // the text manager.
                milestoneMenu_netRevenue.text = Mathf.Abs(netRevenueThisMilestone).ToString("n0");

                if (netRevenueThisMilestone >= 0) {
                    milestoneMenu_label_netRevenue.text = data.textManager.GetText("MENU_MILESTONE_NET_REVENUE");
                    milestoneMenu_label_netRevenue.color = new Color(.2666f, .5216f, .2784f, 1f);
                }
                else {
                    milestoneMenu_label_netRevenue.text = data.textManager.GetText("MENU_MILESTONE_NET_LOSS");
                    milestoneMenu_label_netRevenue.color = new Color(.5686f, 0, 0, 1);
                }

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(milestoneMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);
			
                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;

            case "menuMessage":
			
                menuMessage = true;
                // These flags are cleared again here so that a direct request for "menuMessage"
                // also consumes them, not only the override at the top.
                showSuperMaxMessage = false;
                showGovVisitMessage = false;

                // The body's text has to be set before this call because its measured height
                // drives the layout. paperOffset is read from its last assignment; with 2.5, the
                // lower piece is 45 + 55 = 100. Example: a height of 4 gives an upper piece of 123
                // at position 107.
                float paperUpperIncrement = 90 + ((messageMenuMessageBody.relativeSize.y - paperOffset) * 22);
                messageMenuPaperUpper.localScale = new Vector3(messageMenuPaperUpper.localScale.x, paperUpperIncrement, messageMenuPaperUpper.localScale.z);
			
                paperLowerPos = 230 - messageMenuPaperUpper.localScale.y;
                messageMenuPaperLower.localPosition = new Vector3(messageMenuPaperLower.localPosition.x, paperLowerPos, messageMenuPaperLower.localPosition.z);
                float paperLowerIncrement = (45 + (paperOffset * 22));
                messageMenuPaperLower.localScale = new Vector3(messageMenuPaperLower.localScale.x, paperLowerIncrement, messageMenuPaperLower.localScale.z);
			
                // The message paper must reach at least 395 in total. In the example, 123 + 100 =
                // 223, so the lower piece grows to 272.
                if (messageMenuPaperUpper.localScale.y + messageMenuPaperLower.localScale.y < 395) {
                    paperLowerIncrement = 395 - messageMenuPaperUpper.localScale.y;
                    messageMenuPaperLower.localScale = new Vector3(messageMenuPaperLower.localScale.x, paperLowerIncrement, messageMenuPaperLower.localScale.z);
                }
			
                // The OK button sits at 35 minus 22 per unit of body height, but never above -240.
                // A height of 4 gives -53, which is clamped to -240.
                float buttonPos = 35 - (messageMenuMessageBody.relativeSize.y * 22);
                messageMenuOKButton.localPosition = new Vector3(messageMenuOKButton.localPosition.x, buttonPos, messageMenuOKButton.localPosition.z);
                if (messageMenuOKButton.localPosition.y > -240) {
                    buttonPos = -240;
                    messageMenuOKButton.localPosition = new Vector3(messageMenuOKButton.localPosition.x, buttonPos, messageMenuOKButton.localPosition.z);
                }
			
                // The background is 270 plus 22 per unit of body height. A height of 4 gives 358,
                // which the floor raises to 499.
                float scrollViewPos = 270 + (messageMenuMessageBody.relativeSize.y * 22);
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewPos, scrollView_Background.localScale.z);

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);

                NGUITools.SetActive(messageMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
			
            case "menuShortMessage":
			
                menuShortMessage = true;

                // The short message panel plays the new-message sound at full volume and adds
                // nothing to menuObject.
                audio.PlayOneShot(newMessageSound, 1);

                NGUITools.SetActive(shortMessageMenu, true);
			
                panelHUD.Refresh();
                break;
            
            case "menuGetStars":
			
                menuGetStars = true;

                // This fixed 450 is raised to 499 after the switch.
                scrollViewIncrement = 450;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);

                NGUITools.SetActive(getStarsMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);
			
                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
            
            case "menuUpgradeFloor":
			
                menuUpgradeFloor = true;

                audio.PlayOneShot(clickSound);

                // The floor-upgrade panel is filled before it is activated, and it is animated on
                // its own without the scroll view.
                UpdateUpgradeFloorMenu();
			
                menuObject.Add(upgradeFloorMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                NGUITools.SetActive(upgradeFloorMenu, true);
			
                panelHUD.Refresh();
                break;
            
            case "menuChatBubble":
			
                menuChatBubble = true;

                NGUITools.SetActive(chatBubbleMenu, true);

                audio.PlayOneShot(chatBubbleSound, 1);

                // Any chat bubble still shown is hidden once the chat menu opens.
                if (chatBubble.gameObject.activeSelf)
                    NGUITools.SetActive(chatBubble.gameObject, false);
			
                panelHUD.Refresh();
                break;
            
            case "menuGooglePlay":
                menuGooglePlay = true;

                menuObject.Add(googlePlayMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);

                NGUITools.SetActive(googlePlayMenu, true);

                panelHUD.Refresh();
                break;

            case "menuTutorial":
			
                menuTutorial = true;

                // The tutorial panel is only activated here. Time, the pause flag and the mask
                // were all left alone above.
                NGUITools.SetActive(tutorialMenu, true);
			
                panelHUD.Refresh();
                break;

            case "menuSearchPrompt":
                menuSearchPrompt = true;

                // `guard` must be set for this case. A guard already searching or waiting for
                // results gets the in-progress panel instead of the cost prompt.
                if (!guard.searching && !guard.waitingForSearchResults) {
                    NGUITools.SetActive(searchPromptMenuContent, true);
                    NGUITools.SetActive(searchPromptMenuInProgress, false);
				
                    // The cost is formatted with group separators, so 250000 prints as "250,000"
                    // in an English culture.
                    searchPromptMessage1.text = data.confirmSearchText[0] + "        " + modifiedSearchCost.ToString("n0") + "?";
				
                    // -1 in lastSearched means the floor hasn't been searched. Otherwise the
                    // elapsed time is floored to whole minutes; 150 seconds gives 2.
                    if (floor[guard.currentLocation.floor].lastSearched != -1) {
                        int lastTimeSearched;
                        lastTimeSearched = Mathf.FloorToInt((Time.time - floor[guard.currentLocation.floor].lastSearched) / 60);
                        searchPromptMessage2.text = data.confirmSearchText[1] + " " + lastTimeSearched;
					
                        // When the second line is shown, the first message and the money label
                        // both sit 30 higher (80 and 96) than when it is hidden (50 and 66).
                        float searchMessagePos = 80f;
                        searchPromptMessage1.gameObject.transform.localPosition = new Vector3(searchPromptMessage1.gameObject.transform.localPosition.x, searchMessagePos, searchPromptMessage1.gameObject.transform.localPosition.z);
					
                        searchMessagePos = 96;
                        searchPromptMoneyLabel.localPosition = new Vector3(searchPromptMoneyLabel.localPosition.x, searchMessagePos, searchPromptMoneyLabel.localPosition.z);

                        NGUITools.SetActive(searchPromptMessage2.gameObject, true);
                    }
                    else {
                        float searchMessagePos = 50f;
                        searchPromptMessage1.gameObject.transform.localPosition = new Vector3(searchPromptMessage1.gameObject.transform.localPosition.x, searchMessagePos, searchPromptMessage1.gameObject.transform.localPosition.z);
					
                        searchMessagePos = 66;
                        searchPromptMoneyLabel.localPosition = new Vector3(searchPromptMoneyLabel.localPosition.x, searchMessagePos, searchPromptMoneyLabel.localPosition.z);

                        NGUITools.SetActive(searchPromptMessage2.gameObject, false);
                    }
				
                    // x is reset to its default first so the shifts below don't pile up across
                    // openings. Thresholds are tested largest first, so only one shift applies.
                    // Example: a cost of 2,500,000 moves the label 18 to the left.
                    float moneyLabelXLoc = defaultSearchPromptMoneyLabelPosition;
                    searchPromptMoneyLabel.localPosition = new Vector3(moneyLabelXLoc, searchPromptMoneyLabel.localPosition.y, searchPromptMoneyLabel.localPosition.z);

                    if (modifiedSearchCost >= 10000000) {
                        moneyLabelXLoc = searchPromptMoneyLabel.localPosition.x - 25;
                        searchPromptMoneyLabel.localPosition = new Vector3(moneyLabelXLoc, searchPromptMoneyLabel.localPosition.y, searchPromptMoneyLabel.localPosition.z);
                    }
                    else if (modifiedSearchCost >= 1000000) {
                        moneyLabelXLoc = searchPromptMoneyLabel.localPosition.x - 18;
                        searchPromptMoneyLabel.localPosition = new Vector3(moneyLabelXLoc, searchPromptMoneyLabel.localPosition.y, searchPromptMoneyLabel.localPosition.z);
                    }
                    else if (modifiedSearchCost >= 100000) {
                        moneyLabelXLoc = searchPromptMoneyLabel.localPosition.x - 12;
                        searchPromptMoneyLabel.localPosition = new Vector3(moneyLabelXLoc, searchPromptMoneyLabel.localPosition.y, searchPromptMoneyLabel.localPosition.z);
                    }
                    else if (modifiedSearchCost >= 10000) {
                        moneyLabelXLoc = searchPromptMoneyLabel.localPosition.x - 6;
                        searchPromptMoneyLabel.localPosition = new Vector3(moneyLabelXLoc, searchPromptMoneyLabel.localPosition.y, searchPromptMoneyLabel.localPosition.z);
                    }

                }
                else 
                {
                    NGUITools.SetActive(searchPromptMenuContent, false);
                    NGUITools.SetActive(searchPromptMenuInProgress, true);
                }

                menuObject.Add(searchPromptMenu.gameObject);
                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
			
                NGUITools.SetActive(searchPromptMenu, true);
                panelHUD.Refresh();
                break;
            
            case "menuSearch":

                menuSearch = true;

                // The search results panel uses a fixed height of 450, which is raised to 499.
                scrollViewIncrement = 450;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
			
                NGUITools.SetActive(searchMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();

                menuObject.Add(panelScrollView.gameObject);
                menuObject.Add(scrollView.gameObject);
                menuObject.Add(panelCancelButton.gameObject);

                menuObject[0].transform.localPosition = new Vector3(-350, 0, 0);
                menuObject[1].transform.localPosition = new Vector3(-350, 0, 5);
                menuObject[2].transform.localPosition = new Vector3(-350, 0, -10);
			
                NGUITools.SetActive(cancelButtonPanelObject, true);
                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
            
            case "menuViewGuard":

                menuViewGuard = true;
                // The guard viewer always opens at the first guard.
                viewGuardIndex = 0;
                UpdateViewGuardsMenu(viewGuardIndex);

                // This fixed 400 is raised to 499.
                scrollViewIncrement = 400;
                scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
			
                NGUITools.SetActive(viewGuardMenu, true);
                NGUITools.SetActive(scrollViewPanelObject, true);
                NGUITools.SetActive(scrollView, true);
                scrollViewPanelObject.GetComponent<UIDraggablePanel>().ResetPosition();
                NGUITools.SetActive(cancelButtonPanelObject, true);

                panelScrollView.Refresh();
                panelCancelButton.Refresh();
                panelHUD.Refresh();
                break;
        }

        // This floor applies after every case, including cases that never set the background. The
        // height is therefore at least 499 whatever the menu.
        if (scrollView_Background.localScale.y < 499) {
            scrollViewIncrement = 499;
            scrollView_Background.localScale = new Vector3(scrollView_Background.localScale.x, scrollViewIncrement, scrollView_Background.localScale.z);
        }
			
        // The slide-in starts only after every case has finished positioning and refreshing, so it
        // animates the final layout.
        StartCoroutine(TweenMenuIn());
	}
}
