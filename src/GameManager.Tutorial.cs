/*
 * Runs a step-driven tutorial as one Unity coroutine: each call moves the shared `tutorialStep`
 * counter on by one and then rebuilds the tutorial panel for the new step. The steps fall into
 * separate segments: 1–40 hold several short lessons, 101–106 and 151–156 are two more, and a step
 * of any other value changes nothing. Each step picks its message from `data.tutorialText` and
 * shows, hides or moves the Skip and Next buttons, highlights and helper icons. It then resizes
 * the panel background to fit the message, using the label's measured height. Lessons end by
 * setting a completion flag and, one step later, starting `CompleteTutorial`, so the counter also
 * records which lesson the player is in.
 */
using UnityEngine;
using System.Collections;

public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Coroutine with no parameters whose only input is the shared `tutorialStep` field. It is a
	/// single chain of `if`/`else if` tests on that field, so exactly one branch runs per call, and
	/// the method ends with a one-frame yield. Callers advance the tutorial by starting this
	/// coroutine again. A segment can also be entered by setting `tutorialStep` to one less than
	/// its first step, for example 100 to reach step 101, because the increment comes first.
	/// </summary>
	public IEnumerator AdvanceTutorial () {
		
		// The step is incremented before any test, so every branch below is keyed by the step
		// being entered, not the one being left. A call that finds the counter at 0 therefore runs
		// the step 1 branch.
		tutorialStep++;
		
		// Opening step of the first lesson; it is the only branch that waits before changing
		// anything.
		if(tutorialStep == 1)
		{
			// The pause uses Unity's scaled time, so a paused time scale stretches it.
			// `tutorialStep` already reads 1 during the wait, so another call made in that window
			// goes straight on to step 2 while this one is still pending.
			yield return new WaitForSeconds(2);
			
			// Creates three prisoners before the panel appears, so the first lesson has prisoners
			// on screen for the highlights to point at.
			CreatePrisoners(3);
			
			// Locks every other menu and action button so that only the highlighted controls can
			// be used during the first steps. Later steps switch some of them back on one at a
			// time, for example the guards view at step 2 and the shop at step 18.
			viewGuardsButton.isEnabled = false;
			shopButton.GetComponent<UIImageButton>().isEnabled 				= false;
			infoButton.GetComponent<UIImageButton>().isEnabled 				= false;
			gameButton.GetComponent<UIImageButton>().isEnabled 				= false;
			gameCenterButton.GetComponent<UIImageButton>().isEnabled 		= false;
			actionMenuButtonRoutine.GetComponent<UIImageButton>().isEnabled 	= false;
			actionMenuButtonUpgrade.GetComponent<UIImageButton>().isEnabled 	= false;
			actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			
			// Both highlight widgets are switched on here. Step 2 turns off the hire highlight,
			// while the menu highlight stays on until a segment-opening step (13, 17, 25, 27, 31,
			// 101 or 151) hides it or a later step moves it.
			NGUITools.SetActive(tutorialHighlightMenu, true);
			NGUITools.SetActive(tutorialHighlightHire, true);
			tutorialMenuMessage.text = data.tutorialText[0];
			// With Next hidden, step 1 shows only the Skip button, so the move to step 2 has to
			// come from somewhere other than this panel's Next button.
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			// Layout rule used by every standard step: the buttons' y is 228 minus 28 per unit of
			// the label's relative height, read after the new text is set. For example, a relative
			// height of 3 gives 228 − 84 = 144.
			float setPosY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			// `localPosition` returns a `Vector3` struct, so the code edits a copy and writes the
			// whole vector back; changing the copy's `y` alone would not move the button.
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.y = setPosY;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			// The same variable is reused for the background's y scale: 124 + 28 × height, so a
			// height of 3 gives 208. The button y and this scale always add up to 352, so the
			// panel grows downward by exactly as much as the buttons drop.
			setPosY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setPosY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// Opens the tutorial menu only after the text and layout are final, so the panel does
			// not first appear at the previous step's size.
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 2)
		{
			// Step 2 changes no text or layout and leaves the panel as step 1 left it. It unlocks
			// the guards view, locks the people button and clears the hire highlight, which hands
			// control to the guards view.
			viewGuardsButton.isEnabled = true;
			peopleButton.GetComponent<UIImageButton>().isEnabled = false;
			NGUITools.SetActive(tutorialHighlightHire, false);
		}
		else if(tutorialStep == 3)
		{
			// The only step that joins two message entries, indexes 1 and 2, with a run of spaces
			// between them. Because of this, every later step reads an entry one index behind its
			// step number; step 4 reads index 3, for example.
			tutorialMenuMessage.text = data.tutorialText[1] + "         " + data.tutorialText[2];
			// The icon shown here is hidden again at step 4 and at each segment-opening step, so
			// it never carries over into another lesson.
			NGUITools.SetActive(tutorialMenuNoRoutineIcon, true);
			NGUITools.SetActive(tutorialMenuButtonNext, true);

			// Two-button layout: Skip on the left at x = −90 and Next on the right at x = 140.
			// Steps that show only one button put it at x = 0 instead.
			int posXSkip = -90;
			Vector3 startPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;

			int posXNext = 140;
			Vector3 startPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			// The y update reads the position again after the x write, so both edits stick; if the
			// x block came after this one, it would still work only because it also copies the
			// current value first.
			float posYSkip = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			// Next gets the same y as Skip, so both buttons sit on one row under the message.
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			// Background height follows the same 124 + 28 × height rule as step 1, so the two
			// buttons and the panel edge stay in step whatever the text length.
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// Re-opening the menu here brings the panel back with the new two-button layout at the
			// point where step 2 left it open.
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 4)
		{
			// Step 4 goes back to a single centred Skip button and drops the icon that step 3
			// added.
			tutorialMenuMessage.text = data.tutorialText[3];
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			NGUITools.SetActive(tutorialMenuNoRoutineIcon, false);

			// Centring Skip at x = 0 is the single-button layout; Next is already hidden by the
			// line above.
			int posX = 0;
			Vector3 startPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 5)
		{
			// Step 5 only swaps the text and refits Skip and the background. Button visibility and
			// x positions stay as step 4 set them.
			tutorialMenuMessage.text = data.tutorialText[4];
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 6)
		{
			// Step 6 only closes the tutorial menu and does no layout work. The next step, 7,
			// reopens it through `EnableMenu`, so the hidden widgets keep the state they had at
			// step 5.
			DisableMenu("none");
		}
		else if(tutorialStep == 7)
		{
			// Step 7 reopens the panel with new text but keeps step 5's button arrangement: Skip
			// alone and centred.
			tutorialMenuMessage.text = data.tutorialText[5];
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 8)
		{
			// Step 8 brings Next back and restores the two-button layout at x = −90 and x = 140
			// before measuring the new text.
			tutorialMenuMessage.text = data.tutorialText[6];
			NGUITools.SetActive(tutorialMenuButtonNext, true);
			
			int posXSkip = -90;
			Vector3 startPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 9)
		{
			// Step 9 switches on a third highlight and returns to a single centred Skip button;
			// step 10 turns that highlight off again.
			tutorialMenuMessage.text = data.tutorialText[7];
			NGUITools.SetActive(tutorialHighlightInspector, true);
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 10)
		{
			// The inspector highlight is cleared as soon as the step after it runs, so it is
			// visible for exactly one step.
			tutorialMenuMessage.text = data.tutorialText[8];
			NGUITools.SetActive(tutorialHighlightInspector, false);
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 11)
		{
			// Last step of the first lesson: Skip is hidden and Next becomes a single centred
			// button, so the only choice left is to confirm.
			tutorialMenuMessage.text = data.tutorialText[9];
			NGUITools.SetActive(tutorialMenuButtonSkip, false);
			NGUITools.SetActive(tutorialMenuButtonNext, true);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			// The Next label is switched to the localized "MENU_OK" text here. Each
			// segment-opening step sets it back to "TUTORIAL_NEXT", so the label always matches
			// the current layout.
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// The completion flag is set when the final message appears, not when the lesson
			// closes, and `saveOnQuit` is raised at the same time so the finished lesson is
			// recorded.
			introTutorialComplete = true;
			saveOnQuit = true;
		}
		else if(tutorialStep == 12)
		{
			// Ends the first lesson by starting `CompleteTutorial` as a separate coroutine; this
			// method does not wait for it.
			StartCoroutine_Auto(CompleteTutorial());
		}
		else if(tutorialStep == 13)
		{
			// Step 13 opens a new lesson. Because it can follow whichever state the last lesson
			// left, it checks each widget and sets only those in the wrong state: Skip shown, icon
			// hidden, Next shown, menu highlight hidden.
			tutorialMenuMessage.text = data.tutorialText[10];
			// Each test compares `activeSelf` first, so a call to `NGUITools.SetActive` happens
			// only when the state actually has to change.
			if(tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			// Four action buttons are locked for this lesson. Step 15 unlocks only the release
			// button, which limits the player to that one action.
			actionMenuButtonUpgrade.GetComponent<UIImageButton>().isEnabled 	= false;
			actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			actionMenuButtonFireGuard.GetComponent<UIImageButton>().isEnabled = false;
			actionMenuButtonReleasePrisoner.GetComponent<UIImageButton>().isEnabled = false;
			// Restores the "TUTORIAL_NEXT" label that the previous lesson's last step replaced
			// with "MENU_OK".
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posYSkip = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 14)
		{
			// Step 14 keeps the menu open from step 13 and repeats the two-button layout before
			// refitting it to the new text.
			tutorialMenuMessage.text = data.tutorialText[11];
			
			int posXSkip = -90;
			Vector3 startPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 15)
		{
			// Step 15 hides Next and centres Skip, then points the menu highlight at the release
			// button.
			tutorialMenuMessage.text = data.tutorialText[12];
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// The highlight is placed 12 units left of the target button's x; a button at x = 200
			// puts the highlight at 188. Only x changes, and the highlight keeps its own y and z.
			float highlightPosX = actionMenuButtonReleasePrisoner.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(tutorialHighlightMenu, true);
			// Unlocking the release button here undoes the lock from step 13; it is the only
			// action button this lesson turns back on.
			actionMenuButtonReleasePrisoner.GetComponent<UIImageButton>().isEnabled = true;
			
			// The lesson is marked complete before the guard check below, so the flag is set
			// whichever way that check goes.
			custodyTutorialComplete = true;
			// If no guard is selected or the guard holds no prisoner, the release action has
			// nothing to act on, so the lesson ends at once instead of waiting.
			if(guard == null || guard.havePrisoner == false)
			{ 
				// Setting the counter to 16 and starting completion here has the same effect as
				// the step 16 branch. The next call then increments to 17 and opens the following
				// lesson instead of completing this one again.
				tutorialStep = 16;
				StartCoroutine_Auto(CompleteTutorial());
			}
		}
		else if(tutorialStep == 16)
		{
			// Normal end of the custody lesson, reached when step 15 did not end it early.
			StartCoroutine_Auto(CompleteTutorial());
		}
		else if(tutorialStep == 17)
		{
			// Step 17 opens the next lesson with the same conditional reset as step 13, but it
			// locks only the deselect button.
			tutorialMenuMessage.text = data.tutorialText[13];
			if(tutorialMenuButtonSkip.activeSelf == false)				{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)				{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)				{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)					{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			// Unlike step 13, the upgrade, fire and release buttons are not touched here, so they
			// keep whatever lock state they had before this lesson.
			actionMenuButtonDeselect.GetComponent<UIImageButton>().isEnabled = false;
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posX = -90;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 18)
		{
			// Step 18 switches to a single centred Skip button and moves the menu highlight onto
			// the shop button.
			tutorialMenuMessage.text = data.tutorialText[14];
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// The shop button, locked at step 1, is unlocked before the highlight moves to it. Its
			// x minus 12 uses the same offset as the release highlight at step 15.
			shopButton.GetComponent<UIImageButton>().isEnabled = true;
			float highlightPosX = shopButton.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(tutorialHighlightMenu, true);
			// This flag is set while the lesson is still running; steps 19–24 continue it before
			// `CompleteTutorial` runs at step 24.
			starsTutorialComplete = true;
		}
		else if(tutorialStep == 19)
		{
			// Step 19 shows Next again and moves Skip back to x = −90. Next's x is not set here,
			// so it stays at the 140 set at step 17.
			tutorialMenuMessage.text = data.tutorialText[15];
			NGUITools.SetActive(tutorialMenuButtonNext, true);
			
			int posX = -90;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 20)
		{
			// Step 20 refits both buttons to the new text without changing which buttons are
			// shown.
			tutorialMenuMessage.text = data.tutorialText[16];

			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// Stores a time one second after this step began in `upgradeTimer`, on the same
			// `Time.time` clock other code can compare against.
			upgradeTimer = Time.time + 1;
		}
		else if(tutorialStep == 21)
		{
			// Step 21 returns to a single centred Skip button and points the station outline at
			// the first cell.
			tutorialMenuMessage.text = data.tutorialText[17];
			NGUITools.SetActive(tutorialMenuButtonNext, false);

			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;

			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// The outline is detached before it is moved so that any earlier parent does not
			// affect where it ends up.
			stationSelectionOutline.parent = null;
			// The renderer is switched on only if it is off, so the outline is visible whatever
			// state it was left in.
			if(stationSelectionOutline.renderer.enabled == false)
			{ stationSelectionOutline.renderer.enabled = true; }
			// The outline takes the world position of `cells[0]`, with z reduced by 5; x and y
			// match the cell exactly.
			stationSelectionOutline.position = new Vector3(cells[0].transform.position.x, cells[0].transform.position.y, cells[0].transform.position.z - 5);
			// Starts the named outline animation on the animation component held in
			// `stationSelectionOutlineAnim`.
			stationSelectionOutlineAnim.Play("Station_Cell_Outline");
			// Unity keeps the world position when a parent is assigned, so the outline stays where
			// it was just placed and then moves with `cells[0]`.
			stationSelectionOutline.parent = cells[0].transform;
			// The sprite scale is set after reparenting, so the value applies in the cell's local
			// space and is not changed by the parent switch.
			stationSelectionOutlineSprite.scale = new Vector3(151.5f, 151.5f, 151.5f);
		}
		else if(tutorialStep == 22)
		{
			// Step 22 keeps the centred Skip layout from step 21 and moves the menu highlight to
			// the upgrade button.
			tutorialMenuMessage.text = data.tutorialText[18];
			
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// Same 12-unit left offset as the other menu highlights, here measured from the
			// upgrade button's x.
			float highlightPosX = actionMenuButtonUpgrade.transform.localPosition.x - 12;
			Vector3 originalHighlightPos = tutorialHighlightMenu.transform.localPosition;
			Vector3 newHighlightPos = originalHighlightPos;
			newHighlightPos.x = highlightPosX;
			tutorialHighlightMenu.transform.localPosition = newHighlightPos;
			NGUITools.SetActive(tutorialHighlightMenu, true);
		}
		else if(tutorialStep == 23)
		{
			// Step 23 hides Skip and centres Next with the "MENU_OK" label, the usual final screen
			// of a lesson.
			tutorialMenuMessage.text = data.tutorialText[19];
			NGUITools.SetActive(tutorialMenuButtonNext, true);
			NGUITools.SetActive(tutorialMenuButtonSkip, false);
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// The lesson flag is set before the menu reopens, and the lesson closes at step 24
			// when `CompleteTutorial` starts.
			mainTutorialComplete = true;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 24)
		{
			// Ends the upgrade lesson by starting `CompleteTutorial`.
			StartCoroutine_Auto(CompleteTutorial());
		}
		else if(tutorialStep == 25)
		{
			// Step 25 is a one-screen lesson. Its conditional reset hides Skip instead of showing
			// it, so only a centred "MENU_OK" button appears.
			tutorialMenuMessage.text = data.tutorialText[20];
			// This is the only segment-opening step that hides Skip; the others make sure it is
			// shown.
			if(tutorialMenuButtonSkip.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuButtonSkip, false); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			
			// Flag and menu are set in the same step because this lesson has only one message
			// before it completes at step 26.
			moveFloorTutorialComplete = true;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 26)
		{
			// Ends the one-step lesson that began at step 25.
			StartCoroutine_Auto(CompleteTutorial());
		}
		else if(tutorialStep == 27)
		{
			// Step 27 opens another lesson with the standard conditional reset and the two-button
			// layout.
			tutorialMenuMessage.text = data.tutorialText[21];
			if(tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 28)
		{
			// Step 28 only changes the text and refits both buttons and the background.
			tutorialMenuMessage.text = data.tutorialText[22];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 29)
		{
			// Step 29 is the final screen of this lesson: centred "MENU_OK" Next, Skip hidden.
			tutorialMenuMessage.text = data.tutorialText[23];
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			// The flag is raised on the final screen; completion itself starts at step 30.
			electricChairTutorialComplete = true;
		}
		else if(tutorialStep == 30)
		{
			// Closes the lesson that ran from step 27 to step 29.
			StartCoroutine_Auto(CompleteTutorial());
		}
		else if(tutorialStep == 31)
		{
			// Step 31 opens the longest lesson, steps 31 to 40, with the standard reset and
			// two-button layout.
			tutorialMenuMessage.text = data.tutorialText[24];
			if(tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 32)
		{
			// Steps 32 to 36 each change only the message, using indexes 25 to 29, and refit the
			// two buttons and the background.
			tutorialMenuMessage.text = data.tutorialText[25];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 33)
		{
			tutorialMenuMessage.text = data.tutorialText[26];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 34)
		{
			tutorialMenuMessage.text = data.tutorialText[27];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 35)
		{
			tutorialMenuMessage.text = data.tutorialText[28];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 36)
		{
			tutorialMenuMessage.text = data.tutorialText[29];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 37)
		{
			// Step 37 shows no new text. It starts `WaitForSearchToComplete` as a separate
			// coroutine and leaves the panel as step 36 left it.
			StartCoroutine_Auto(WaitForSearchToComplete());
		}
		else if(tutorialStep == 38)
		{
			// Step 38 hides Next and centres Skip, so the panel offers only Skip.
			tutorialMenuMessage.text = data.tutorialText[30];
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 39)
		{
			// Step 39 repeats step 38's single-Skip layout with the next message.
			tutorialMenuMessage.text = data.tutorialText[31];
			NGUITools.SetActive(tutorialMenuButtonNext, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			// The flag is set one step before the lesson closes at step 40.
			searchTutorialComplete = true;
		}
		else if(tutorialStep == 40)
		{
			// Ends the lesson that began at step 31.
			StartCoroutine_Auto(CompleteTutorial());
		}
		
		else if(tutorialStep == 101)
		{
			// First step of the 101–106 segment, reached only if `tutorialStep` is 100 when this
			// coroutine starts. It uses the standard conditional reset and two-button layout.
			tutorialMenuMessage.text = data.tutorialText[32];
			if(tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posXSkip = -90;
			Vector3 startPosSkip =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPosSkip = startPosSkip;
			newPosSkip.x = posXSkip;
			tutorialMenuButtonSkip.transform.localPosition = newPosSkip;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 102)
		{
			// Step 102 shows the extra affinity content and its heart symbol, which need a taller
			// panel than the standard steps.
			tutorialMenuMessage.text = data.tutorialText[33];
			NGUITools.SetActive(tutorialMenuAffinityContent, true);
			NGUITools.SetActive(tutorialMenu_symbol_heart, true);
			
			// The affinity block is placed at 273 − 28 × height. With a height of 2 it lands at
			// 273 − 56 = 217, 135 units above the buttons.
			float posYAffinity = 273 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			// The buttons drop to 138 − 28 × height, 90 lower than in standard steps, to leave
			// room for the affinity block.
			float posYSkip = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			// The background uses 214 instead of 124, which again makes button y plus scale equal
			// 352, so the panel edge stays tied to the lower buttons.
			float setScaleY = 214 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 103)
		{
			// Step 103 swaps the heart symbol for the hostile one and changes the second portrait,
			// keeping the tall affinity layout.
			tutorialMenuMessage.text = data.tutorialText[34];
			NGUITools.SetActive(tutorialMenu_symbol_heart, false);
			NGUITools.SetActive(tutorialMenu_symbol_hostile, true);
			// The portrait is chosen by sprite name, so the name must match a sprite in the atlas
			// used by `tutorialMenu_character2`.
			tutorialMenu_character2.spriteName = "Portrait_Monster_Dumpy_Purple";
			
			float posYAffinity = 273 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			float posYSkip = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 214 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 104)
		{
			// Step 104 swaps the hostile symbol for the checkmark and sets another portrait; the
			// layout constants stay the same as in steps 102–103.
			tutorialMenuMessage.text = data.tutorialText[35];
			NGUITools.SetActive(tutorialMenu_symbol_hostile, false);
			NGUITools.SetActive(tutorialMenu_symbol_checkmark, true);
			tutorialMenu_character2.spriteName = "Portrait_Monster_Tough_Brown";
			
			float posYAffinity = 273 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosAffinity = tutorialMenuAffinityContent.transform.localPosition;
			Vector3 newAffinityPos = originalPosAffinity;
			newAffinityPos.y = posYAffinity;
			tutorialMenuAffinityContent.transform.localPosition = newAffinityPos;
			
			float posYSkip = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosSkip = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePosSkip = originalPosSkip;
			newBubblePosSkip.y = posYSkip;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePosSkip;
			
			float posYNext = 138 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 214 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 105)
		{
			// Step 105 hides the affinity content and returns to the standard 228/124 layout, with
			// a centred "MENU_OK" button and Skip hidden.
			tutorialMenuMessage.text = data.tutorialText[36];
			// The affinity block is hidden first so the panel shrinks back to the standard height
			// in this step instead of keeping the taller one.
			NGUITools.SetActive(tutorialMenuAffinityContent, false);
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			// Marks the affinity lesson complete on its final screen; step 106 then starts
			// completion.
			prisonerAffinityTutorialComplete = true;
		}
		else if(tutorialStep == 106)
		{
			// Ends the 101–106 segment.
			StartCoroutine_Auto(CompleteTutorial());
		}
		
		else if(tutorialStep == 151)
		{
			// First step of the 151–156 segment, reached only if `tutorialStep` is 150 when this
			// coroutine starts. It uses the usual reset and two-button layout.
			tutorialMenuMessage.text = data.tutorialText[37];
			if(tutorialMenuButtonSkip.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonSkip, true); }
			if(tutorialMenuNoRoutineIcon.activeSelf == true)			{ NGUITools.SetActive(tutorialMenuNoRoutineIcon, false); }
			if(tutorialMenuButtonNext.activeSelf == false)			{ NGUITools.SetActive(tutorialMenuButtonNext, true); }
			if(tutorialHighlightMenu.activeSelf == true)				{ NGUITools.SetActive(tutorialHighlightMenu, false); }
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("TUTORIAL_NEXT");

			int posX = -90;
			Vector3 startPos =	tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonSkip.transform.localPosition = newPos;
			
			int posXNext = 140;
			Vector3 startPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPosNext = startPosNext;
			newPosNext.x = posXNext;
			tutorialMenuButtonNext.transform.localPosition = newPosNext;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			EnableMenu("menuTutorial");
		}
		else if(tutorialStep == 152)
		{
			// Steps 152 to 154 change only the message, using indexes 38 to 40, and refit the
			// buttons and background.
			tutorialMenuMessage.text = data.tutorialText[38];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 153)
		{
			tutorialMenuMessage.text = data.tutorialText[39];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 154)
		{
			tutorialMenuMessage.text = data.tutorialText[40];
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonSkip.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonSkip.transform.localPosition = newBubblePos;
			
			float posYNext = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPosNext =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePosNext = originalPosNext;
			newBubblePosNext.y = posYNext;
			tutorialMenuButtonNext.transform.localPosition = newBubblePosNext;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
		}
		else if(tutorialStep == 155)
		{
			// Step 155 is the segment's final screen: centred "MENU_OK" Next, Skip hidden.
			tutorialMenuMessage.text = data.tutorialText[41];
			tutorialMenuButtonNextLabel.text = data.textManager.GetText("MENU_OK");
			NGUITools.SetActive(tutorialMenuButtonSkip, false);
			
			int posX = 0;
			Vector3 startPos =	tutorialMenuButtonNext.transform.localPosition;
			Vector3 newPos = startPos;
			newPos.x = posX;
			tutorialMenuButtonNext.transform.localPosition = newPos;
			
			float posY = 228 - (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 originalPos = tutorialMenuButtonNext.transform.localPosition;
			Vector3 newBubblePos = originalPos;
			newBubblePos.y = posY;
			tutorialMenuButtonNext.transform.localPosition = newBubblePos;
			
			float setScaleY = 124 + (tutorialMenuMessage.relativeSize.y * 28);
			Vector3 startScaleBg = tutorialMenuBackground.localScale;
			Vector3 newScaleBg = startScaleBg;
			newScaleBg.y = setScaleY;
			tutorialMenuBackground.localScale = newScaleBg;
			// Sets the flag for this segment one step before it completes.
			leaderTutorialComplete = true;
		}
		else if(tutorialStep == 156)
		{
			// Ends the 151–156 segment by starting `CompleteTutorial`.
			StartCoroutine_Auto(CompleteTutorial());
		}
		// Every branch, including a step with no matching branch, reaches this one-frame yield, so
		// the coroutine always finishes one frame after its branch runs.
		yield return null;
	}

}
