/*
 * Closes the game's modal menus, starts the scripted tutorials, keeps currency and per-floor head
 * counts, scores milestones and rolls random prison events. DisableMenu is the central exit path:
 * it unpauses the game, clears the first set menu flag in a fixed order, and then picks what
 * follows, such as the tutorial, a queued message, the electric chair tutorial, the rate prompt or
 * an ad. Closing the milestone menu calls StartMilestone, which zeroes the per-milestone counters
 * that ResolveMilestone later folds into revenue, achievements and the super-max rating.
 * CreateEvent relies on CalculatePrisonerToExecute to choose the execution candidate before it
 * weighs the rolled event. TweenMenuIn and AlertIcon time their steps on real time, so their
 * pauses do not depend on Time.timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

#pragma warning disable
#pragma warning disable 109, 114, 219, 429, 168, 162

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Slides the open menu's objects in from the left, gives them a short shake and then settles
    /// them at their resting positions. Entries 0, 1 and 2 get z values 0, 5 and -10, the same
    /// layering used for the three panels when the list is empty. Any entry after index 2 keeps the
    /// last z assigned, which is -10. Scroll dragging stays off for the whole animation and is
    /// turned back on at the end.
    /// </summary>
    public virtual System.Collections.IEnumerator TweenMenuIn()
    {
        Vector3 menuVector = Vector3.zero;

        panelScrollDraggable.enabled = false;
        // The cell door sound plays only when there are menu objects to animate.
        if (menuObject.Count > 0) audio.PlayOneShot(cellDoorSound, 0.5f);

        // With no menu objects, the scroll panel, scroll view and cancel button are placed
        // straight at their resting positions. The wait, shake and refresh steps below still run.
        if (menuObject.Count == 0)
        {
            panelScrollView.gameObject.transform.localPosition = new Vector3(0, menuOffsetForAdBanner, 0);
            scrollView.gameObject.transform.localPosition = new Vector3(0, menuOffsetForAdBanner, 5);
            panelCancelButton.gameObject.transform.localPosition = new Vector3(0, menuOffsetForAdBanner, -10);
        }

        // Each object is first placed 350 units to the left and then tweened to x 0 over 0.08
        // seconds. The y value stays at menuOffsetForAdBanner throughout.
        for (int i = 0; i < menuObject.Count; i++)
        {
            if (i == 0) menuVector.z = 0;
            else if (i == 1) menuVector.z = 5;
            else if (i == 2) menuVector.z = -10;

            menuObject[i].transform.localPosition = new Vector3(-350, menuOffsetForAdBanner, menuVector.z);
            TweenPosition.Begin(menuObject[i], 0.08f, new Vector3(0, menuOffsetForAdBanner, menuVector.z));
        }

        // This loop yields one frame at a time until 0.08 real seconds pass, so the pause still
        // runs if Time.timeScale has been changed.
        float realTimer = Time.realtimeSinceStartup + 0.08f;
        while (realTimer > Time.realtimeSinceStartup) yield return null;

        // The shake has three 0.015 second steps: an offset of (+2, +2), then (-2, -2), then the
        // rest position. With menuOffsetForAdBanner at 50, the objects go to y 52, then 48, then
        // 50.
        for (int j = 0; j < 3; j++)
        {
            if (j == 0) menuVector = new Vector3(2, menuOffsetForAdBanner + 2, 0);
            else if (j == 1) menuVector = new Vector3(-2, menuOffsetForAdBanner - 2, 0);
            else menuVector = new Vector3(0, menuOffsetForAdBanner, 0);

            // The z layering is applied again because menuVector is rebuilt for each shake step.
            for (int i = 0; i < menuObject.Count; i++)
            {
                if (i == 0) menuVector.z = 0;
                else if (i == 1) menuVector.z = 5;
                else if (i == 2) menuVector.z = -10;

                TweenPosition.Begin(menuObject[i], 0.015f, menuVector);
            }

            realTimer = Time.realtimeSinceStartup + 0.015f;
            while (realTimer > Time.realtimeSinceStartup) yield return null;
        }

        // Refresh is called on the panels only after the tweens have run.
        panelScrollView.Refresh();
        panelCancelButton.Refresh();
        panelHUD.Refresh();

        realTimer = Time.realtimeSinceStartup + 0.05f;
        while (realTimer > Time.realtimeSinceStartup) yield return null;

        // Each object is set directly to its exact resting position, overriding wherever the
        // tweens ended.
        for (int i = 0; i < menuObject.Count; i++)
        {
            if (i == 0) menuVector.z = 0;
            else if (i == 1) menuVector.z = 5;
            else if (i == 2) menuVector.z = -10;

            menuObject[i].transform.localPosition = new Vector3(0, menuOffsetForAdBanner, menuVector.z);
        }

        // Only one button set is re-enabled, and the floor menu takes precedence over the purchase
        // menu.
        if (menuFloor)
        {
            for (int i = 0; i < floorOptionButton.Length; i++) floorOptionButton[i].isEnabled = true;
        }
        else if (menuPurchase)
        {
            for (int i = 0; i < purchaseButton.Length; i++) purchaseButton[i].isEnabled = true;
        }

        panelScrollDraggable.enabled = true;
        // The panels are marked as having static widgets only after nothing is moving any more.
        panelScrollView.widgetsAreStatic = true;
        panelCancelButton.widgetsAreStatic = true;
    }

    /// <summary>
    /// Uses the "toDisable" state, which plays the click sound and allows the tutorial, electric
    /// chair, rate prompt and ad follow-ups below. Callers such as CompleteTutorial pass "none" to
    /// skip them.
    /// </summary>
    public virtual void DisableMenu()
    {
        DisableMenu("toDisable");
    }

    /// <summary>
    /// The else-if chain closes only the first set flag in its listed order. If several menu flags
    /// are set, each call clears only one of them. The shared panels are hidden and the follow-up
    /// checks run whichever menu was open, and also when none was.
    /// </summary>
    public virtual void DisableMenu(String menuState)
    {
        // foundCurrencyMessage is set only when closing the parole-complete screen, and it lets
        // the governor visit message show. loadMilestone is set only when closing the milestone
        // menu.
        bool foundCurrencyMessage = false;
        bool loadMilestone = false;

        // Unpausing, clearing camera momentum and resetting the time scale happen before any
        // branch, so every close resumes normal play.
        gamePaused = false;
        inputManager.ZeroMomentum();

        Time.timeScale = 1;
        menuMask.SetActive(false);
        if (menuState == "toDisable") audio.PlayOneShot(metalClickSound, 0.3f);

        if (menuParole)
        {
            menuParole = false;
            NGUITools.SetActive(paroleMenu, false);
        }
        else if (menuHire)
        {
            menuHire = false;
            NGUITools.SetActive(hireMenu, false);
            // Reaching this branch at tutorial step 1 shows the menu highlight again after the
            // hire menu closes.
            if (tutorialActive && tutorialStep == 1) NGUITools.SetActive(tutorialHighlightMenu, true);
        }
        else if (menuEvent)
        {
            menuEvent = false;
            NGUITools.SetActive(eventMenu, false);
        }
        else if (menuEventComplete)
        {
            // The flag is cleared before paying: the first star opens the gold star tutorial,
            // whose menu closes this one again.
            menuEventComplete = false;
            // The reward is paid only if the event was completed; otherwise the menu simply
            // closes.
            if (activeEventComplete)
            {
                audio.PlayOneShot(cashSound);
                UpdateBux(activeEvent.reward);
            }

            NGUITools.SetActive(eventMenu, false);
        }
        else if (menuParoleComplete)
        {
            menuParoleComplete = false;
            // A completed parole pays one bux. This branch hides the event menu object, not the
            // parole menu.
            if (activeParoleComplete)
            {
                audio.PlayOneShot(cashSound);
                UpdateBux(1);
            }

            NGUITools.SetActive(eventMenu, false);
            foundCurrencyMessage = true;
        }
        else if (menuRapSheet)
        {
            menuRapSheet = false;
            NGUITools.SetActive(rapSheetMenu, false);
            // Closing the rap sheet also calls ShowInspectorPrisoner(false).
            ShowInspectorPrisoner(false);
        }
        else if (menuUpgrade)
        {
            menuUpgrade = false;
            NGUITools.SetActive(upgradeMenu, false);
            if (tutorialActive && tutorialStep == 22) NGUITools.SetActive(tutorialHighlightMenu, true);
        }
        else if (menuPurchase)
        {
            // If expandedIndex is not -1, ExpandUpgrade is started for it before the purchase menu
            // is hidden.
            if (expandedIndex != -1) StartCoroutine(ExpandUpgrade(expandedIndex));
            canPurchaseMenuItem = false;
            if (tutorialActive && tutorialStep == 18) NGUITools.SetActive(tutorialHighlightMenu, true);
            menuPurchase = false;
            NGUITools.SetActive(purchaseMenu, false);
        }
        else if (menuFloor)
        {
            if (expandedIndex != -1) StartCoroutine(ExpandFloor(expandedIndex));
            canPurchaseMenuItem = false;
            menuFloor = false;
            NGUITools.SetActive(floorMenu, false);
        }
        else if (menuMoveFloor)
        {
            menuMoveFloor = false;
            NGUITools.SetActive(moveFloorMenu, false);
        }
        else if (menuConfirm)
        {
            menuConfirm = false;
            NGUITools.SetActive(confirmMenu, false);
        }
        else if (menuDeadWarden)
        {
            menuDeadWarden = false;
            NGUITools.SetActive(deadWardenMenu, false);
            // Which coroutine follows depends on haveWarden: DeadWarden when there is none,
            // otherwise NewGovernorMessage.
            if (!haveWarden) StartCoroutine(DeadWarden());
            else StartCoroutine(NewGovernorMessage());
        }
        else if (menuGame)
        {
            menuGame = false;
            NGUITools.SetActive(gameMenu, false);
        }
        else if (menuDebug)
        {
            menuDebug = false;
            NGUITools.SetActive(debugMenu, false);
        }
        else if (menuMilestone)
        {
            // Closing the milestone menu starts the next milestone at once, so all per-milestone
            // counters are zeroed here.
            menuMilestone = false;
            NGUITools.SetActive(milestoneMenu, false);
            loadMilestone = true;
            StartMilestone();
        }
        else if (menuRateGame)
        {
            menuRateGame = false;
            NGUITools.SetActive(rateGameMenu, false);
        }
        else if (menuFacebook)
        {
            menuFacebook = false;
            NGUITools.SetActive(facebookMenu, false);
        }
        else if (menuMessage)
        {
            menuMessage = false;
            NGUITools.SetActive(messageMenu, false);
            // After a message closes, CheckForPlaqueMessages runs, which may queue the next
            // message.
            CheckForPlaqueMessages();
        }
        else if (menuShortMessage)
        {
            menuShortMessage = false;
            NGUITools.SetActive(shortMessageMenu, false);
        }
        else if (menuGetStars)
        {
            menuGetStars = false;
            NGUITools.SetActive(getStarsMenu, false);
        }
        else if (menuUpgradeFloor)
        {
            menuUpgradeFloor = false;
            NGUITools.SetActive(upgradeFloorMenu, false);
        }
        else if (menuChatBubble)
        {
            menuChatBubble = false;
            // The current selection is passed back through UpdateActiveSelection before the chat
            // bubble is hidden.
            UpdateActiveSelection(activeSelection);
            NGUITools.SetActive(chatBubbleMenu, false);
        }
        else if (menuGooglePlay)
        {
            menuGooglePlay = false;
            NGUITools.SetActive(googlePlayMenu, false);
        }
        else if (menuTutorial)
        {
            menuTutorial = false;
            NGUITools.SetActive(tutorialMenu, false);
        }
        else if (menuProfile)
        {
            menuProfile = false;
            // The profile view reuses the rap sheet menu object. Closing it moves the tutorial on
            // if one is running.
            NGUITools.SetActive(rapSheetMenu, false);
            if (tutorialActive) StartCoroutine(AdvanceTutorial());
        }
        else if (menuSearchPrompt)
        {
            menuSearchPrompt = false;
            NGUITools.SetActive(searchPromptMenu, false);
        }
        else if (menuSearch)
        {
            menuSearch = false;
            NGUITools.SetActive(searchMenu, false);
        }
        else if (menuViewGuard)
        {
            menuViewGuard = false;
            NGUITools.SetActive(viewGuardMenu, false);
        }

        // These shared scroll and cancel panels are hidden whichever menu was closed.
        NGUITools.SetActive(cancelButtonPanelObject, false);
        NGUITools.SetActive(scrollView, false);
        NGUITools.SetActive(scrollViewPanelObject, false);

        // An infinite eventTimer means no event is scheduled. When no event is in progress, the
        // next one is set 180 to 209 seconds ahead, because the integer Random.Range excludes 30.
        if (!activeEventInProgress && eventTimer == Mathf.Infinity) eventTimer = Time.time + 180 + UnityEngine.Random.Range(0, 30);

        // During the tutorial, every normal close reopens the tutorial menu, except at step 2.
        if (menuState == "toDisable" && tutorialActive && tutorialStep != 2)
        {
            EnableMenu("menuTutorial");
        }

        // A queued super-max, governor visit or plaque message takes priority over every later
        // follow-up.
        if (showSuperMaxMessage || (showGovVisitMessage && foundCurrencyMessage == true) || unlockPlaqueMessage)
        {
            paperOffset = 2.5f;
            EnableMenu("menuMessage");
        }
        else if (menuState == "toDisable" && !tutorialActive && haveWardensQuarters && !electricChairTutorialComplete && !tutorialDisabled)
        {
            ElectricChairTutorial();
        }
        else if (!showFacebookPrompt)
        {
            // After a milestone closes, and while no Facebook prompt is pending, the rate prompt
            // is offered if PlayerPrefs does not hold PlayerRatedGame = 1. It also needs the stars
            // tutorial to be complete or tutorials to be disabled, and no tutorial to be active.
            // In every other case an ad is shown, including when menuState is not "toDisable".
            if (loadMilestone)
            {
                if (menuState == "toDisable")
                {
                    if (!PlayerPrefs.HasKey("PlayerRatedGame") || PlayerPrefs.GetInt("PlayerRatedGame") != 1)
                    {
                        if (starsTutorialComplete || tutorialDisabled)
                        {
                            if (!tutorialActive)
                            {
                                EnableMenu("menuRateGame");
                                // Returning here keeps the ad from showing in the same call as the
                                // rate prompt.
                                return;
                            }
                        }
                    }
                }

                AdBuddizBinding.ShowAd();
            }
        }
    }

    /// <summary>
    /// Only asks for confirmation: it sets the confirm text and ConfirmType.DisableTutorial, then
    /// opens the confirm menu. Nothing is disabled in this method.
    /// </summary>
    public virtual void DisableTutorial()
    {
        confirmMenuMessage.text = data.confirmDisableTutorialText;
        confirmType = ConfirmType.DisableTutorial;
        EnableMenu("menuConfirm");
    }

    public virtual System.Collections.IEnumerator CompleteTutorial()
    {
        // "none" closes whatever menu is open without the click sound and without reopening the
        // tutorial menu.
        DisableMenu("none");
        // Each highlight is switched off only if it is currently active.
        if (tutorialHighlightMenu.activeSelf) NGUITools.SetActive(tutorialHighlightMenu, false);
        if (tutorialHighlightHire.activeSelf) NGUITools.SetActive(tutorialHighlightHire, false);
        if (tutorialHighlightShop.activeSelf) NGUITools.SetActive(tutorialHighlightShop, false);
        if (tutorialHighlightInspector.activeSelf) NGUITools.SetActive(tutorialHighlightInspector, false);

        ((UIImageButton)peopleButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)shopButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)infoButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)gameButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)gameCenterButton.GetComponent(typeof(UIImageButton))).isEnabled = true;
        // Every HUD and action button the tutorial may have locked is enabled again.
        viewGuardsButton.isEnabled = true;
        ((UIImageButton)actionMenuButtonRoutine.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)actionMenuButtonUpgrade.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)actionMenuButtonDeselect.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)actionMenuButtonFireGuard.GetComponent(typeof(UIImageButton))).isEnabled = true;
        ((UIImageButton)actionMenuButtonReleasePrisoner.GetComponent(typeof(UIImageButton))).isEnabled = true;

        // Any of these timers due within the next second is set to exactly one second from now.
        // Nothing they schedule can come due before tutorialActive is cleared after the 0.2 second
        // wait.
        if (milestoneTimer <= Time.time + 1) milestoneTimer = Time.time + 1;
        if (eventTimer <= Time.time + 1) eventTimer = Time.time + 1;
        if (completeEventTimer <= Time.time + 1) completeEventTimer = Time.time + 1;
        yield return new WaitForSeconds(0.2f);
        tutorialActive = false;

        // Ending at a step below 13 sets the opening timers: the milestone at 302 seconds, the
        // first prisoner at 1.5, the first guard at 2.5 and the first event at 110. It then shows
        // the first mission text after two seconds.
        if (tutorialStep < 13)
        {
            milestoneTimer = Time.time + 302;
            createPrisonerTimer = Time.time + 1.5f;
            createGuardTimer = Time.time + 2.5f;
            eventTimer = Time.time + 110;
            yield return new WaitForSeconds(2);
            messageMenuMessageBody.text = data.missionText[0];
            paperOffset = 2.5f;
            EnableMenu("menuMessage");
        }
        else if (tutorialStep == 26)
        {
            inputManager.SetCameraPositionForMoveFloorMenu(modFloor);
            EnableMenu("menuMoveFloor");
        }
        else if (tutorialStep == 39)
        {
            guard.TouchedSearchIcon();
        }

        // The chat bubble timer is set 20 seconds ahead only at step 106 or when tutorials are
        // disabled.
        if (tutorialStep == 106 || tutorialDisabled) chatBubbleTimer = Time.time + 20;
    }

    /// <summary>
    /// Calls GoHostile(false) on every prisoner that is hostile at the moment, so nothing is
    /// fighting while a tutorial runs.
    /// </summary>
    public virtual void StopAllHostility()
    {
        for (int i = 0; i < prisonerList.Count; i++)
        {
            if (prisonerList[i].isHostile) prisonerList[i].GoHostile(false);
        }
    }

    /// <summary>
    /// Each tutorial entry point plays the message sound, calms all prisoners, sets the starting
    /// tutorialStep, marks the tutorial active and starts AdvanceTutorial. Unlike the others, this
    /// one does not clear the active selection.
    /// </summary>
    public virtual void CustodyTutorial()
    {
        audio.PlayOneShot(newMessageSound);
        StopAllHostility();

        tutorialStep = 12;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    /// <summary>
    /// UpdateBux calls this when the first gold star is earned.
    /// </summary>
    public virtual void GoldStarTutorial()
    {
        audio.PlayOneShot(newMessageSound);

        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 16;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    public virtual void MoveFloorTutorial()
    {
        audio.PlayOneShot(newMessageSound);

        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 24;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    public virtual void ElectricChairTutorial()
    {
        audio.PlayOneShot(newMessageSound);

        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 26;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    public virtual void SearchTutorial()
    {
        audio.PlayOneShot(newMessageSound);

        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 30;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    /// <summary>
    /// If the guard is searching, AdvanceTutorial is started now and again once guard.searching
    /// turns false. If no search is running, tutorialStep is raised by one and AdvanceTutorial is
    /// started only once.
    /// </summary>
    public virtual System.Collections.IEnumerator WaitForSearchToComplete()
    {
        if (guard.searching)
        {
            StartCoroutine(AdvanceTutorial());
            while (guard.searching) yield return null;
            StartCoroutine(AdvanceTutorial());
        }
        else
        {
            tutorialStep++;
            StartCoroutine(AdvanceTutorial());
        }
    }

    public virtual void PrisonerAffinityTutorial()
    {
        audio.PlayOneShot(newMessageSound);
        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 100;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    public virtual void LeaderTutorial()
    {
        audio.PlayOneShot(newMessageSound);
        inputManager.ClearActiveSelection();
        StopAllHostility();

        tutorialStep = 150;
        tutorialActive = true;
        StartCoroutine(AdvanceTutorial());
    }

    /// <summary>
    /// Money is clamped to the range 0 to 9,999,999,000 and shown with group separators and no
    /// decimals. For example, 100 plus a delta of -250 gives 0 and shows "0".
    /// </summary>
    public virtual void UpdateMoney(float moneyDelta)
    {
        money += moneyDelta;
        if (money < 0) money = 0;
        if (money > 9999999000) money = 9999999000;
        moneyLabel.text = money.ToString("n0");
    }

    /// <summary>
    /// Bux never goes below zero. The gold star tutorial starts only when a +1 change lands on
    /// exactly 1 bux: 0 + 1 triggers it, but 0 + 2 does not.
    /// </summary>
    public virtual void UpdateBux(int buxDelta)
    {
        bux += buxDelta;
        if (bux < 0) bux = 0;
        buxLabel.text = bux.ToString("n0");
        if (!tutorialDisabled && !starsTutorialComplete) if (bux == 1 && buxDelta == 1) GoldStarTutorial();
    }

    /// <summary>
    /// This overload only lowers the exit floor's guard count and adds the guard to no other floor.
    /// </summary>
    public virtual void UpdateGuardPosition(int exitFloor) => floor[exitFloor].numGuards = floor[exitFloor].numGuards - 1;

    /// <summary>
    /// Moving a guard keeps the total guard count across floors unchanged.
    /// </summary>
    public virtual void UpdateGuardPosition(int exitFloor, int enterFloor) {
        floor[exitFloor].numGuards = floor[exitFloor].numGuards - 1;
        floor[enterFloor].numGuards = floor[enterFloor].numGuards + 1;
    }

    /// <summary>
    /// This overload only lowers the exit floor's prisoner count.
    /// </summary>
    public virtual void UpdatePrisonerPosition(int exitFloor) => floor[exitFloor].numPrisoners = floor[exitFloor].numPrisoners - 1;

    public virtual void UpdatePrisonerPosition(int exitFloor, int enterFloor) {
        floor[exitFloor].numPrisoners = floor[exitFloor].numPrisoners - 1;
        floor[enterFloor].numPrisoners = floor[enterFloor].numPrisoners + 1;
    }

    /// <summary>
    /// Adds thisTime to the floor's running prisonerTime total.
    /// </summary>
    public virtual void UpdatePrisonerTimeForFloor(int thisFloor, int thisTime) => floor[thisFloor].prisonerTime = floor[thisFloor].prisonerTime + thisTime;

    /// <summary>
    /// Blinks one HUD alert, half a real second on and half off, until delta seconds of game time
    /// have passed. It stops early once the related menu is open. The menu flag is checked only
    /// after each full on and off cycle, and an icon string other than the three listed does
    /// nothing, not even play a sound.
    /// </summary>
    public virtual System.Collections.IEnumerator AlertIcon(String icon, float delta)
    {
        float timer = Time.time + delta;
        float realTimer = Time.realtimeSinceStartup + 0.5f;

        if (icon == "HireIcon")
        {
            audio.PlayOneShot(newHireSound);

            // realTimer was set half a second ahead at the start, so the alert first appears after
            // 0.5 seconds.
            while (Time.time < timer)
            {
                while (realTimer > Time.realtimeSinceStartup) yield return null;
                peopleButtonAlert.SetActive(true);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                while (realTimer > Time.realtimeSinceStartup) yield return null;
                peopleButtonAlert.SetActive(false);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                if (menuHire)
                {
                    if (peopleButtonAlert.activeSelf) peopleButtonAlert.SetActive(false);
                    yield break;
                }
            }
        }

        if (icon == "SaleIcon")
        {
            audio.PlayOneShot(newSaleSound); 

            while (Time.time < timer)
            {
                while (realTimer > Time.realtimeSinceStartup) yield return null;
                shopButtonAlert.SetActive(true);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                while (realTimer > Time.realtimeSinceStartup) yield return null;
                shopButtonAlert.SetActive(false);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                if (menuPurchase)
                {
                    if (shopButtonAlert.activeSelf) shopButtonAlert.SetActive(false);
                    yield break;
                }
            }
        }

        if (icon == "ParoleIcon")
        {
            audio.PlayOneShot(newParoleSound);

            while (Time.time < timer)
            {
                while (realTimer > Time.realtimeSinceStartup) yield return null;
                paroleButtonAlert.SetActive(true);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                while (realTimer > Time.realtimeSinceStartup) yield return null;
                paroleButtonAlert.SetActive(false);
                realTimer = Time.realtimeSinceStartup + 0.5f;

                if (menuParole)
                {
                    if (paroleButtonAlert.activeSelf) paroleButtonAlert.SetActive(false);
                    yield break;
                }
            }
        }
    }

    /// <summary>
    /// The light turns red with the detector sound and goes back to green after 0.35 seconds of
    /// scaled game time.
    /// </summary>
    public virtual System.Collections.IEnumerator TriggerMetalDetector()
    {
        metalDetectorLight.color = Color.red;
        audio.PlayOneShot(metalDetectorSound);
        yield return new WaitForSeconds(0.35f);
        metalDetectorLight.color = Color.green;
    }

    /// <summary>
    /// Resets every per-milestone counter that ResolveMilestone reads. DisableMenu calls it when
    /// the milestone menu closes.
    /// </summary>
    public virtual void StartMilestone()
    {
        prisonerBonusesThisMilestone = 0;
        guardWagesThisMilestone = 0;
        numDeathsThisMilestone = 0;
        numElectricChairDeathsThisMilestone = 0;
        numHostileThisMilestone = 0;
        numDamageThisMilestone = 0;
        numHealsThisMilestone = 0;
        numInstigationsThisMilestone = 0;
        netRevenueThisMilestone = 0;
        bonusesThisMilestone = 0;
        licensePlateIncomeThisMilestone = 0;
        numPlatesMadeThisMilestone = 0;
        numContrabandFoundThisMilestone = 0;
        contrabandEarningsThisMilestone = 0;
    }

    /// <summary>
    /// Folds the milestone counters into revenue, lifetime totals, achievements, a leaderboard best
    /// and the super-max rating.
    /// </summary>
    public virtual void ResolveMilestone()
    {
        // Net revenue is bonuses plus plate income plus contraband earnings, minus wages and the
        // costs of deaths, chair deaths and heals. For example, wages 1000, bonuses 3000, plates
        // 2000, one death at a deathCost of 500 and two heals at a healCost of 100 give 3300.
        netRevenueThisMilestone = -guardWagesThisMilestone + prisonerBonusesThisMilestone + licensePlateIncomeThisMilestone - (numDeathsThisMilestone * deathCost) - (numElectricChairDeathsThisMilestone * electricChairCost) - (numHealsThisMilestone * healCost) + contrabandEarningsThisMilestone;

        numTotalLicensePlatesMade += numPlatesMadeThisMilestone;
        numDeaths += numDeathsThisMilestone;

        // Achievement "008" receives the lifetime plate total in whole units of 10,000; for
        // example, 25,000 plates reports 2.
        float iteration = Mathf.Floor(numTotalLicensePlatesMade / 10000);
        ReportAchievement("008", (int)iteration);
        if (netRevenueThisMilestone > 5000000) ReportAchievement("027", 100);
        if (netRevenueThisMilestone > 15000000) ReportAchievement("028", 100);

        // The leaderboard score is submitted only when a new best milestone revenue is set.
        if (netRevenueThisMilestone > bestMilestoneRevenue)
        {
            bestMilestoneRevenue = netRevenueThisMilestone;
            ReportLeaderBoardScore("Leaderboard001", (int)bestMilestoneRevenue);
        }

        if (haveWardensQuarters)
        {
            Debug.Log("superMaxPercent is " + superMaxPercent);

            float tempRating = 0;
            // The goal is goalRevenuePerFloor scaled by 0.5 plus half of superMaxPercent, so it
            // grows from half the goal at 0 to the full goal at 1. The revenue per floor is
            // divided by that scaled goal, and the result is capped at 1.15 before penalties.
            tempRating = netRevenueThisMilestone / numFloors / (goalRevenuePerFloor * (superMaxPercent / 2 + 0.5f));
            if (tempRating > 1.15f) tempRating = 1.15f;

            // Each death not caused by the electric chair costs 0.1 of the rating and each
            // instigation costs 0.01. The result is then clamped to the range 0 to 1.
            tempRating -= (numDeathsThisMilestone - numElectricChairDeathsThisMilestone) * 0.1f;
            tempRating -= numInstigationsThisMilestone * 0.01f;
            if (tempRating < 0) tempRating = 0; else if (tempRating > 1) tempRating = 1;

            Debug.Log("superMaxRating is " + tempRating);
            // The percentage moves halfway toward the rating and then gains 0.03. For example, 0.5
            // with a rating of 1 becomes 0.78, and 0.95 with a rating of 1 becomes 1.005, which is
            // then set to 1.
            superMaxPercent += (tempRating - superMaxPercent) / 2 + 0.03f;
            Debug.Log("New superMaxPercent is " + superMaxPercent + " and goalRevenuePerFloor is " + goalRevenuePerFloor);

            // Anything above 0.99 becomes exactly 1, which is the only value that grants or keeps
            // super-max.
            if (superMaxPercent > 0.99f) superMaxPercent = 1;
            if (superMaxPercent < 0) superMaxPercent = 0;

            // Super-max is lost as soon as the percentage drops below 1. On the first grant, the
            // metal detector appears, achievement "020" is reported and totalGameTime is sent to
            // the leaderboard. showSuperMaxMessage makes DisableMenu open the message menu later.
            if (superMax)
            {
                if (superMaxPercent != 1)
                {
                    superMax = false;
                    showSuperMaxMessage = true;
                    messageMenuMessageBody.text = data.superMaxTextDenied + data.eventWardenName;
                }
            }
            else
            {
                if (superMaxPercent == 1)
                {
                    if (!metalDetectorUnlocked)
                    {
                        messageMenuMessageBody.text = data.superMaxTextGrantedInitial + data.eventWardenName;
                        NGUITools.SetActive(metalDetector, true);
                        ReportAchievement("020", 100);
                        ReportLeaderBoardScore("Leaderboard004", totalGameTime);
                    }
                    else messageMenuMessageBody.text = data.superMaxTextGranted + data.eventWardenName;
                    superMax = true;
                    showSuperMaxMessage = true;
                    metalDetectorUnlocked = true;
                }
            }
        }
    }

    /// <summary>
    /// Rolls the next random event, applies its forced overrides and fills in its reward, text and
    /// option flag.
    /// </summary>
    public virtual void CreateEvent()
    {
        bool safe = false;
        EnumEventType previousEventType = activeEvent.eventType;

        // The next event is scheduled 120 to 149 seconds ahead.
        eventTimer = Time.time + 120 + UnityEngine.Random.Range(0,30);

        // Events are rolled again until one is allowed. The rules are: not the previous type,
        // Trade only with at least 5000 money, Inspection only with three or more floors, never
        // Execution, and Crowded only if numPrisoners is at most cells.Count * 5 + numFloors. The
        // execution candidate is recalculated on each roll.
        while (safe == false)
        {
            activeEvent = data.events[UnityEngine.Random.Range(0, data.events.Length)];
            safe = true;
            CalculatePrisonerToExecute();

            if ((activeEvent.eventType == previousEventType
            ||   (activeEvent.eventType == EnumEventType.Trade && money < 5000)
            ||   (activeEvent.eventType == EnumEventType.Inspection && numFloors < 3)
            ||   activeEvent.eventType == EnumEventType.Execution
            ||   (activeEvent.eventType == EnumEventType.Crowded && numPrisoners > (cells.Count * 5 + numFloors)))) safe = false;
        }

        // After more than four events without one, entry 6 is forced when the warden's quarters
        // exist and there is a prisoner to execute. Otherwise, entry 1 is forced when there are
        // more than three floors and more than four events since the last inspection.
        if (haveWardensQuarters && prisonerToExecute && numEventsSinceExecution > 4)
        {
            activeEvent = data.events[6];
        }
        else if (numFloors > 3 && numEventsSinceInspection > 4) activeEvent = data.events[1];

        // Both counters go up on every event, and the Inspection and Execution cases below reset
        // their own counter to zero.
        numEventsSinceExecution++;
        numEventsSinceInspection++;

        // The integer Random.Range excludes its upper bound, so the extra reward runs from 0 to
        // rewardModifier inclusive.
        activeEvent.reward = activeEvent.reward + UnityEngine.Random.Range(0, activeEvent.rewardModifier + 1);
        activeEventComplete = false;
        activeEventPlayerOption = false;

        switch (activeEvent.eventType)
        {
            case EnumEventType.Celebrity:
                activeEventText = data.eventCelebrityText;
                activeEventPlayerOption = true;
                break;

            case EnumEventType.Inspection:
                activeEventText = data.eventInspectionText;
                // The float Random.Range adds between 0 and the rounded number of floors divided
                // by 5, and the cast drops the fraction after adding. For example, if that bound
                // is 2, a reward of 3 plus a roll of 1.7 gives (int)4.7 = 4, capped at 5.
                activeEvent.reward = (int)(activeEvent.reward + UnityEngine.Random.Range(0, Mathf.Round(numFloors / 5)));
                if (activeEvent.reward > 5) activeEvent.reward = 5;
                numEventsSinceInspection = 0;
                break;

            case EnumEventType.Crowded:
                activeEventText = data.eventCrowdedText;
                activeEventPlayerOption = true;
                // The floor count grows by a rounded random amount up to numValue2, but never past
                // numFloors - 1. Reaching exactly 5 adds one to the reward.
                activeEvent.numValue1 = activeEvent.numValue1 + Mathf.Round(UnityEngine.Random.Range(0, activeEvent.numValue2));
                if (activeEvent.numValue1 > numFloors - 1) activeEvent.numValue1 = numFloors - 1;
                if (activeEvent.numValue1 == 5) activeEvent.reward = activeEvent.reward + 1;
                break;

            case EnumEventType.Badass:
                activeEventText = data.eventBadassText;
                activeEventPlayerOption = true;
                break;

            case EnumEventType.Trade:
            case EnumEventType.Free: 
                Debug.Log("baseFloorCost is " + baseFloorCost);
                // A Free event becomes a Trade when money is above three times baseFloorCost. The
                // asked amount is 20 to 80 percent of money, rounded to the nearest 100: money
                // 12,345 with a factor of 0.5 gives 6,200.
                if (money > baseFloorCost * 3 || activeEvent.eventType == EnumEventType.Trade)
                {
                    activeEvent.eventType = EnumEventType.Trade;
                    Debug.Log("Starting reward is " + activeEvent.reward);
                    activeEventPlayerOption = true;
                    activeEvent.numValue1 = Mathf.Round(UnityEngine.Random.Range(0.2f, 0.8f) * money / 100) * 100;

                    // With the warden's quarters, an amount above half of baseFloorCost adds the
                    // rounded value of 1.75 times the amount divided by baseFloorCost. For
                    // example, 6,200 against a baseFloorCost of 4,000 adds 3, and the reward is
                    // capped at 5.
                    if (haveWardensQuarters && activeEvent.numValue1 > baseFloorCost / 2)
                    {
                        Debug.Log("Dollar amount is " + (activeEvent.numValue1 * 1.75f));
                        Debug.Log("Bonus reward is " + Mathf.Round(activeEvent.numValue1 * 1.75f / baseFloorCost));
                        activeEvent.reward = (int)(activeEvent.reward + Mathf.Round(activeEvent.numValue1 * 1.75f / baseFloorCost));
                        if (activeEvent.reward > 5) activeEvent.reward = 5;
                    } 
                    
                    activeEventText = data.eventTradeText;
                } 
                else activeEventText = data.eventFreeText;
            break;

            case EnumEventType.Execution:
                activeEventPlayerOption = true;

                // The execution reward is the prisoner's murder count, capped at 3 before the
                // super execution is unlocked. After it is unlocked, the reward is the murder
                // count plus one, plus one more with governatorUnlocked, capped at 5.
                if (!superExecutionEventUnlocked)
                {
                    activeEventText = data.eventExecutionTextBefore1 + " " + prisonerToExecute.inmateName + " " + data.eventExecutionTextBefore2;
                    activeEvent.reward = (int)Mathf.Floor(prisonerToExecute.rapSheet.numMurders);
                    if (activeEvent.reward > 3) activeEvent.reward = 3;
                }
                else
                {
                    activeEventText = data.eventExecutionTextBefore1 + " " + prisonerToExecute.inmateName + " " + data.eventExecutionTextBefore2Gov;
                    activeEvent.reward = (int)(Mathf.Floor(prisonerToExecute.rapSheet.numMurders) + 1);
                    if (governatorUnlocked) activeEvent.reward++;
                    if (activeEvent.reward > 5) activeEvent.reward = 5;
                }

                // However few murders the prisoner has, an execution always pays at least 1.
                if (activeEvent.reward < 1) activeEvent.reward = 1;
                numEventsSinceExecution = 0;
            break;
        }

        // Until the stars tutorial is complete or disabled, every event pays exactly 1. That is
        // the +1 change UpdateBux looks for before starting the gold star tutorial.
        if (!tutorialDisabled && !starsTutorialComplete) activeEvent.reward = 1;
    }

    /// <summary>
    /// Does nothing without the warden's quarters, so prisonerToExecute keeps its earlier value.
    /// Otherwise it resets the choice to null and leaves it null when there are no candidates.
    /// </summary>
    public virtual void CalculatePrisonerToExecute()
    {
        if (haveWardensQuarters)
        {
            float tempScore = 0;
            float highScore = -99;
            List<Prisoner> candidates = new List<Prisoner>();
            prisonerToExecute = null;

            // Candidates are prisoners with at least one murder, or with ID 5 or 6, excluding the
            // one whose name matches lastDeniedExecution.
            for (int i = 0; i < prisonerList.Count; i++) if (prisonerList[i].rapSheet.numMurders > 0 || prisonerList[i].ID == 5 || prisonerList[i].ID == 6) if (prisonerList[i].inmateName != lastDeniedExecution) candidates.Add(prisonerList[i]);

            if (candidates.Count > 0)
            {
                // About a third of the time the candidate is picked uniformly at random.
                if (UnityEngine.Random.value >= 0.66f) prisonerToExecute = candidates[UnityEngine.Random.Range(0, candidates.Count)];
                else
                {
                    for (int i = 0; i < candidates.Count; i++)
                    {
                        // The score is murders minus whole hundreds of maxStrength; for example, 3
                        // murders and 250 strength score 1. A candidate replaces the current pick
                        // if it scores higher, or with a 40 percent chance if it scores above half
                        // the current high score. Such a chance replacement can lower highScore
                        // for the candidates after it.
                        tempScore = candidates[i].rapSheet.numMurders - (Mathf.Floor(candidates[i].maxStrength / 100));

                        if (tempScore > highScore || (tempScore > highScore / 2 && UnityEngine.Random.value < 0.4f))
                        {
                            prisonerToExecute = candidates[i];
                            highScore = tempScore;
                        }
                    }
                }
            }
        }
    }
}
