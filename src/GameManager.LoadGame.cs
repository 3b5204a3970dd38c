/*
 * Rebuilds a saved game from PreviewLabs.PlayerPrefs as a coroutine: key-named lists are read into
 * GameManager fields, then scene objects are spawned and set up from them. Nothing is restored
 * unless the economy key exists. Each later section checks its own key, except the prisoner and
 * guard index and database reads, which have no HasKey check. Raw lists are stored first and
 * prisoners and guards are spawned; after a 0.2 second pause, floor upgrades are applied and each
 * cell, bench, bed, prisoner and guard gets its list index through Load(i). A further one-second
 * pause comes before the checks that may cancel a restored event and the reporting of pending
 * achievements, and since every list is positional, each must line up index by index with what it
 * is applied to.
 */
using UnityEngine;
using System;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Being an iterator, the body runs only as the returned enumerator is stepped, for example
    /// through StartCoroutine. It sets loadSuccessful so callers can tell whether a save was found.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadGame() {
        // EconomyIntData is the marker for a save. Without it the else branch sets loadSuccessful
        // to false and yield break ends the coroutine, so none of the later sections run.
        if (PreviewLabs.PlayerPrefs.HasKey("EconomyIntData")) {
            Debug.Log("Loading game state...");
            loadSuccessful = true;
            // The four economy lists are positional records: each field below is bound to one
            // fixed index. Reading and writing must use the same order, and every list must reach
            // the highest index read, or the indexer throws partway through the restore.
            economyIntData = PreviewLabs.PlayerPrefs.GetIntList("EconomyIntData");
            economyFloatData = PreviewLabs.PlayerPrefs.GetFloatList("EconomyFloatData");
            economyBoolData = PreviewLabs.PlayerPrefs.GetBoolList("EconomyBoolData");
            economyStringData = PreviewLabs.PlayerPrefs.GetStringList("EconomyStringData");

            bux = economyIntData[0];
            numPlatesMadeThisMilestone = economyIntData[1];
            numDeathsThisMilestone = economyIntData[2];
            numHostileThisMilestone = economyIntData[3];
            numDamageThisMilestone = economyIntData[4];
            numHealsThisMilestone = economyIntData[5];
            numCelebrityDamageThisMilestone = economyIntData[6];
            prisonerBonusesThisMilestone = economyIntData[7];
            guardWagesThisMilestone = economyIntData[8];
            // The stored integer is cast straight to EnumEventType, so the saved value has to
            // match the enum's numbering.
            activeEvent.eventType = (EnumEventType)economyIntData[9];
            activeEvent.reward = economyIntData[10];
            numInspectorsKilled = economyIntData[11];
            numInstigationsThisMilestone = economyIntData[12];
            numElectricChairDeathsThisMilestone = economyIntData[13];
            numConsecutiveCorrectVerdict = economyIntData[14];
            numCorrectParoleGranted = economyIntData[15];
            numTotalLicensePlatesMade = economyIntData[16];
            numChocolateCakesConsumed = economyIntData[17];
            numEnergyDrinksConsumed = economyIntData[18];
            numSuccessfulExecutionEvents = economyIntData[19];
            numCelebritiesKeptSafe = economyIntData[20];
            numTotalInspections = economyIntData[21];
            totalGameTime = economyIntData[22];
            // The skeleton count is kept only in a local. The spawning loop further down uses it
            // once the rest of the economy state has been set.
            int tempNumSkeletons = economyIntData[23];
            numDeaths = economyIntData[24];
            achievement008increments = economyIntData[25];
            chatBubblePrisonerIndex = economyIntData[26];
            numStoriesComplete = economyIntData[27];
            numRareContrabandFound = economyIntData[28];
            numEventsSinceExecution = economyIntData[29];
            numEventsSinceInspection = economyIntData[30];
            numContrabandFoundThisMilestone = economyIntData[31];
            contrabandEarningsThisMilestone = economyIntData[32];
            // Achievement slots follow the 33 scalar entries at 0 to 32: slot 1 reads index 33,
            // slot 2 reads index 34, and slot 0 is never loaded. With 20 slots the last read is
            // index 51, so the list needs at least 52 entries.
            for(int i = 1; i<achievementStatus.Length; i++)
                achievementStatus[i] = (AchievementStatus)economyIntData[32+i];

            // Float entries 0 to 14 use the same fixed layout. The timers are absolute Time.time
            // values, which the checks below adjust against the current session's clock.
            milestoneTimer = economyFloatData[0];
            createPrisonerTimer = economyFloatData[1];
            createGuardTimer = economyFloatData[2];
            eventTimer = economyFloatData[3];
            completeEventTimer = economyFloatData[4];
            upgradeTimer = economyFloatData[5];
            paroleRequestTimer = economyFloatData[6];
            activeEvent.numValue1 = economyFloatData[7];
            superMaxPercent = economyFloatData[8];
            money = economyFloatData[9];
            // The slider value is restored here because the music volume is derived from it
            // further down.
            musicVolumeSlider.sliderValue = economyFloatData[10];
            leaderTimer = economyFloatData[11];
            chatBubbleTimer = economyFloatData[12];
            licensePlateIncomeThisMilestone = economyFloatData[13];
            bestMilestoneRevenue = economyFloatData[14];

            Debug.Log("Parole Request Timer is: "+ paroleRequestTimer);

            // An infinite milestone timer is treated as a special value, and the four main timers
            // are re-based on the current time. With Time.time at 4 they become 306, 5.5, 6.5 and
            // 114, though the clamp below then lifts the prisoner and guard timers to 19.
            if(milestoneTimer == Mathf.Infinity) {
                milestoneTimer = Time.time+302;
                createPrisonerTimer = Time.time+1.5f;
                createGuardTimer = Time.time+2.5f;
                eventTimer = Time.time+110;
            }
            // Each timer is pushed to at least 15 seconds from now (10 for the chat bubble timer),
            // so none is earlier than that after loading. A saved 400 with Time.time at 3 stays
            // 400, while 10 becomes 18. The negated form also resets NaN, since any comparison
            // with NaN is false.
            if(!(milestoneTimer >= Time.time+15))
                milestoneTimer = Time.time+15;
            if(!(createPrisonerTimer >= Time.time+15))
                createPrisonerTimer = Time.time+15;
            if(!(createGuardTimer >= Time.time+15))
                createGuardTimer = Time.time+15;
            if(!(eventTimer >= Time.time+15))
                eventTimer = Time.time+15;
            if(!(completeEventTimer >= Time.time+15))
                completeEventTimer = Time.time+15;
            if(!(upgradeTimer >= Time.time+15))
                upgradeTimer = Time.time+15;
            if(!(paroleRequestTimer >= Time.time+15))
                paroleRequestTimer = Time.time+15;
            if(!(chatBubbleTimer >= Time.time+10))
                chatBubbleTimer = Time.time+10;
            // Playback volume is half the slider value, so a slider at 0.8 gives 0.4.
            music.volume = musicVolumeSlider.sliderValue*0.5f;

            // Boolean entries 0 to 18 and string entries 0 and 1 follow the same index-bound
            // layout as the integers and floats.
            metalDetectorUnlocked = economyBoolData[0];
            superExecutionEventUnlocked = economyBoolData[1];
            hiredCousin = economyBoolData[2];
            governatorUnlocked = economyBoolData[3];
            executionEventSuccessful = economyBoolData[4];
            activeEventInProgress = economyBoolData[5];
            floorLevelingUnlocked = economyBoolData[6];
            wrongfulParoleDenial = economyBoolData[7];
            usedMedics = economyBoolData[8];
            purchasedWardensQuarters = economyBoolData[9];
            tutorialDisabled = economyBoolData[10];
            custodyTutorialComplete = economyBoolData[11];
            starsTutorialComplete = economyBoolData[12];
            introTutorialComplete = economyBoolData[13];
            moveFloorTutorialComplete = economyBoolData[14];
            electricChairTutorialComplete = economyBoolData[15];
            searchTutorialComplete = economyBoolData[16];
            prisonerAffinityTutorialComplete = economyBoolData[17];
            leaderTutorialComplete = economyBoolData[18];

            lastDeniedExecution = economyStringData[0];
            chatBubblePrisonerName = economyStringData[1];

            Debug.Log("completeEventTimer is "+completeEventTimer);
            
            // Derived state is rebuilt from the loaded values rather than read from the save. Four
            // or more inspector kills turn security cameras on, and superMax is set only when
            // superMaxPercent is exactly 1; neither flag is set back to false here.
            if(numInspectorsKilled >= 4)
                securityCamerasUnlocked = true;
            if(metalDetectorUnlocked)
                NGUITools.SetActive(metalDetector, true);
            if(superMaxPercent == 1)
                superMax = true;
            if(floorLevelingUnlocked)
                NGUITools.SetActive(inspectorPrisonerStrengthBarMin.gameObject, true);
            // PurchasedWardensQuarters is called when the save records the quarters as bought,
            // instead of its result being restored from stored data.
            if(purchasedWardensQuarters)
                PurchasedWardensQuarters();

            // A saved skeleton is recreated only when Random.value exceeds 0.33, so about two
            // thirds come back: with 6 saved, roughly 4. Random.Range(0, 3) on integers excludes
            // the upper bound, so the type is 0, 1 or 2 cast to PrisonerType.
            for (int i = 0; i < tempNumSkeletons; i++) {
                if(UnityEngine.Random.value <= 0.33f)
                    continue;
                CreateSkeleton((PrisonerType)UnityEngine.Random.Range(0, 3));
            }

            // UpdateMoney and UpdateBux are called with 0 after money and bux were assigned
            // directly, so they run against the restored totals.
            UpdateMoney(0);
            UpdateBux(0);
        }
        else {
            loadSuccessful = false;
            Debug.Log("No save file found.");
            yield break;
        }


        // Entries 0 and 1 of the Floors list never become floors. Only entries from index 2 on go
        // to AddFloor, so a list of 5 entries adds 3 floors.
        if (PreviewLabs.PlayerPrefs.HasKey("Floors")) {
            Debug.Log("Loading floors...");
            saveDataFloors = PreviewLabs.PlayerPrefs.GetStringList("Floors");
            if(saveDataFloors.Count > 2) {
                for(int i = 2; i<saveDataFloors.Count; i++)
                    AddFloor(saveDataFloors[i]);
            }

            saveDataFloorPrisonerTime = PreviewLabs.PlayerPrefs.GetIntList("FloorPrisonerTime");
            saveDataFloorLastSearched = PreviewLabs.PlayerPrefs.GetFloatList("FloorLastSearched");
            // Floor 0 is skipped here too. Index i of both lists goes to floor[i], so floor must
            // hold as many entries as the prisoner-time list, and the last-searched list must be
            // at least as long.
            for (int i = 1; i < saveDataFloorPrisonerTime.Count; i++) {
                floor[i].prisonerTime = saveDataFloorPrisonerTime[i];
                floor[i].lastSearched = saveDataFloorLastSearched[i];
            }

            rareContrabandData = PreviewLabs.PlayerPrefs.GetBoolList("RareContrabandFound");
        }

        // Upgrade state is copied onto data.upgrades by index, so each of the three lists must be
        // at least as long as data.upgrades.
        if (PreviewLabs.PlayerPrefs.HasKey("Upgrades_onSale")) {
            Debug.Log("Loading upgrades...");
            upgradeData_onSale = PreviewLabs.PlayerPrefs.GetBoolList("Upgrades_onSale");
            upgradeData_numUpgrades = PreviewLabs.PlayerPrefs.GetIntList("Upgrades_numUpgrades");
            upgradeData_numUpgradesApplied = PreviewLabs.PlayerPrefs.GetIntList("Upgrades_numUpgradesApplied");
            for(int i = 0; i<data.upgrades.Length; i++){
                data.upgrades[i].onSale = upgradeData_onSale[i];
                data.upgrades[i].numUpgrades = upgradeData_numUpgrades[i];
                data.upgrades[i].numUpgradesApplied = upgradeData_numUpgradesApplied[i];
                // numTotalUpgrades is added to rather than assigned, so the sum builds on whatever
                // value it held before this call.
                numTotalUpgrades += data.upgrades[i].numUpgrades;
                // An upgrade saved as on sale has its current price halved on load, so 400 becomes
                // 200.
                if(data.upgrades[i].onSale)
                    data.upgrades[i].price = data.upgrades[i].price * 0.5f;
            }
            // Applicability is recomputed once, after every upgrade's counts have been set.
            UpdateUpgradeApplicability();
        }

        // The cell, work bench, weight bench and infirmary bed lists are only stored here. The
        // objects' Load(i) calls come after the 0.2 second pause, so by then these fields are set.
        if (PreviewLabs.PlayerPrefs.HasKey("Cell_isIsolation")) {
            cellData_isIsolation = PreviewLabs.PlayerPrefs.GetBoolList("Cell_isIsolation");
            cellData_hasPillows = PreviewLabs.PlayerPrefs.GetBoolList("Cell_hasPillows");
            cellData_hasRadio = PreviewLabs.PlayerPrefs.GetBoolList("Cell_hasRadio");
            cellData_hasWindow = PreviewLabs.PlayerPrefs.GetBoolList("Cell_hasWindow");
            cellData_hasSecurityCamera = PreviewLabs.PlayerPrefs.GetBoolList("Cell_hasSecurityCamera");
        }

        if (PreviewLabs.PlayerPrefs.HasKey("WorkBench_hasPowerTools")) {
            workBenchData_hasPowerTools = PreviewLabs.PlayerPrefs.GetBoolList("WorkBench_hasPowerTools");
            workBenchData_hasIndPowerTools = PreviewLabs.PlayerPrefs.GetBoolList("WorkBench_hasIndPowerTools");
            workBenchData_hasSecurityCamera = PreviewLabs.PlayerPrefs.GetBoolList("WorkBench_hasSecurityCamera");
        }

        if (PreviewLabs.PlayerPrefs.HasKey("WeightBench_hasBroFlex1")) {
            weightBenchData_hasBroFlex1 = PreviewLabs.PlayerPrefs.GetBoolList("WeightBench_hasBroFlex1");
            weightBenchData_hasBroFlex2 = PreviewLabs.PlayerPrefs.GetBoolList("WeightBench_hasBroFlex2");
            weightBenchData_hasSecurityCamera = PreviewLabs.PlayerPrefs.GetBoolList("WeightBench_hasSecurityCamera");
        }

        if (PreviewLabs.PlayerPrefs.HasKey("InfirmaryBed_hasMedTech1")) {
            infirmaryBedData_hasMedTech1 = PreviewLabs.PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech1");
            infirmaryBedData_hasMedTech2 = PreviewLabs.PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech2");
            infirmaryBedData_hasMedTech3 = PreviewLabs.PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech3");
            infirmaryBedData_hasSecurityCamera = PreviewLabs.PlayerPrefs.GetBoolList("InfirmaryBed_hasSecurityCamera");
        }
        
        // PrisonerID gates the whole prisoner block, and its count decides how many prisoners are
        // spawned. Every list here is indexed in step with that ID list.
        if (PreviewLabs.PlayerPrefs.HasKey("PrisonerID")) {
            prisonerData_moveSpeed = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerSpeed");
            prisonerData_maxMoveSpeed = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMaxSpeed");
            prisonerData_health = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHealth");
            prisonerData_maxHealth = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMaxHealth");
            prisonerData_energy = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerEnergy");
            prisonerData_maxEnergy = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMaxEnergy");
            prisonerData_strength = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerStrength");
            prisonerData_maxStrength = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMaxStrength");
            prisonerData_conduct = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerConduct");
            prisonerData_maxConduct = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMaxConduct");
            
            prisonerData_extraWeapon = PreviewLabs.PlayerPrefs.GetStringList("PrisonerWeapon");
            prisonerData_isCelebrity = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_isCeleb");

            prisonerData_positionX = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerPositionX");
            prisonerData_positionY = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerPositionY");
            prisonerData_positionZ = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerPositionZ");
            prisonerData_waypointX = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerWaypointX");
            prisonerData_waypointY = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerWaypointY");
            prisonerData_waypointZ = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerWaypointZ");
            prisonerData_locationFloor = PreviewLabs.PlayerPrefs.GetIntList("PrisonerLocationFloor");
            prisonerData_locationStairs = PreviewLabs.PlayerPrefs.GetIntList("PrisonerLocationStairs");
            
            prisonerData_inCustody = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_inCustody");
            prisonerData_atStation = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_atStation");
            prisonerData_inCell = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_inCell");
            prisonerData_atWorkBench = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_atWorkBench");
            prisonerData_atWeightBench = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_atWeightBench");
            prisonerData_atInfirmaryBed = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_atInfirmaryBed");
            prisonerData_atElectricChair = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_atElectricChair");
            prisonerData_haveRoutine = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_haveRoutine");
            prisonerData_usingRoutine = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_usingRoutine");
            prisonerData_usedGymThisMilestone = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_usedGymThisMilestone");
            prisonerData_usedShopThisMilestone = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_usedShopThisMilestone");
            prisonerData_station = PreviewLabs.PlayerPrefs.GetIntList("Prisoner_station");
            prisonerData_cell = PreviewLabs.PlayerPrefs.GetIntList("Prisoner_cell");
            prisonerData_workBench = PreviewLabs.PlayerPrefs.GetIntList("Prisoner_workBench");
            prisonerData_prisonTime = PreviewLabs.PlayerPrefs.GetFloatList("Prisoner_prisonTime");
            prisonerData_numInstigations = PreviewLabs.PlayerPrefs.GetIntList("Prisoner_numInstigations");
            prisonerData_numMurders = PreviewLabs.PlayerPrefs.GetIntList("Prisoner_numMurders");
            prisonerData_paroled = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_paroled");
            prisonerData_onParoleRequestList = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_onParoleRequestList");
            prisonerData_onParoleRequestHistoryList = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_onParoleRequestHistoryList");
            prisonerData_minStrengthPercent = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerMinStrengthPercent");

            prisonerData_ID = PreviewLabs.PlayerPrefs.GetIntList("PrisonerID");
            prisonerData_type = PreviewLabs.PlayerPrefs.GetIntList("PrisonerType");
            prisonerData_color = PreviewLabs.PlayerPrefs.GetIntList("PrisonerColor");
            prisonerData_chatBubbleMessageIndex = PreviewLabs.PlayerPrefs.GetIntList("PrisonerMessageIndex");
            prisonerData_leadership = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerLeadership");
            prisonerData_isLeader = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_isLeader");
            prisonerData_number = PreviewLabs.PlayerPrefs.GetIntList("PrisonerNumber");
            prisonerData_isHostile = PreviewLabs.PlayerPrefs.GetBoolList("Prisoner_isHostile");

            Debug.Log("Loading "+prisonerData_ID.Count+" prisoners...");

            // SpawnPrisoner(true) is called once per saved ID. The per-prisoner Load(i) call comes
            // after the pause, and it uses the same index i for prisonerList and for these lists,
            // so spawn order and list order must agree.
            for (int i = 0; i < prisonerData_ID.Count; i++) {
                SpawnPrisoner(true);
            }
        }

        // The hire list is emptied whether or not a saved one exists, so a save without
        // PrisonerHireID leaves it empty instead of keeping earlier entries.
        prisonersForHire.Clear();

        if(PreviewLabs.PlayerPrefs.HasKey("PrisonerHireID")) {
            Debug.Log("Loading prisoners for hire...");
            prisonerHireData_moveSpeedBase = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireSpeed");
            prisonerHireData_moveSpeedModifier = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireSpeedMod");
            prisonerHireData_healthBase = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireHealth");
            prisonerHireData_healthModifier = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireHealthMod");
            prisonerHireData_energyBase = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireEnergy");
            prisonerHireData_energyModifier = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireEnergyMod");
            prisonerHireData_strengthBase = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireStrength");
            prisonerHireData_strengthModifier = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireStrengthMod");
            prisonerHireData_conductBase = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireConduct");
            prisonerHireData_conductModifier = PreviewLabs.PlayerPrefs.GetFloatList("PrisonerHireConductMod");
            prisonerHireData_extraWeapon = PreviewLabs.PlayerPrefs.GetStringList("PrisonerHireWeapon");
            prisonerHireData_isCelebrity = PreviewLabs.PlayerPrefs.GetBoolList("PrisonerHire_isCeleb");
            prisonerHireData_ID = PreviewLabs.PlayerPrefs.GetIntList("PrisonerHireID");
            prisonerHireData_type = PreviewLabs.PlayerPrefs.GetIntList("PrisonerHireType");
            // Each candidate is rebuilt as a new PrisonerClass from the parallel hire lists. Name,
            // crime and parole remarks are not saved; they are fetched by text key from the ID, so
            // ID 7 uses PRISONER_NAME_7, PRISONER_CRIME_7 and so on.
            for (int i = 0; i < prisonerHireData_ID.Count; i++) {
                var tempPrisonerForHire = new PrisonerClass();
                tempPrisonerForHire.ID = prisonerHireData_ID[i];
                tempPrisonerForHire.prisonerType = (PrisonerType)prisonerHireData_type[i]; 
                tempPrisonerForHire.inmateName = data.textManager.GetText("PRISONER_NAME_"+tempPrisonerForHire.ID.ToString());
                tempPrisonerForHire.moveSpeedBase = prisonerHireData_moveSpeedBase[i];
                tempPrisonerForHire.moveSpeedModifier = prisonerHireData_moveSpeedModifier[i];
                tempPrisonerForHire.healthBase = prisonerHireData_healthBase[i];
                tempPrisonerForHire.healthModifier = prisonerHireData_healthModifier[i];
                tempPrisonerForHire.energyBase = prisonerHireData_energyBase[i];
                tempPrisonerForHire.energyModifier = prisonerHireData_energyModifier[i];
                tempPrisonerForHire.strengthBase = prisonerHireData_strengthBase[i];
                tempPrisonerForHire.strengthModifier = prisonerHireData_strengthModifier[i];
                tempPrisonerForHire.conductBase = prisonerHireData_conductBase[i];
                tempPrisonerForHire.conductModifier = prisonerHireData_conductModifier[i];
                // Enum.Parse expects the stored string to be a WeaponType member name and throws
                // an ArgumentException for any other text.
                tempPrisonerForHire.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), prisonerHireData_extraWeapon[i]);
                tempPrisonerForHire.isCelebrity = prisonerHireData_isCelebrity[i];
                tempPrisonerForHire.crime = data.textManager.GetText("PRISONER_CRIME_"+tempPrisonerForHire.ID.ToString());
                tempPrisonerForHire.paroleRemarkGrant = data.textManager.GetText("PRISONER_PAROLEGRANT_"+tempPrisonerForHire.ID.ToString());
                tempPrisonerForHire.paroleRemarkDeny = data.textManager.GetText("PRISONER_PAROLEDENY_"+tempPrisonerForHire.ID.ToString());
                prisonersForHire.Add(tempPrisonerForHire);
            }
        }

        // Unlike the sections above, these indexes and ID lists are read without a HasKey check.
        prisonerCommonIndex = PreviewLabs.PlayerPrefs.GetInt("PrisonerCommonIndex");
        prisonerIndex = PreviewLabs.PlayerPrefs.GetInt("PrisonerIndex");
        prisonerBadassIndex = PreviewLabs.PlayerPrefs.GetInt("PrisonerBadassIndex");
        commonPrisonerDatabase = PreviewLabs.PlayerPrefs.GetIntList("CommonPrisonerDatabase");
        prisonerDatabase = PreviewLabs.PlayerPrefs.GetIntList("PrisonerDatabase");
        badassPrisonerDatabase = PreviewLabs.PlayerPrefs.GetIntList("BadassPrisonerDatabase");
        chatBubbleData = PreviewLabs.PlayerPrefs.GetIntList("ChatBubbleData");

        // A copy taken before the loop rewrites the array, still in ID order.
        var commonPrisoners = (CommonPrisonerClass[])data.commonPrisoners.Clone();
        // Common prisoners are rewritten in place: slot i takes saved ID i and all text keyed by
        // that ID, so a saved ID 12 gives PRISONER_NAME_12. One slot is written per saved ID, so
        // data.commonPrisoners and chatBubbleData must be at least that long.
        for (int i = 0; i < commonPrisonerDatabase.Count; i++) {
            data.commonPrisoners[i].ID = commonPrisonerDatabase[i];
            // The type is looked up by using the saved ID as an index into that copy. Each saved
            // ID must therefore be a valid index into data.commonPrisoners.
            data.commonPrisoners[i].prisonerType = commonPrisoners[commonPrisonerDatabase[i]].prisonerType; 
            data.commonPrisoners[i].inmateName = data.textManager.GetText("PRISONER_NAME_"+commonPrisonerDatabase[i].ToString());
            data.commonPrisoners[i].crime = data.textManager.GetText("PRISONER_CRIME_"+commonPrisonerDatabase[i].ToString());
            data.commonPrisoners[i].paroleRemarkGrant = data.textManager.GetText("PRISONER_PAROLEGRANT_"+commonPrisonerDatabase[i].ToString());
            data.commonPrisoners[i].paroleRemarkDeny = data.textManager.GetText("PRISONER_PAROLEDENY_"+commonPrisonerDatabase[i].ToString());
            data.commonPrisoners[i].chatBubbleIndex = chatBubbleData[i];
        }

        // Regular prisoners are reordered by swapping whole entries instead of rewriting IDs. For
        // each position i, the inner loop finds the entry whose ID equals the saved ID and swaps
        // it into slot i, so with distinct IDs the array ends in saved order. Both loops start at
        // 1, so slot 0 stays put and saved entry 0 is ignored.
        for (int i = 1; i < prisonerDatabase.Count; i++) {
            for (int j = 1; j < data.prisoners.Length; j++) {
                if (prisonerDatabase[i] == data.prisoners[j].ID) {
                    var tempPrisoner = data.prisoners[i];
                    data.prisoners[i] = data.prisoners[j];
                    data.prisoners[j] = tempPrisoner;
                }
            }
            // chatBubbleData is one shared list. Common prisoners start at 0, regular prisoners
            // follow them (with 36 common prisoners, prisoner 1 reads index 37) and badass
            // prisoners follow the regular ones.
            data.prisoners[i].chatBubbleIndex = chatBubbleData[i+commonPrisonerDatabase.Count];
        }
        
        // Badass prisoners are reordered the same way, but from index 0, so every slot follows the
        // saved order.
        for (int i = 0; i < badassPrisonerDatabase.Count; i++) {
            for (int j = 0; j < data.badassPrisoners.Length; j++) {
                if (badassPrisonerDatabase[i] == data.badassPrisoners[j].ID) {
                    var tempPrisoner = data.badassPrisoners[i];
                    data.badassPrisoners[i] = data.badassPrisoners[j];
                    data.badassPrisoners[j] = tempPrisoner;
                }
            }
            // Badass prisoner 0 reads the entry after the last regular prisoner's, index 48 with 36
            // common and 12 regular prisoners.
            data.badassPrisoners[i].chatBubbleIndex = chatBubbleData[i+commonPrisonerDatabase.Count+prisonerDatabase.Count];
        }

		// Guard lists mirror the prisoner ones. GuardID gates the block, its count sets how many
		// SpawnGuard(true) calls are made, and each list is indexed in step with it.
		if (PreviewLabs.PlayerPrefs.HasKey("GuardID")) {
            guardData_moveSpeed = PreviewLabs.PlayerPrefs.GetFloatList("GuardSpeed");
            guardData_maxMoveSpeed = PreviewLabs.PlayerPrefs.GetFloatList("GuardMaxSpeed");
            guardData_health = PreviewLabs.PlayerPrefs.GetFloatList("GuardHealth");
            guardData_maxHealth = PreviewLabs.PlayerPrefs.GetFloatList("GuardMaxHealth");
            guardData_maxStrength = PreviewLabs.PlayerPrefs.GetFloatList("GuardMaxStrength");
            guardData_salary = PreviewLabs.PlayerPrefs.GetFloatList("GuardSalary");
            
            guardData_extraWeapon = PreviewLabs.PlayerPrefs.GetStringList("GuardWeapon");

            guardData_positionX = PreviewLabs.PlayerPrefs.GetFloatList("GuardPositionX");
            guardData_positionY = PreviewLabs.PlayerPrefs.GetFloatList("GuardPositionY");
            guardData_positionZ = PreviewLabs.PlayerPrefs.GetFloatList("GuardPositionZ");
            guardData_locationFloor = PreviewLabs.PlayerPrefs.GetIntList("GuardLocationFloor");
            guardData_locationStairs = PreviewLabs.PlayerPrefs.GetIntList("GuardLocationStairs");
            
            guardData_atInfirmaryBed = PreviewLabs.PlayerPrefs.GetBoolList("Guard_atInfirmaryBed");
            guardData_station = PreviewLabs.PlayerPrefs.GetIntList("Guard_station");
            guardData_hasKevlar = PreviewLabs.PlayerPrefs.GetBoolList("Guard_hasKevlar");
            guardData_governorState = PreviewLabs.PlayerPrefs.GetIntList("Guard_governorState");
            
            guardData_ID = PreviewLabs.PlayerPrefs.GetIntList("GuardID");
            guardData_prisonTime = PreviewLabs.PlayerPrefs.GetFloatList("Guard_prisonTime");

            Debug.Log("Loading "+guardData_ID.Count+" guards...");

            for (int i = 0; i < guardData_ID.Count; i++) {
                SpawnGuard(true);
            }
        }

        // The coroutine pauses here for 0.2 seconds of scaled game time. Floor upgrades and every
        // Load(i) call run only after it resumes, and with Time.timeScale at 0 it would not
        // resume.
        yield return new WaitForSeconds(0.2f);
        
        // Floor levels are read from index 1. A floor at level L above 1 gets UpgradeFloor(i, L -
        // 1), so level 3 calls UpgradeFloor(i, 2), and levels 0 and 1 are skipped. The list needs
        // at least numFloors + 1 entries.
        if (PreviewLabs.PlayerPrefs.HasKey("Floors")) {
            Debug.Log("Loading floor upgrades...");
            saveDataFloorLevels = PreviewLabs.PlayerPrefs.GetIntList("FloorLevels");
            for (int i = 1; i < numFloors+1; i++) {
                if(saveDataFloorLevels[i] <= 1) 
                    continue;
                UpgradeFloor(i, saveDataFloorLevels[i]-1);
            }
        }
        // Each scene object is passed its position in its own collection as the save index. Cells,
        // work benches, weight benches and prisoners load synchronously. Infirmary beds and guards
        // return enumerators that are started as separate coroutines, so this method does not wait
        // for them to finish.
        if(cells.Count > 0) {
            for (int i = 0; i < cells.Count; i++) {
                cells[i].Load(i);
            }
        }
        if(workBenches.Count > 0) {
            for (int i = 0; i < workBenches.Count; i++) {
                workBenches[i].Load(i);
            }
        }
        if(weightBenches.Count > 0) {
            for (int i = 0; i < weightBenches.Count; i++) {
                weightBenches[i].Load(i);
            }
        }
        if(infirmaryBeds.Count > 0) {
            for (int i = 0; i < infirmaryBeds.Count; i++) {
                StartCoroutine(infirmaryBeds[i].Load(i));
            }
        }
        // Prisoners and guards are counted from the saved ID lists rather than from prisonerList
        // and guardList, so those lists must already hold at least that many entries.
        if(prisonerData_ID.Count > 0) {
            for (int i = 0; i < prisonerData_ID.Count; i++) {
                prisonerList[i].Load(i);
            }
        }
        if(guardData_ID.Count > 0) {
            for (int i = 0; i < guardData_ID.Count; i++) {
                StartCoroutine(guardList[i].Load(i));
            }
        }
        
        // The execution target is worked out only after every prisoner's Load(i) has been called.
        CalculatePrisonerToExecute();

        guardsForHire.Clear();

        // As with prisoners, the guard hire list was cleared first and is rebuilt from parallel
        // lists, with the name fetched by key, for example GUARD_NAME_4 for ID 4.
        if(PreviewLabs.PlayerPrefs.HasKey("GuardHireID")) {
            Debug.Log("Loading prisoners for hire...");
            guardHireData_salary = PreviewLabs.PlayerPrefs.GetFloatList("GuardHireSalary");
            guardHireData_moveSpeed = PreviewLabs.PlayerPrefs.GetFloatList("GuardHireSpeed");
            guardHireData_health = PreviewLabs.PlayerPrefs.GetFloatList("GuardHireHealth");
            guardHireData_strength = PreviewLabs.PlayerPrefs.GetFloatList("GuardHireStrength");
            guardHireData_extraWeapon = PreviewLabs.PlayerPrefs.GetStringList("GuardHireWeapon");
            guardHireData_ID = PreviewLabs.PlayerPrefs.GetIntList("GuardHireID");
            for (int i = 0; i < guardHireData_ID.Count; i++) {
                var tempGuardForHire = new GuardClass();
                tempGuardForHire.ID = guardHireData_ID[i];
                tempGuardForHire.guardName = data.textManager.GetText("GUARD_NAME_"+tempGuardForHire.ID.ToString());
                tempGuardForHire.salary = guardHireData_salary[i];
                // The adjusted salary grows the base by 4% per floor upgrade and rounds down to a
                // whole hundred. A salary of 2500 with 3 upgrades gives 2500 × 1.124864 = 2812.16,
                // which is 28.1216 after dividing by 100, floored to 28, so 2800.
                tempGuardForHire.adjustedSalary = Mathf.Floor((tempGuardForHire.salary*Mathf.Pow(1.04f, totalNumFloorUpgrades))/100)*100;
                tempGuardForHire.moveSpeedBase = guardHireData_moveSpeed[i];
                tempGuardForHire.healthBase = guardHireData_health[i];
                tempGuardForHire.strengthBase = guardHireData_strength[i];
                tempGuardForHire.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), guardHireData_extraWeapon[i]);
                guardsForHire.Add(tempGuardForHire);
            }
        }

        guardCommonIndex = PreviewLabs.PlayerPrefs.GetInt("GuardCommonIndex");
        guardIndex = PreviewLabs.PlayerPrefs.GetInt("GuardIndex");
        commonGuardDatabase = PreviewLabs.PlayerPrefs.GetIntList("CommonGuardDatabase");
        guardDatabase = PreviewLabs.PlayerPrefs.GetIntList("GuardDatabase");

        // Common guards keep their array order and only receive the saved ID and its name. Regular
        // guards are then swapped into saved order from index 1, like regular prisoners, with slot
        // 0 left in place.
        for (int i = 0; i < commonGuardDatabase.Count; i++) {
            data.commonGuards[i].ID = commonGuardDatabase[i];
            data.commonGuards[i].guardName = data.textManager.GetText("GUARD_NAME_"+commonGuardDatabase[i].ToString());
        }

        for (int i = 1; i < guardDatabase.Count; i++) {
            for (int j = 1; j < data.guards.Length; j++) {
                if (guardDatabase[i] == data.guards[j].ID) {
                    var tempGuard = data.guards[i];
                    data.guards[i] = data.guards[j];
                    data.guards[j] = tempGuard;
                }
            }
        }

        // Blood puddles are pooled: each pool slot is moved to its saved x and y, keeping its z,
        // and gets its saved horizontal scale and flip state. The loop covers the whole pool, so
        // each saved list must be at least as long as bloodPuddlePool.
        if(PreviewLabs.PlayerPrefs.HasKey("BloodPuddle_index")) {
            Debug.Log("Loading blood pools...");
            bloodPuddleIndex = PreviewLabs.PlayerPrefs.GetInt("BloodPuddle_index");
            bloodData_positionX = PreviewLabs.PlayerPrefs.GetFloatList("BloodPuddle_positionX");
            bloodData_positionY = PreviewLabs.PlayerPrefs.GetFloatList("BloodPuddle_positionY");
            bloodData_scaleX = PreviewLabs.PlayerPrefs.GetFloatList("BloodPuddle_scaleX");
            bloodData_flipped = PreviewLabs.PlayerPrefs.GetBoolList("BloodPuddle_flipped");

            for (int i = 0; i < bloodPuddlePool.Length; i++) {
                var puddlePosition = bloodPuddlePool[i].position;
                puddlePosition.x = bloodData_positionX[i];
                bloodPuddlePool[i].position = puddlePosition;
                puddlePosition = bloodPuddlePool[i].position;
                puddlePosition.y = bloodData_positionY[i];
                bloodPuddlePool[i].position = puddlePosition;
                var puddleScale = bloodPuddleSprite[i].scale;
                puddleScale.x = bloodData_scaleX[i];
                bloodPuddleSprite[i].scale = puddleScale;
                if(bloodData_flipped[i])
                    bloodPuddleSprite[i].FlipX = true;
                else
                    bloodPuddleSprite[i].FlipX = false;
            }
        }

        // The inspector's int and float lists are stored before inspector.Load() is called.
        if(PreviewLabs.PlayerPrefs.HasKey("InspectorIntData")) {
            inspectorIntData = PreviewLabs.PlayerPrefs.GetIntList("InspectorIntData");
            inspectorFloatData = PreviewLabs.PlayerPrefs.GetFloatList("InspectorFloatData");

            inspector.Load();
        }

        // Another one-second wait runs here, so the event checks below happen at least a second
        // after the infirmary bed and guard Load coroutines were started.
        yield return new WaitForSeconds(1);

        // A saved in-progress event stays active only if the restored state still backs it. A
        // celebrity event is cancelled when completeEventTimer is above 500 or NaN, an inspection
        // when the inspector is inactive, and an execution only when a governor exists and is
        // inactive. Any other event type is always cancelled.
        if(activeEventInProgress) {
            var eventType = activeEvent.eventType;
            if(eventType == EnumEventType.Celebrity) {
                if(!(completeEventTimer <= 500))
                    activeEventInProgress = false;
            }
            else if(eventType == EnumEventType.Inspection) {
                if(inspector.state == State.Inactive)
                    activeEventInProgress = false;
            }
            else if(eventType == EnumEventType.Execution) {
                if(governor && governor.governorState == GovernorState.Inactive)
                    activeEventInProgress = false;
            }
            else
                activeEventInProgress = false;
        }
        // SpawnMoneyBags is started as its own coroutine after every restore step has run.
        StartCoroutine(SpawnMoneyBags());

        for(int i = 1; i<achievementStatus.Length; i++) { //Report any achievements reached but not sent
            if(achievementStatus[i] == AchievementStatus.WaitingForUnlock) {
                string identifier = null;
                // The slot number becomes a three-character identifier, so 5 becomes 005 and 12
                // becomes 012, and it is reported with the value 100.
                identifier = i.ToString();
                if(identifier.Length == 1)
                    identifier = "00"+identifier;
                else
                    identifier = "0"+identifier;
                ReportAchievement(identifier, 100);
            }
        }
        Debug.Log("GAME LOADED");
    }
}
