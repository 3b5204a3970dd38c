/*
 * Drives the shared inspector profile panel and the upgrade buttons for whatever object is
 * selected. The two UpdateProfileMenu overloads copy a prisoner's or guard's text and stats into
 * the same NGUI labels, sprites and bar transforms. ProfileBack and ProfileForward step a wrapping
 * profileIndex through prisonerList or guardList, and ProfileFind selects the matching object and
 * moves the camera. The list is chosen by whether the prisoner field refers to a live object. Each
 * upgrade button switches on activeSelection.tag to install or remove an upgrade. It balances
 * data.upgrades[n].numUpgradesApplied against numUpgrades and then always calls UpdateUpgradeMenu.
 */
using System;
using UnityEngine;

public partial class GameManager : MonoBehaviour
{
    //PROFILE CONTROLS
    public void UpdateProfileMenu(Prisoner thisPrisoner)
    {
        // Rap sheet labels are overwritten on every call, so the panel never keeps text from the
        // previously shown prisoner.
        rapSheetName.text = thisPrisoner.inmateName;
        rapSheetTime.text = thisPrisoner.prisonTimeText;
        rapSheetFights.text = thisPrisoner.rapSheet.numInstigations.ToString();
        rapSheetMurders.text = thisPrisoner.rapSheet.numMurders.ToString();
        rapSheetCrime.text = thisPrisoner.rapSheet.crime;
        // The portrait name is built by concatenation, so a type A and colour B give
        // "Portrait_Monster_A_B", and that sprite must exist in the atlas.
        rapSheetPrisoner.spriteName = "Portrait_Monster_" + thisPrisoner.prisonerType + "_" + thisPrisoner.prisonerColor;
        actionMenuIconSprite.spriteName = "cells_actionicon";

        // Bar length is the raw stat itself. The x scale is set to the value and y and z are kept,
        // so a maxHealth of 120 makes the empty bar 120 local units wide.
        float rawMaxHealth = thisPrisoner.maxHealth;
        profileHealthBarEmpty.localScale = new Vector3(rawMaxHealth, profileHealthBarEmpty.localScale.y, profileHealthBarEmpty.localScale.z);

        // The full bar sits over the empty one at the current value, so health 60 against
        // maxHealth 120 covers half of the empty bar.
        float rawHealth = thisPrisoner.health;
        profileHealthBarFull.localScale = new Vector3(rawHealth, profileHealthBarFull.localScale.y, profileHealthBarFull.localScale.z);

        float rawMaxEnergy = thisPrisoner.maxEnergy;
        profileEnergyBarEmpty.localScale = new Vector3(rawMaxEnergy, profileEnergyBarEmpty.localScale.y, profileEnergyBarEmpty.localScale.z);

        float rawEnergy = thisPrisoner.energy;
        profileEnergyBarFull.localScale = new Vector3(rawEnergy, profileEnergyBarFull.localScale.y, profileEnergyBarFull.localScale.z);
        // Once maxEnergy reaches 250, an extra max marker is shown, and its filled part appears
        // only when current energy also reaches 250. Both markers are set in every branch because
        // the same objects are reused for each profile shown.
        if (thisPrisoner.maxEnergy >= 250)
        {
            NGUITools.SetActive(profileEnergyBarMaxEmpty, true);
            if (thisPrisoner.energy >= 250)
            {
                NGUITools.SetActive(profileEnergyBarMaxFull, true);
            }
            else
            {
                NGUITools.SetActive(profileEnergyBarMaxFull, false);
            }
        }
        else
        {
            NGUITools.SetActive(profileEnergyBarMaxEmpty, false);
            NGUITools.SetActive(profileEnergyBarMaxFull, false);
        }

        // Strength follows the same pattern as energy: raw values become x scale, and the extra
        // markers appear from 250 upward.
        float rawMaxStrenth = thisPrisoner.maxStrength;
        profileStrengthBarEmpty.localScale = new Vector3(rawMaxStrenth, profileStrengthBarEmpty.localScale.y, profileStrengthBarEmpty.localScale.z);

        float rawStrength = thisPrisoner.strength;
        profileStrengthBarFull.localScale = new Vector3(rawStrength, profileStrengthBarFull.localScale.y, profileStrengthBarFull.localScale.z);
        if (thisPrisoner.maxStrength >= 250)
        {
            NGUITools.SetActive(profileStrengthBarMaxEmpty, true);
            if (thisPrisoner.strength >= 250)
            {
                NGUITools.SetActive(profileStrengthBarMaxFull, true);
            }
            else
            {
                NGUITools.SetActive(profileStrengthBarMaxFull, false);
            }
        }
        else
        {
            NGUITools.SetActive(profileStrengthBarMaxEmpty, false);
            NGUITools.SetActive(profileStrengthBarMaxFull, false);
        }
        // The minimum-strength bar is shown, and sized from minStrength, only after
        // floorLevelingUnlocked is set; otherwise it is hidden.
        if (floorLevelingUnlocked)
        {
            NGUITools.SetActive(profileStrengthBarMin, true);
            float rawMinStrength = thisPrisoner.minStrength;
            profileStrengthBarMin.transform.localScale = new Vector3(rawMinStrength, profileStrengthBarMin.transform.localScale.y, profileStrengthBarMin.transform.localScale.z);
        }
        else
        {
            NGUITools.SetActive(profileStrengthBarMin, false);
        }

        // Conduct uses the same raw-scale bars and 250 marker rule as energy and strength.
        float rawMaxConduct = thisPrisoner.maxConduct;
        profileConductBarEmpty.localScale = new Vector3(rawMaxConduct, profileConductBarEmpty.localScale.y, profileConductBarEmpty.localScale.z);

        float rawConduct = thisPrisoner.conduct;
        profileConductBarFull.localScale = new Vector3(rawConduct, profileConductBarFull.localScale.y, profileConductBarFull.localScale.z);
        if (thisPrisoner.maxConduct >= 250)
        {
            NGUITools.SetActive(profileConductBarMaxEmpty, true);
            if (thisPrisoner.conduct >= 250)
            {
                NGUITools.SetActive(profileConductBarMaxFull, true);
            }
            else
            {
                NGUITools.SetActive(profileConductBarMaxFull, false);
            }
        }
        else
        {
            NGUITools.SetActive(profileConductBarMaxEmpty, false);
            NGUITools.SetActive(profileConductBarMaxFull, false);
        }

        // A stat below 1 (for example 0.5) hides its full bar object entirely. Any value of 1 or
        // more re-enables it, which is needed because an earlier profile may have left it hidden.
        if (thisPrisoner.energy < 1)
        {
            NGUITools.SetActive(profileEnergyBarFull.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(profileEnergyBarFull.gameObject, true);
        }

        if (thisPrisoner.conduct < 1)
        {
            NGUITools.SetActive(profileConductBarFull.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(profileConductBarFull.gameObject, true);
        }

        if (thisPrisoner.health < 1)
        {
            NGUITools.SetActive(profileHealthBarFull.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(profileHealthBarFull.gameObject, true);
        }
    }

    /// <summary>
    /// The guard overload reuses the prisoner panel's bar objects. It has no energy or conduct
    /// values, so it only re-enables those full bars that the prisoner overload may have hidden.
    /// </summary>
    public void UpdateProfileMenu(Guard thisGuard)
    {
        NGUITools.SetActive(profileEnergyBarFull.gameObject, true);
        NGUITools.SetActive(profileConductBarFull.gameObject, true);

        profileGuardName.text = thisGuard.guardName;
        profileGuardTime.text = thisGuard.prisonTimeText;
        // The "n0" format uses group separators and no decimals, so a salary of 12500 shows as
        // "$12,500" under a culture that groups with commas.
        profileGuardSalary.text = "$" + thisGuard.adjustedSalary.ToString("n0");
        // The resume text is looked up by a key built from the guard's ID, so each ID needs a
        // matching GUARD_RESUME_ entry in the text manager.
        profileGuardNotes.text = data.textManager.GetText("GUARD_RESUME_" + thisGuard.ID);

        // Warden is tested before governor. A governor always gets the plain portrait, while
        // wardens and ordinary guards get a Kevlar variant when hasKevlar is set.
        if(thisGuard.isWarden)
        {
            if(!thisGuard.hasKevlar)
            {
                profileGuardImage.spriteName = "Portrait_Warden";
            }
            else
            {
                profileGuardImage.spriteName = "Portrait_WardenKevlar";
            }
        }
        else if(thisGuard.isGovernor)
        {
            profileGuardImage.spriteName = "Portrait_Governor";
        }
        else
        {
            if(!thisGuard.hasKevlar)
            {
                profileGuardImage.spriteName = "Portrait_Guard";
            }
            else
            {
                profileGuardImage.spriteName = "Portrait_GuardKevlar";
            }
        }

        float rawMaxHealth = thisGuard.maxHealth;
        profileHealthBarEmpty.localScale = new Vector3(rawMaxHealth, profileHealthBarEmpty.localScale.y, profileHealthBarEmpty.localScale.z);

        float rawHealth = thisGuard.health;
        profileHealthBarFull.localScale = new Vector3(rawHealth, profileHealthBarFull.localScale.y, profileHealthBarFull.localScale.z);

        float rawMaxStrength = thisGuard.maxStrength;
        profileStrengthBarEmpty.localScale = new Vector3(rawMaxStrength, profileStrengthBarEmpty.localScale.y, profileStrengthBarEmpty.localScale.z);

        float rawStrength = thisGuard.strength;
        profileStrengthBarFull.localScale = new Vector3(rawStrength, profileStrengthBarFull.localScale.y, profileStrengthBarFull.localScale.z);
        // Unlike prisoners, the guard max-strength marker only shows for maxStrength from 250 up
        // to 254. A value of 255 or more hides both markers.
        if (thisGuard.maxStrength >= 250 && thisGuard.maxStrength < 255 )
        {
            NGUITools.SetActive(profileStrengthBarMaxEmpty, true);
            if (thisGuard.strength >= 250)
            {
                NGUITools.SetActive(profileStrengthBarMaxFull, true);
            }
            else
            {
                NGUITools.SetActive(profileStrengthBarMaxFull, false);
            }
        }
        else
        {
            NGUITools.SetActive(profileStrengthBarMaxEmpty, false);
            NGUITools.SetActive(profileStrengthBarMaxFull, false);
        }
        // Guards never show the minimum-strength bar, so it is hidden here even if a prisoner
        // profile enabled it.
        NGUITools.SetActive(profileStrengthBarMin, false);

        // Only guards fill the speed bars, which are sized the same way from maxMoveSpeed and
        // moveSpeed.
        float rawMaxSpeed = thisGuard.maxMoveSpeed;
        profileSpeedBarEmpty.localScale = new Vector3(rawMaxSpeed, profileSpeedBarEmpty.localScale.y, profileSpeedBarEmpty.localScale.z);

        float rawSpeed = thisGuard.moveSpeed;
        profileSpeedBarFull.localScale = new Vector3(rawSpeed, profileSpeedBarFull.localScale.y, profileSpeedBarFull.localScale.z);

        // Health is the only guard bar hidden below 1; energy and conduct were forced visible
        // above.
        if (thisGuard.health < 1)
        {
            NGUITools.SetActive(profileHealthBarFull.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(profileHealthBarFull.gameObject, true);
        }
    }

    /// <summary>
    /// Decrement, then wrap to the last entry. With 5 entries, index 0 becomes -1 and then 4. The
    /// chosen list must be non-empty, and profileIndex is reused across both lists.
    /// </summary>
    public void ProfileBack()
    {
        profileIndex--;
        if(prisoner)
        {
            if (profileIndex < 0)
            {
                profileIndex = prisonerList.Count - 1;
            }
            UpdateProfileMenu(prisonerList[profileIndex]);
        }
        else
        {
            if (profileIndex < 0)
            {
                profileIndex = guardList.Count - 1;
            }
            UpdateProfileMenu(guardList[profileIndex]);
        }
    }

    /// <summary>
    /// Wraps only when the index equals Count, so with 5 entries index 4 becomes 5 and then 0. This
    /// assumes profileIndex was already within the chosen list's range.
    /// </summary>
    public void ProfileForward()
    {
        profileIndex++;
        if(prisoner)
        {
            if (profileIndex == prisonerList.Count)
            {
                profileIndex = 0;
            }
            UpdateProfileMenu(prisonerList[profileIndex]);
        }
        else
        {
            if (profileIndex == guardList.Count)
            {
                profileIndex = 0;
            }
            UpdateProfileMenu(guardList[profileIndex]);
        }
    }

    /// <summary>
    /// The menu is closed first, then the object the profiled character is using is selected, and
    /// the camera's y is moved to it.
    /// </summary>
    public void ProfileFind()
    {
        DisableMenu();
        float yPos = 0f;
        if(prisoner)
        {
            // A prisoner in bed, in a cell or at a bench is found through that furniture, which
            // becomes the selection. The camera height then comes from prisonerObject rather than
            // the prisoner.
            if(prisonerList[profileIndex].atInfirmaryBed)
            {
                inputManager.SetActiveSelection(prisonerList[profileIndex].infirmaryBed.gameObject);
                yPos = prisonerObject.transform.position.y;
            }
            else if(prisonerList[profileIndex].inCell)
            {
                // Finds the prisoner's slot in the cell's prisoners list by GameObject comparison.
                // If nothing matches, the slot stays 0; if several match, the last match wins.
                int cellSpot = 0;
				for (int i = 0; i < prisonerList[profileIndex].cellScript.prisoners.Count; i++) {
					if(prisonerList[profileIndex].gameObject == prisonerList[profileIndex].cellScript.prisoners[i])
					{
                        cellSpot = i;
					}
				}
                // The cell is selected first, then the action menu button for slot 0, 1 or 2 is
                // invoked. A slot above 2 invokes none of them.
                inputManager.SetActiveSelection(prisonerList[profileIndex].cell.gameObject);
				switch (cellSpot) {
					case 0:
						ActionMenuButton1();
						break;
					case 1:
						ActionMenuButton2();
						break;
					case 2:
						ActionMenuButton3();
						break;
				}
                yPos = prisonerObject.transform.position.y;
            }
            else if (prisonerList[profileIndex].atWorkBench)
            {
                inputManager.SetActiveSelection(prisonerList[profileIndex].workBench.gameObject);
                yPos = prisonerObject.transform.position.y;
            }
            else if (prisonerList[profileIndex].atWeightBench)
            {
                inputManager.SetActiveSelection(prisonerList[profileIndex].weightBench.gameObject);
                yPos = prisonerObject.transform.position.y;
            }
            else
            {
                // A prisoner who is not using any furniture is selected directly, and the camera
                // height is read from the prisoner field's transform.
                inputManager.SetActiveSelection(prisonerList[profileIndex].gameObject);
                yPos = prisoner.transform.position.y;
            }
        }
        else
        {
            // Guards only have the infirmary-bed case; otherwise the guard itself is selected and
            // the height comes from the guard field.
            if (guardList[profileIndex].atInfirmaryBed)
            {
                inputManager.SetActiveSelection(guardList[profileIndex].infirmaryBed.gameObject);
                yPos = prisonerObject.transform.position.y;
            }
            else
            {
                inputManager.SetActiveSelection(guardList[profileIndex].gameObject);
                yPos = guard.transform.position.y;
            }
        }
        // Clamps the camera between cameraRestPosition and 375 units per floor above it. With a
        // rest of 0 and 3 floors, 1500 becomes 1125 and -20 becomes 0; x and z are left unchanged.
        if(yPos < cameraRestPosition)
        {
            yPos = cameraRestPosition;
        }
        if (yPos > cameraRestPosition + (numFloors * 375))
        {
            yPos = cameraRestPosition + (numFloors * 375); 
        }
        Camera.main.transform.position = new Vector3(
           Camera.main.transform.position.x, 
           yPos, 
           Camera.main.transform.position.z);
        Debug.Log("Set camera position to " + yPos);
    }

    public void EventMenuButtonDecline()
    {
        // The integer Random.Range excludes its upper bound, so the next event is scheduled 60 to
        // 119 seconds from now.
        eventTimer = Time.time + 60 + UnityEngine.Random.Range(0, 60);
        // Declining an execution event records the prisoner's name in lastDeniedExecution before
        // the menu closes.
        if(activeEvent.eventType == EnumEventType.Execution )
        {
            lastDeniedExecution = prisonerToExecute.inmateName;
        }
        DisableMenu();
    }

    public void EventMenuButtonAccept()
    {
        // The menu is closed before StartEvent runs, so the event begins with no menu open.
        DisableMenu();
        StartEvent();
    }

    public void RapSheetButtonGrant()
    {
        // Grant and Deny share one sequence: the prisoner inspector is hidden, the active request
        // is completed with true or false, and the completion menu is opened.
        ShowInspectorPrisoner(false);
        CompleteParoleRequest(activeParoleRequest, true);
        EnableMenu("menuParoleComplete");
    }

    public void RapSheetButtonDeny()
    {
        ShowInspectorPrisoner(false);
        CompleteParoleRequest(activeParoleRequest, false);
        EnableMenu("menuParoleComplete");
    }

    /*-----UPGRADE MENU BUTTONS-----*/
    public void Upgrade0_Button()
    {
        // Each button toggles one upgrade for the selected object. An installed upgrade is removed
        // and returned to the pool by decrementing numUpgradesApplied. Otherwise it is installed
        // only when numUpgrades exceeds numUpgradesApplied; for example, 3 owned and 3 applied
        // installs nothing.
        switch(activeSelection.tag)
        {
            case "Cell":
                // Isolation is indexed 1, and the conversion runs as a coroutine. The applied
                // count and action icon change at once, before the coroutine finishes.
                if(cell.isIsolation)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[1].numUpgradesApplied--;
                    StartCoroutine(cell.DownGradeFromIsolation());
                    actionMenuIconSprite.spriteName = "cells_actionicon";
                }
                else if (data.upgrades[1].numUpgrades > data.upgrades[1].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[1].numUpgradesApplied++;
                    StartCoroutine(cell.UpgradeToIsolation());
                    actionMenuIconSprite.spriteName = "icon_isolation";
                }
                break;
            case "Guard":
                // Kevlar uses index 0 and, unlike most upgrades, plays no construction sound.
                if(guard.hasKevlar)
                {
                    data.upgrades[0].numUpgradesApplied--;
                    guard.GiveKevlar(false);
                }
                else if (data.upgrades[0].numUpgrades > data.upgrades[0].numUpgradesApplied)
                {
                    data.upgrades[0].numUpgradesApplied++;
                    guard.GiveKevlar(true);
                }
                break;
            case "WorkBench":
                // Tier-1 power tools (index 5) can only be removed while tier 2 is absent, and can
                // only be installed when the bench has none. This keeps the tiers stacked in
                // order.
                if (workBench.hasPowerTools && !workBench.hasIndPowerTools)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[5].numUpgradesApplied--;
                    workBench.GivePowerTools(false, 1);
                    actionMenuIconSprite.spriteName = "icon_tablesaw";
                }
                else if(!workBench.hasPowerTools && data.upgrades[5].numUpgrades > data.upgrades[5].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[5].numUpgradesApplied++;
                    workBench.GivePowerTools(true, 1);
                    actionMenuIconSprite.spriteName = "icon_hydraulicpress";
                }
                break;
            case "WeightBench":
                // The weight bench follows the same two-tier rule as the work bench, using index 7
                // for tier 1.
                if (weightBench.hasBroFlex1 && !weightBench.hasBroFlex2)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[7].numUpgradesApplied--;
                    weightBench.GiveBroFlex(false, 1);
                    actionMenuIconSprite.spriteName = "icon_weightbench";
                }
                else if (!weightBench.hasBroFlex1 && data.upgrades[7].numUpgrades > data.upgrades[7].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[7].numUpgradesApplied++;
                    weightBench.GiveBroFlex(true, 1);
                    actionMenuIconSprite.spriteName = "icon_broflex";
                }
                break;
            case "InfirmaryBed":
                // MedTech tier 1 (index 9) can only be removed while tier 2 is absent.
                if (infirmaryBed.hasMedTech1 && !infirmaryBed.hasMedTech2)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[9].numUpgradesApplied--;
                    infirmaryBed.GiveMedTech(false, 1);                    
                }
                else if (!infirmaryBed.hasMedTech1 && data.upgrades[9].numUpgrades > data.upgrades[9].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[9].numUpgradesApplied++;
                    infirmaryBed.GiveMedTech(true, 1);                    
                }
                break;
            // Prisoner consumables only count upward. Once given they are never returned to the
            // pool, and the inspector is reshown so the new stats are visible.
            case "Prisoner":
                if (data.upgrades[13].numUpgrades > data.upgrades[13].numUpgradesApplied)
                {
                    data.upgrades[13].numUpgradesApplied++;
                    prisoner.GiveEnergyDrink();
                    ShowInspectorPrisoner(true);
                }
                break;
        }
        // The upgrade menu is refreshed after every tag, including when no condition matched and
        // nothing changed.
        UpdateUpgradeMenu();
    }

