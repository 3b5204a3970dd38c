using UnityEngine;
using System.Collections;

public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Coroutine that advances the tutorial by exactly one step per call. The counter is
	/// incremented before dispatch, so each branch describes what the player sees on arriving at
	/// that step, not on leaving it. Sections are numbered in separate ranges (1-12, 13-16, 17-24,
	/// 25-26, 27-30, 31-40, 101-106, 151-156). A value with no matching branch, such as 41-100 or
	/// 107-150, changes nothing and only yields once.
	/// </summary>
	public IEnumerator AdvanceTutorial () {
		
		// This runs before any wait. If this is called again during the two-second delay of step
		// 1, the counter moves on to 2 while step 1's setup is still pending.
		ww.tutorialStep++;
		
		if(ww.tutorialStep == 1)
		{
			// Delays the first message by two seconds. Everything below runs only after the delay,
			// including creating the prisoners.
			yield return new WaitForSeconds(2);
			
			// Prisoners are created before the menus are locked.
			ww.CreatePrisoners(3);
			
			// Locks every menu except the hire flow so the player can only follow the highlighted
			// path. Later steps re-enable the buttons one at a time: guards at step 2, release at
			// 15, shop at 18.
			ww.viewGuardsButton.isEnabled = false;
			ww.shopButton.GetComponent<UIImageButton>().isEnabled 				= false;
			ww.statsButton.GetComponent<UIImageButton>().isEnabled 				= false;
			ww.gameButton.GetComponent<UIImageButton>().isEnabled 				= false;
			ww.gameCenterButton.GetComponent<UIImageButton>().isEnabled 		= false;
			ww.actionMenuButtonRoutine.GetComponent<UIImageButton>().isEnabled 	= false;
			ww.actionMenuButtonUpgrade.GetComponent<UIImageButton>().isEnabled 	= false;
			ww.actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			
			// Both highlights are shown together. Step 2 hides only the hire highlight, so the
			// menu highlight stays up until a later section turns it off.
			NGUITools.SetActive(ww.tutorialHighlightMenu, true);
			NGUITools.SetActive(ww.tutorialHighlightHire, true);
			ww.tutorialMenuMessage.text = ww.data.tutorialText[0];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			// Layout rule used throughout: the skip/next buttons sit at 228 - lines*28 and the
			// background height is 124 + lines*28, where lines is relativeSize.y of the message.
			// For example, 3 lines puts the buttons at y=144 with a background scale of 208. Each
			// extra line moves the buttons down 28 and grows the panel by 28, so the two stay in
			// step.
			float setPosY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.y = setPosY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			// The same 28-per-line factor as the button offset, so the bottom edge of the panel
			// tracks the buttons.
			setPosY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setPosY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// The menu is enabled last, after the text and layout are already set.
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 2)
		{
			ww.viewGuardsButton.isEnabled = true;
			// The people button is disabled only once the guards view is open.
			ww.peopleButton.GetComponent<UIImageButton>().isEnabled = false;
			NGUITools.SetActive(ww.tutorialHighlightHire, false);
		}
		else if(ww.tutorialStep == 3)
		{
			// Two text entries are joined into one message, so this step consumes indices 1 and 2.
			// Every later step is offset by one from its step number because of this.
			ww.tutorialMenuMessage.text = ww.data.tutorialText[1] + "         " + ww.data.tutorialText[2];
			NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, true);
			// Showing both buttons uses the two-button layout: skip at x=-90 and next at x=140.
			// Single-button steps centre one button at x=0.
			NGUITools.SetActive(ww.tutorialMenuButtonNext, true);

			int posXSkip = -90;
			Vector3 startPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			// x is written first. The y block below re-reads localPosition, so it keeps this x and
			// changes only y.
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;

			int posXNext = 140;
			Vector3 startPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			// Skip and next get the same y so they sit on one row.
			float posYSkip = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 4)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[3];
			// Back to a single centred skip button. Next is hidden, so the player has to perform
			// the action to continue.
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false);

			int posX = 0;
			Vector3 startPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 5)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[4];
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 6)
		{
			// Hides the tutorial panel for this step, leaving the player free to act before the
			// next call.
			ww.DisableMenu("none");
		}
		else if(ww.tutorialStep == 7)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[5];
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 8)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[6];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, true);
			
			int posXSkip = -90;
			Vector3 startPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 9)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[7];
			NGUITools.SetActive(ww.tutorialHighlightInspector, true);
			// The inspector highlight is shown here and hidden again at step 10.
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 10)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[8];
			NGUITools.SetActive(ww.tutorialHighlightInspector, false);
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 11)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[9];
			// Skip is removed at the last message of a section, so only the OK button remains to
			// close it.
			NGUITools.SetActive(ww.tutorialMenuButtonSkip, false);
			NGUITools.SetActive(ww.tutorialMenuButtonNext, true);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			// The next button is relabelled to OK for the closing message. Opening steps of later
			// sections (13, 17, 27, 31, 101, 151) set it back to TUTORIAL_NEXT. Step 25 instead
			// keeps MENU_OK because it is a single-message section.
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// The completion flag and the save request are set on the closing message, not when
			// CompleteTutorial runs at step 12. Quitting on this message therefore still records
			// the section as done.
			ww.introTutorialComplete = true;
			ww.saveOnQuit = true;
		}
		else if(ww.tutorialStep == 12)
		{
			// Closing steps only start CompleteTutorial and draw nothing themselves. The next
			// section's opening step has to restore the panel state itself.
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		else if(ww.tutorialStep == 13)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[10];
			// Opening steps of each section reset every shared widget explicitly rather than
			// assuming the previous section's end state. A section can be entered after another
			// section finished or was skipped with a different layout. The activeSelf checks avoid
			// redundant SetActive calls.
			if(ww.tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			// Re-disables action buttons that earlier steps or normal play may have enabled, so
			// the custody section starts with only the intended controls.
			ww.actionMenuButtonUpgrade.GetComponent<UIImageButton>().isEnabled 	= false;
			ww.actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			ww.actionMenuButtonFireGuard.GetComponent<UIImageButton>().isEnabled = false;
			ww.actionMenuButtonReleasePrisoner.GetComponent<UIImageButton>().isEnabled = false;
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posYSkip = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 14)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[11];
			
			int posXSkip = -90;
			Vector3 startPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 15)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[12];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// The highlight is placed 12 units left of the target button's x. Steps 18 and 22 use
			// the same offset for other buttons, so moving a button moves its highlight with it.
			float highlightPosX = ww.actionMenuButtonReleasePrisoner.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = ww.tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			ww.tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(ww.tutorialHighlightMenu, true);
			// Only the release button is unlocked, matching the highlight.
			ww.actionMenuButtonReleasePrisoner.GetComponent<UIImageButton>().isEnabled = true;
			
			// The custody flag is set before the check below, so the section counts as done even
			// when it ends early.
			ww.custodyTutorialComplete = true;
			// With no guard, or a guard without a prisoner, there is nothing to release. The
			// section jumps straight to its closing step 16 and completes now, instead of waiting
			// for a call that could not come. The next call then increments to 17 and starts the
			// following section.
			if(ww.guard == null || ww.guard.havePrisoner == false)
			{ 
				// This assignment replaces the ++ for this path. The branch for 16 does not run on
				// this call because the else-if chain has already matched 15.
				ww.tutorialStep = 16;
				ww.StartCoroutine_Auto(ww.CompleteTutorial());
			}
		}
		else if(ww.tutorialStep == 16)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		else if(ww.tutorialStep == 17)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[13];
			if(ww.tutorialMenuButtonSkip.activeSelf == false)				{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)				{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)					{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posX = -90;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 18)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[14];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// The shop is unlocked here and stays enabled. No later step in this method disables
			// it again.
			ww.shopButton.GetComponent<UIImageButton>().isEnabled = true;
			float highlightPosX = ww.shopButton.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = ww.tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			ww.tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(ww.tutorialHighlightMenu, true);
			ww.starsTutorialComplete = true;
		}
		else if(ww.tutorialStep == 19)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[15];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, true);
			
			int posX = -90;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 20)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[16];

			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// Schedules an upgrade one second after this step. The timer is an absolute time, so
			// it is compared against Time.time elsewhere.
			ww.upgradeTimer = Time.time + 1;
		}
		else if(ww.tutorialStep == 21)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[17];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);

			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;

			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// The outline is detached before being moved so the position below is set in world
			// space. It is then reparented to the cell so it follows that cell afterwards.
			// Reparenting first would leave it wherever the old parent's transform placed it.
			ww.stationSelectionOutline.parent = null;
			// The renderer may have been hidden by earlier selection handling, so it is forced on
			// here.
			if(ww.stationSelectionOutline.renderer.enabled == false)
			{ ww.stationSelectionOutline.renderer.enabled = true; }
			// Uses cells[0], so at least one cell must exist by this step. The outline is offset 5
			// units on z from the cell so it does not share the cell's depth.
			ww.stationSelectionOutline.position = new Vector3(ww.cells[0].transform.position.x, ww.cells[0].transform.position.y, ww.cells[0].transform.position.z - 5);
			ww.stationSelectionOutlineAnim.Play("Station_Cell_Outline");
			ww.stationSelectionOutline.parent = ww.cells[0].transform;
			// The outline sprite is given a fixed uniform scale for the cell outline animation.
			ww.stationSelectionOutlineSprite.scale = new Vector3(151.5f, 151.5f, 151.5f);
		}
		else if(ww.tutorialStep == 22)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[18];
			
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			float highlightPosX = ww.actionMenuButtonUpgrade.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = ww.tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			ww.tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(ww.tutorialHighlightMenu, true);
		}
		else if(ww.tutorialStep == 23)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[19];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, true);
			// Single-message close: next is shown as OK and skip is removed, as in step 11.
			NGUITools.SetActive(ww.tutorialMenuButtonSkip, false);
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			// Set on the closing message, like the other section flags.
			ww.mainTutorialComplete = true;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 24)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		else if(ww.tutorialStep == 25)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[20];
			// Unlike the other openers, this section starts with skip hidden. It is a one-message
			// section closed by the OK button alone.
			if(ww.tutorialMenuButtonSkip.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, false); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			
			ww.moveFloorTutorialComplete = true;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 26)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		else if(ww.tutorialStep == 27)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[21];
			if(ww.tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 28)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[22];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 29)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[23];
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(ww.tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.electricChairTutorialComplete = true;
		}
		else if(ww.tutorialStep == 30)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		else if(ww.tutorialStep == 31)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[24];
			if(ww.tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 32)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[25];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 33)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[26];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 34)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[27];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 35)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[28];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 36)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[29];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 37)
		{
			// Waits on the search through a separate coroutine. That coroutine, not this method,
			// decides when the next call happens. This step changes no widgets.
			ww.StartCoroutine_Auto(ww.WaitForSearchToComplete());
		}
		else if(ww.tutorialStep == 38)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[30];
			// Steps 38 and 39 both show only a centred skip button, so progress comes from player
			// actions rather than the next button.
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 39)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[31];
			NGUITools.SetActive(ww.tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			// The search section ends without an OK message. The flag is set here and the next
			// call, step 40, completes it.
			ww.searchTutorialComplete = true;
		}
		else if(ww.tutorialStep == 40)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		
		else if(ww.tutorialStep == 101)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[32];
			if(ww.tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 102)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[33];
			// Affinity steps show extra content above the buttons and use a taller layout. Content
			// sits at 273 - lines*28, buttons at 138 - lines*28, and the background at 214 +
			// lines*28. For example, 2 lines gives content at 217, buttons at 82 and a background
			// of 270. That is 90 units more panel than the plain layout, matching the 90-unit drop
			// of the buttons.
			NGUITools.SetActive(ww.tutorialMenuAffinityContent, true);
			NGUITools.SetActive(ww.tutorialMenu_symbol_heart, true);
			
			float posYAffinity = 273 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = ww.tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			ww.tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			float posYSkip = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 214 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 103)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[34];
			NGUITools.SetActive(ww.tutorialMenu_symbol_heart, false);
			NGUITools.SetActive(ww.tutorialMenu_symbol_hostile, true);
			// The second portrait changes per affinity example. The symbol shown is swapped in the
			// same step so the two match.
			ww.tutorialMenu_character2.spriteName = "Portrait_Monster_Dumpy_Purple";
			
			float posYAffinity = 273 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = ww.tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			ww.tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			float posYSkip = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 214 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 104)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[35];
			NGUITools.SetActive(ww.tutorialMenu_symbol_hostile, false);
			NGUITools.SetActive(ww.tutorialMenu_symbol_checkmark, true);
			ww.tutorialMenu_character2.spriteName = "Portrait_Monster_Tough_Brown";
			
			float posYAffinity = 273 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = ww.tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			ww.tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			float posYSkip = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 214 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 105)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[36];
			// The affinity content is hidden and the layout returns to the standard 228/124
			// formula. Leaving the content active would overlap the shorter panel.
			NGUITools.SetActive(ww.tutorialMenuAffinityContent, false);
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(ww.tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			// Set on the closing OK message, before step 106 completes the section.
			ww.prisonerAffinityTutorialComplete = true;
		}
		else if(ww.tutorialStep == 106)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		
		else if(ww.tutorialStep == 151)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[37];
			if(ww.tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonSkip, true); }
			if(ww.tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(ww.tutorialMenuNoRoutineIcon, false); }
			if(ww.tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(ww.tutorialMenuButtonNext, true); }
			if(ww.tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(ww.tutorialHighlightMenu, false); }
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("TUTORIAL_NEXT");

			int posX = -90;
			Vector3 startPos =	ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			int posXNext = 140;
			Vector3 startPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			ww.EnableMenu("menuTutorial");
		}
		else if(ww.tutorialStep == 152)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[38];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 153)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[39];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 154)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[40];
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(ww.tutorialStep == 155)
		{
			ww.tutorialMenuMessage.text = ww.data.tutorialText[41];
			ww.tutorialMenuButtonNextLabel.text = ww.data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(ww.tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			ww.tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = ww.tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			ww.tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (ww.tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = ww.tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			ww.tutorialMenuBackground.localScale = newScaleBg;
			// The last section flag. Step 156 then completes it like the others.
			ww.leaderTutorialComplete = true;
		}
		else if(ww.tutorialStep == 156)
		{
			ww.StartCoroutine_Auto(ww.CompleteTutorial());
		}
		// Every path ends by yielding one frame. Nothing after the branch runs later, so the
		// coroutine finishes on the next frame.
		yield return null;
	}

}