    public void Upgrade1_Button()
    {
        switch (activeSelection.tag)
        {
            case "Cell":
                // Pillows use index 2. Installing them also runs the achievement check and
                // advances the tutorial when it is on step 22.
                if(cell.hasPillows)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[2].numUpgradesApplied--;
                    cell.GivePillows(false);
                }
                else if (data.upgrades[2].numUpgrades > data.upgrades[2].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[2].numUpgradesApplied++;
                    cell.GivePillows(true);
                    CheckForAchievement024();
                    if (tutorialActive && tutorialStep == 22)
                    {
                        StartCoroutine(AdvanceTutorial());
                    }
                }
                break;
            case "WorkBench":
                // Tier-2 tools (index 6) can be removed whenever present, but are installed only
                // on top of tier 1. Together with Upgrade0's rule, the tiers come off top-down.
                if (workBench.hasIndPowerTools)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[6].numUpgradesApplied--;
                    workBench.GivePowerTools(false, 2);
                    actionMenuIconSprite.spriteName = "icon_hydraulicpress";
                }
                else if (workBench.hasPowerTools && data.upgrades[6].numUpgrades > data.upgrades[6].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[6].numUpgradesApplied++;
                    workBench.GivePowerTools(true, 2);
                    actionMenuIconSprite.spriteName = "icon_opticallaser";
                    CheckForAchievement024();
                }
                break;
            case "WeightBench":
                // BroFlex tier 2 (index 8) mirrors the work bench tier-2 rule and the icon change;
                // installing it runs the achievement check.
                if (weightBench.hasBroFlex2)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[8].numUpgradesApplied--;
                    weightBench.GiveBroFlex(false, 2);
                    actionMenuIconSprite.spriteName = "icon_broflex";
                }
                else if (weightBench.hasBroFlex1 && data.upgrades[8].numUpgrades > data.upgrades[8].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[8].numUpgradesApplied++;
                    weightBench.GiveBroFlex(true, 2);
                    actionMenuIconSprite.spriteName = "icon_broflex9000";
                    CheckForAchievement024();
                }
                break;
            case "InfirmaryBed":
                // MedTech tier 2 (index 10) is removable only without tier 3. Installing it needs
                // tier 1 present and tier 2 absent.
                if (infirmaryBed.hasMedTech2 && !infirmaryBed.hasMedTech3)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[10].numUpgradesApplied--;
                    infirmaryBed.GiveMedTech(false, 2);
                }
                else if (infirmaryBed.hasMedTech1 && !infirmaryBed.hasMedTech2 && data.upgrades[10].numUpgrades > data.upgrades[10].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[10].numUpgradesApplied++;
                    infirmaryBed.GiveMedTech(true, 2);
                    CheckForAchievement024();
                }
                break;
            case "Prisoner":
                if (data.upgrades[14].numUpgrades > data.upgrades[14].numUpgradesApplied)
                {
                    data.upgrades[14].numUpgradesApplied++;
                    prisoner.GiveChocolateCake();
                    ShowInspectorPrisoner(true);
                }
                break;
        }
        UpdateUpgradeMenu();
    }

    public void Upgrade2_Button()
    {
        switch (activeSelection.tag)
        {
            case "Cell":
                // The radio (index 3) toggles without any construction sound.
                if(cell.hasRadio)
                {
                    data.upgrades[3].numUpgradesApplied--;
                    cell.GiveRadio(false);
                }
                else if (data.upgrades[3].numUpgrades > data.upgrades[3].numUpgradesApplied)
                {
                    data.upgrades[3].numUpgradesApplied++;
                    cell.GiveRadio(true);
                }
                break;
            case "InfirmaryBed":
                // MedTech tier 3 (index 11) can always be removed, and can only be installed when
                // tier 2 is present.
                if (infirmaryBed.hasMedTech3)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[11].numUpgradesApplied--;
                    infirmaryBed.GiveMedTech(false, 3);
                }
                else if (infirmaryBed.hasMedTech2 && data.upgrades[11].numUpgrades > data.upgrades[11].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[11].numUpgradesApplied++;
                    infirmaryBed.GiveMedTech(true, 3);
                }
                break;
            case "WorkBench":
                // Security cameras draw from one shared pool at index 12 for work benches, weight
                // benches, infirmary beds and cells. A camera removed from one frees a slot for
                // any of them.
                if (workBench.hasSecurityCamera)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied--;
                    workBench.GiveSecurityCamera(false);
                }
                else if (data.upgrades[12].numUpgrades > data.upgrades[12].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied++;
                    workBench.GiveSecurityCamera(true);
                }
                break;
            case "WeightBench":
                if (weightBench.hasSecurityCamera)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied--;
                    weightBench.GiveSecurityCamera(false);
                }
                else if (data.upgrades[12].numUpgrades > data.upgrades[12].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied++;
                    weightBench.GiveSecurityCamera(true);
                }
                break;
        }
        UpdateUpgradeMenu();
    }

    public void Upgrade3_Button()
    {
        switch (activeSelection.tag)
        {
            case "Cell":
                // The window (index 4), like the radio, toggles silently.
                if(cell.hasWindow)
                {
                    data.upgrades[4].numUpgradesApplied--;
                    cell.GiveWindow(false);
                }
                else if (data.upgrades[4].numUpgrades > data.upgrades[4].numUpgradesApplied)
                {
                    data.upgrades[4].numUpgradesApplied++;
                    cell.GiveWindow(true);
                }
                break;
            case "InfirmaryBed":
                // The infirmary bed's camera is on this fourth button and uses the same index-12
                // pool.
                if (infirmaryBed.hasSecurityCamera)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied--;
                    infirmaryBed.GiveSecurityCamera(false);
                }
                else if (data.upgrades[12].numUpgrades > data.upgrades[12].numUpgradesApplied)
                {
                    audio.PlayOneShot(constructionSound);
                    data.upgrades[12].numUpgradesApplied++;
                    infirmaryBed.GiveSecurityCamera(true);
                }
                break;
        }
        UpdateUpgradeMenu();
    }

    public void Upgrade4_Button()
    {
        // This button does not check activeSelection.tag and always acts on the cell field's
        // camera, drawing from the shared index-12 pool.
        if (cell.hasSecurityCamera)
        {
            audio.PlayOneShot(constructionSound);
            data.upgrades[12].numUpgradesApplied--;
            cell.GiveSecurityCamera(false);
        }
        else if (data.upgrades[12].numUpgrades > data.upgrades[12].numUpgradesApplied)
        {
            audio.PlayOneShot(constructionSound);
            data.upgrades[12].numUpgradesApplied++;
            cell.GiveSecurityCamera(true);
        }
        UpdateUpgradeMenu();
    }
}
