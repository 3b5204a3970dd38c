using Boo.Lang;
using PreviewLabs;
using System.Collections;
using System;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public partial class GameManager : MonoBehaviour
{
	internal sealed partial class bj : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal GameManager zb;

		public bj(GameManager self_)
		{
			zb = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new bk(zb);
		}

		internal sealed partial class bk : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager zb;

			public bk(GameManager self_)
			{
				zb = self_;
			}

			/// <summary>
			/// Iterator for a three-stage load: the default state reads everything from the save
			/// and spawns floors, prisoners and guards, state 2 loads per-object data once they
			/// exist, and state 3 finishes the load. Each stage ends by yielding a WaitForSeconds,
			/// so the objects spawned in one stage exist before the next stage reads them.
			/// </summary>
			public override bool MoveNext()
			{
				bool result;
				int i;
				int j;
				int skeletonCount;
				PrisonerClass swappedPrisoner;
				GuardClass swappedGuard;
				EnumEventType eventType;
				// State 1 is the finished state; resuming there ends the enumerator by returning
				// false.
				switch (_state)
				{
					case 1:
						result = false;
						break;
					case 2:
						// Floor upgrade levels are applied only after the floors were added in the
						// previous stage. A level above 1 means level-1 upgrades to apply, so
						// level 3 calls UpgradeFloor with 2. Index 0 is skipped, and the list must
						// hold at least numFloors + 1 entries.
						if (PlayerPrefs.HasKey("Floors"))
						{
							Debug.Log("Loading floor upgrades...");
							zb.saveDataFloorLevels = PlayerPrefs.GetIntList("FloorLevels");
							i = 1;
							while (i < zb.numFloors + 1)
							{
								if (zb.saveDataFloorLevels[i] > 1)
								{
									zb.UpgradeFloor(i, zb.saveDataFloorLevels[i] - 1);
								}
								i++;
							}
						}
						if (zb.cells.Count > 0)
						{
							i = 0;
							while (i < zb.cells.Count)
							{
								zb.cells[i].Load(i);
								i++;
							}
						}
						if (zb.workBenches.Count > 0)
						{
							i = 0;
							while (i < zb.workBenches.Count)
							{
								zb.workBenches[i].Load(i);
								i++;
							}
						}
						if (zb.weightBenches.Count > 0)
						{
							i = 0;
							while (i < zb.weightBenches.Count)
							{
								zb.weightBenches[i].Load(i);
								i++;
							}
						}
						if (zb.infirmaryBeds.Count > 0)
						{
							i = 0;
							while (i < zb.infirmaryBeds.Count)
							{
								// Infirmary beds and guards load as coroutines. They may still be
								// running when this stage yields.
								zb.StartCoroutine_Auto(zb.infirmaryBeds[i].Load(i));
								i++;
							}
						}
						if (zb.prisonerData_ID.Count > 0)
						{
							i = 0;
							while (i < zb.prisonerData_ID.Count)
							{
								zb.prisonerList[i].Load(i);
								i++;
							}
						}
						if (zb.guardData_ID.Count > 0)
						{
							i = 0;
							while (i < zb.guardData_ID.Count)
							{
								zb.StartCoroutine_Auto(zb.guardList[i].Load(i));
								i++;
							}
						}
						// Computed here because prisoner data was just applied in the loop above.
						zb.CalculatePrisonerToExecute();
						zb.guardsForHire.Clear();
						if (PlayerPrefs.HasKey("GuardHireID"))
						{
							Debug.Log("Loading prisoners for hire...");
							zb.guardHireData_salary = PlayerPrefs.GetFloatList("GuardHireSalary");
							zb.guardHireData_moveSpeed = PlayerPrefs.GetFloatList("GuardHireSpeed");
							zb.guardHireData_health = PlayerPrefs.GetFloatList("GuardHireHealth");
							zb.guardHireData_strength = PlayerPrefs.GetFloatList("GuardHireStrength");
							zb.guardHireData_extraWeapon = PlayerPrefs.GetStringList("GuardHireWeapon");
							zb.guardHireData_ID = PlayerPrefs.GetIntList("GuardHireID");
							i = 0;
							while (i < zb.guardHireData_ID.Count)
							{
								GuardClass guardClass = default(GuardClass);
								guardClass.ID = zb.guardHireData_ID[i];
								guardClass.guardName = zb.data.textManager.GetText("GUARD_NAME_" + guardClass.ID);
								guardClass.salary = zb.guardHireData_salary[i];
								// The hiring salary grows by 4% per floor upgrade and is rounded
								// down to a multiple of 100. For example, salary 1000 with 2
								// upgrades gives 1000 × 1.0816 = 1081.6, which floors to 1000.
								guardClass.adjustedSalary = Mathf.Floor(guardClass.salary * Mathf.Pow(1.04f, (float)zb.totalNumFloorUpgrades) / 100f) * 100f;
								guardClass.moveSpeedBase = zb.guardHireData_moveSpeed[i];
								guardClass.healthBase = zb.guardHireData_health[i];
								guardClass.strengthBase = zb.guardHireData_strength[i];
								// Enum.Parse throws if the saved weapon name no longer matches a
								// WeaponType member.
								guardClass.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), zb.guardHireData_extraWeapon[i]);
								zb.guardsForHire.Add(guardClass);
								i++;
							}
						}
						zb.guardCommonIndex = PlayerPrefs.GetInt("GuardCommonIndex");
						zb.guardIndex = PlayerPrefs.GetInt("GuardIndex");
						zb.commonGuardDatabase = PlayerPrefs.GetIntList("CommonGuardDatabase");
						zb.guardDatabase = PlayerPrefs.GetIntList("GuardDatabase");
						i = 0;
						// Common guard entries take IDs by position, and their names are looked up
						// by ID. The commonGuards array must be at least as long as the saved
						// list.
						while (i < zb.commonGuardDatabase.Count)
						{
							zb.data.commonGuards[i].ID = zb.commonGuardDatabase[i];
							zb.data.commonGuards[i].guardName = zb.data.textManager.GetText("GUARD_NAME_" + zb.commonGuardDatabase[i]);
							i++;
						}
						// The guards array is reordered by the same swap-by-ID scheme used for
						// prisoners, skipping index 0.
						i = 1;
						while (i < zb.guardDatabase.Count)
						{
							j = 1;
							while (j < zb.data.guards.Length)
							{
								if (zb.guardDatabase[i] == zb.data.guards[j].ID)
								{
									swappedGuard = zb.data.guards[i];
									zb.data.guards[i] = zb.data.guards[j];
									zb.data.guards[j] = swappedGuard;
								}
								j++;
							}
							i++;
						}
						if (PlayerPrefs.HasKey("BloodPuddle_index"))
						{
							Debug.Log("Loading blood pools...");
							zb.bloodPuddleIndex = PlayerPrefs.GetInt("BloodPuddle_index");
							zb.bloodData_positionX = PlayerPrefs.GetFloatList("BloodPuddle_positionX");
							zb.bloodData_positionY = PlayerPrefs.GetFloatList("BloodPuddle_positionY");
							zb.bloodData_scaleX = PlayerPrefs.GetFloatList("BloodPuddle_scaleX");
							zb.bloodData_flipped = PlayerPrefs.GetBoolList("BloodPuddle_flipped");
							i = 0;
							// The loop runs over the whole pool, so every saved blood list must
							// have at least as many entries as bloodPuddlePool.
							while (i < zb.bloodPuddlePool.Length)
							{
								Vector3 position = zb.bloodPuddlePool[i].position;
								position.x = zb.bloodData_positionX[i];
								zb.bloodPuddlePool[i].position = position;
								position = zb.bloodPuddlePool[i].position;
								position.y = zb.bloodData_positionY[i];
								zb.bloodPuddlePool[i].position = position;
								Vector3 scale = zb.bloodPuddleSprite[i].scale;
								scale.x = zb.bloodData_scaleX[i];
								zb.bloodPuddleSprite[i].scale = scale;
								// The saved flag is applied inverted: a saved true sets FlipX to
								// false.
								if (zb.bloodData_flipped[i])
								{
									zb.bloodPuddleSprite[i].FlipX = false;
								}
								else
								{
									zb.bloodPuddleSprite[i].FlipX = true;
								}
								i++;
							}
						}
						if (PlayerPrefs.HasKey("InspectorIntData"))
						{
							zb.inspectorIntData = PlayerPrefs.GetIntList("InspectorIntData");
							zb.inspectorFloatData = PlayerPrefs.GetFloatList("InspectorFloatData");
							zb.inspector.Load();
						}
						// One second passes before the final stage, so coroutine loads and
						// inspector state can settle first.
						result = Yield(3, new WaitForSeconds(1f));
						break;
					case 3:
						// An event saved as in progress is cleared unless something still backs
						// it. For a Celebrity event, that is the completion timer being at most
						// 500. For an Inspection, it is the inspector not being Inactive. For an
						// Execution, it is a governor existing that is not Inactive. Any other
						// event type is always cleared.
						if (zb.activeEventInProgress)
						{
							eventType = zb.activeEvent.eventType;
							if (eventType == EnumEventType.Celebrity)
							{
								if (zb.completeEventTimer <= 500)
								{
								}
								else
								{
									zb.activeEventInProgress = false;
								}
							}
							else if (eventType == EnumEventType.Inspection)
							{
								if (zb.inspector.state == State.Inactive)
								{
									zb.activeEventInProgress = false;
								}
							}
							else if (eventType == EnumEventType.Execution)
							{
								if ((bool)zb.governor && zb.governor.governorState == GovernorState.Inactive)
								{
									zb.activeEventInProgress = false;
								}
							}
							else
							{
								zb.activeEventInProgress = false;
							}
						}
						zb.StartCoroutine_Auto(zb.SpawnMoneyBags());
						// Achievements that were pending unlock are reported again, with 100 as
						// the second argument. Their IDs are zero-padded to three digits: 5
						// becomes "005" and 12 becomes "012". Indexes of 100 or more would get a
						// leading zero as well, giving "0100".
						i = 1;
						while (i < zb.achievementStatus.Length)
						{
							if (zb.achievementStatus[i] == AchievementStatus.WaitingForUnlock)
							{
								string value = i.ToString();
								if (value.Length == 1)
								{
									value = "00" + value;
								}
								else
								{
									value = "0" + value;
								}
								zb.ReportAchievement(value, 100);
							}
							i++;
						}
						Debug.Log("GAME LOADED");
						// The iterator moves to state 1, so any further MoveNext returns false.
						YieldDefault(1);
						result = false;
						break;
					default:
						// No "EconomyIntData" key is treated as no save at all. In that case the
						// coroutine ends at once with loadSuccessful false, and nothing after this
						// check runs.
						if (PlayerPrefs.HasKey("EconomyIntData"))
						{
							Debug.Log("Loading game state...");
							zb.loadSuccessful = true;
							zb.economyIntData = PlayerPrefs.GetIntList("EconomyIntData");
							zb.economyFloatData = PlayerPrefs.GetFloatList("EconomyFloatData");
							zb.economyBoolData = PlayerPrefs.GetBoolList("EconomyBoolData");
							zb.economyStringData = PlayerPrefs.GetStringList("EconomyStringData");
							// The economy lists are positional: each index maps to a fixed field.
							// Reordering or inserting entries here must match the order used when
							// saving, or every later value shifts.
							zb.bux = zb.economyIntData[0];
							zb.numPlatesMadeThisMilestone = zb.economyIntData[1];
							zb.numDeathsThisMilestone = zb.economyIntData[2];
							zb.numHostileThisMilestone = zb.economyIntData[3];
							zb.numDamageThisMilestone = zb.economyIntData[4];
							zb.numHealsThisMilestone = zb.economyIntData[5];
							zb.numCelebrityDamageThisMilestone = zb.economyIntData[6];
							zb.prisonerBonusesThisMilestone = zb.economyIntData[7];
							zb.guardWagesThisMilestone = zb.economyIntData[8];
							zb.activeEvent.eventType = (EnumEventType)zb.economyIntData[9];
							zb.activeEvent.reward = zb.economyIntData[10];
							zb.numInspectorsKilled = zb.economyIntData[11];
							zb.numInstigationsThisMilestone = zb.economyIntData[12];
							zb.numElectricChairDeathsThisMilestone = zb.economyIntData[13];
							zb.numConsecutiveCorrectVerdict = zb.economyIntData[14];
							zb.numCorrectParoleGranted = zb.economyIntData[15];
							zb.numTotalLicensePlatesMade = zb.economyIntData[16];
							zb.numChocolateCakesConsumed = zb.economyIntData[17];
							zb.numEnergyDrinksConsumed = zb.economyIntData[18];
							zb.numSuccessfulExecutionEvents = zb.economyIntData[19];
							zb.numCelebritiesKeptSafe = zb.economyIntData[20];
							zb.numTotalInspections = zb.economyIntData[21];
							zb.totalGameTime = zb.economyIntData[22];
							// This value is kept only as a count used further down. Skeletons are
							// recreated from it rather than restored one by one.
							skeletonCount = zb.economyIntData[23];
							zb.numDeaths = zb.economyIntData[24];
							zb.achievement008increments = zb.economyIntData[25];
							zb.chatBubblePrisonerIndex = zb.economyIntData[26];
							zb.numStoriesComplete = zb.economyIntData[27];
							zb.numRareContrabandFound = zb.economyIntData[28];
							zb.numEventsSinceExecution = zb.economyIntData[29];
							zb.numEventsSinceInspection = zb.economyIntData[30];
							zb.numContrabandFoundThisMilestone = zb.economyIntData[31];
							zb.contrabandEarningsThisMilestone = zb.economyIntData[32];
							// Achievement statuses are stored from int index 33 on, so achievement
							// i lives at economyIntData[32 + i]. For example, achievement 1 is at
							// index 33. Index 0 of achievementStatus is skipped.
							i = 1;
							while (i < zb.achievementStatus.Length)
							{
								zb.achievementStatus[i] = (AchievementStatus)zb.economyIntData[32 + i];
								i++;
							}
							zb.milestoneTimer = zb.economyFloatData[0];
							zb.createPrisonerTimer = zb.economyFloatData[1];
							zb.createGuardTimer = zb.economyFloatData[2];
							zb.eventTimer = zb.economyFloatData[3];
							zb.completeEventTimer = zb.economyFloatData[4];
							zb.upgradeTimer = zb.economyFloatData[5];
							zb.paroleRequestTimer = zb.economyFloatData[6];
							zb.activeEvent.numValue1 = zb.economyFloatData[7];
							zb.superMaxPercent = zb.economyFloatData[8];
							zb.money = zb.economyFloatData[9];
							zb.musicVolumeSlider.sliderValue = zb.economyFloatData[10];
							zb.leaderTimer = zb.economyFloatData[11];
							zb.chatBubbleTimer = zb.economyFloatData[12];
							zb.licensePlateIncomeThisMilestone = zb.economyFloatData[13];
							zb.bestMilestoneRevenue = zb.economyFloatData[14];
							Debug.Log("Parole Request Timer is: " + zb.paroleRequestTimer);
							// An infinite milestone timer is treated as a save made before the
							// game's timers started. Fresh timers are seeded from the current
							// time. The 15-second floors below then raise every one of these
							// except the milestone timer.
							if (zb.milestoneTimer == Single.PositiveInfinity)
							{
								zb.milestoneTimer = Time.time + 302;
								zb.createPrisonerTimer = Time.time + 1.5f;
								zb.createGuardTimer = Time.time + 2.5f;
								zb.eventTimer = Time.time + 110;
							}
							// Saved timers are absolute Time.time values from the previous
							// session, and Time.time restarts low after a reload. Any timer due
							// within 15 seconds, or already past, is pushed to now + 15. This
							// gives the player a grace period instead of having events fire
							// immediately on load.
							if (zb.milestoneTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.milestoneTimer = Time.time + 15;
							}
							if (zb.createPrisonerTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.createPrisonerTimer = Time.time + 15;
							}
							if (zb.createGuardTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.createGuardTimer = Time.time + 15;
							}
							if (zb.eventTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.eventTimer = Time.time + 15;
							}
							if (zb.completeEventTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.completeEventTimer = Time.time + 15;
							}
							if (zb.upgradeTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.upgradeTimer = Time.time + 15;
							}
							if (zb.paroleRequestTimer >= Time.time + 15)
							{
							}
							else
							{
								zb.paroleRequestTimer = Time.time + 15;
							}
							// The chat bubble uses a shorter 10-second floor than the other
							// timers.
							if (zb.chatBubbleTimer >= Time.time + 10)
							{
							}
							else
							{
								zb.chatBubbleTimer = Time.time + 10;
							}
							// The music plays at half the slider value, so a full slider gives 0.5
							// volume.
							zb.music.volume = zb.musicVolumeSlider.sliderValue * 0.5f;
							zb.metalDetectorUnlocked = zb.economyBoolData[0];
							zb.superExecutionEventUnlocked = zb.economyBoolData[1];
							zb.hiredCousin = zb.economyBoolData[2];
							zb.governatorUnlocked = zb.economyBoolData[3];
							zb.executionEventSuccessful = zb.economyBoolData[4];
							zb.activeEventInProgress = zb.economyBoolData[5];
							zb.floorLevelingUnlocked = zb.economyBoolData[6];
							zb.wrongfulParoleDenial = zb.economyBoolData[7];
							zb.usedMedics = zb.economyBoolData[8];
							zb.purchasedWardensQuarters = zb.economyBoolData[9];
							zb.tutorialDisabled = zb.economyBoolData[10];
							zb.custodyTutorialComplete = zb.economyBoolData[11];
							zb.starsTutorialComplete = zb.economyBoolData[12];
							zb.introTutorialComplete = zb.economyBoolData[13];
							zb.moveFloorTutorialComplete = zb.economyBoolData[14];
							zb.electricChairTutorialComplete = zb.economyBoolData[15];
							zb.searchTutorialComplete = zb.economyBoolData[16];
							zb.prisonerAffinityTutorialComplete = zb.economyBoolData[17];
							zb.leaderTutorialComplete = zb.economyBoolData[18];
							zb.lastDeniedExecution = zb.economyStringData[0];
							zb.chatBubblePrisonerName = zb.economyStringData[1];
							Debug.Log("completeEventTimer is " + zb.completeEventTimer);
							// Security cameras are not stored as a flag. They are derived again
							// from the count of inspectors killed, at 4 or more.
							if (zb.numInspectorsKilled >= 4)
							{
								zb.securityCamerasUnlocked = true;
							}
							if (zb.metalDetectorUnlocked)
							{
								NGUITools.SetActive(zb.metalDetector, true);
							}
							// superMax is derived from superMaxPercent reaching exactly 1 rather
							// than being saved directly.
							if (zb.superMaxPercent == 1)
							{
								zb.superMax = true;
							}
							if (zb.floorLevelingUnlocked)
							{
								NGUITools.SetActive(zb.inspectorPrisonerStrengthBarMin.gameObject, true);
							}
							if (zb.purchasedWardensQuarters)
							{
								zb.PurchasedWardensQuarters();
							}
							// Each skeleton is only created with about two-in-three odds and a
							// random type. The restored count can therefore be lower than the
							// saved count, and the types can differ.
							i = 0;
							while (i < skeletonCount)
							{
								if (UnityEngine.Random.value > 0.33f)
								{
									zb.CreateSkeleton((PrisonerType)UnityEngine.Random.Range(0, 3));
								}
								i++;
							}
							// Calling these with zero adds nothing. It refreshes the money and bux
							// displays to the loaded values.
							zb.UpdateMoney(0f);
							zb.UpdateBux(0);
						}
						else
						{
							zb.loadSuccessful = false;
							Debug.Log("No save file found.");
							result = false;
							break;
						}
						if (PlayerPrefs.HasKey("Floors"))
						{
							Debug.Log("Loading floors...");
							zb.saveDataFloors = PlayerPrefs.GetStringList("Floors");
							// Entries 0 and 1 of the floor list are not added. Only entries from
							// index 2 on create floors, so a list of two or fewer adds none.
							if (zb.saveDataFloors.Count > 2)
							{
								i = 2;
								while (i < zb.saveDataFloors.Count)
								{
									zb.AddFloor(zb.saveDataFloors[i]);
									i++;
								}
							}
							zb.saveDataFloorPrisonerTime = PlayerPrefs.GetIntList("FloorPrisonerTime");
							zb.saveDataFloorLastSearched = PlayerPrefs.GetFloatList("FloorLastSearched");
							// The per-floor lists are read from index 1, so index 0 is never
							// applied to a floor. The last-searched list is indexed by the
							// prisoner-time count, so it must be at least as long.
							i = 1;
							while (i < zb.saveDataFloorPrisonerTime.Count)
							{
								zb.floor[i].prisonerTime = zb.saveDataFloorPrisonerTime[i];
								zb.floor[i].lastSearched = zb.saveDataFloorLastSearched[i];
								i++;
							}
							zb.rareContrabandData = PlayerPrefs.GetBoolList("RareContrabandFound");
						}
						if (PlayerPrefs.HasKey("Upgrades_onSale"))
						{
							Debug.Log("Loading upgrades...");
							zb.upgradeData_onSale = PlayerPrefs.GetBoolList("Upgrades_onSale");
							zb.upgradeData_numUpgrades = PlayerPrefs.GetIntList("Upgrades_numUpgrades");
							zb.upgradeData_numUpgradesApplied = PlayerPrefs.GetIntList("Upgrades_numUpgradesApplied");
							i = 0;
							// numTotalUpgrades is added to rather than assigned, so it accumulates
							// on top of whatever value it held before this load.
							while (i < zb.data.upgrades.Length)
							{
								zb.data.upgrades[i].onSale = zb.upgradeData_onSale[i];
								zb.data.upgrades[i].numUpgrades = zb.upgradeData_numUpgrades[i];
								zb.data.upgrades[i].numUpgradesApplied = zb.upgradeData_numUpgradesApplied[i];
								zb.numTotalUpgrades = zb.numTotalUpgrades + zb.data.upgrades[i].numUpgrades;
								// The sale price is halved from the current price field. It is not
								// recomputed from a base, so the halving assumes that field still
								// holds the full price.
								if (zb.data.upgrades[i].onSale)
								{
									zb.data.upgrades[i].price = zb.data.upgrades[i].price * 0.5f;
								}
								i++;
							}
							zb.UpdateUpgradeApplicability();
						}
						// The furniture lists are only stored here. Each piece reads its own entry
						// in stage 2, through its Load(index), after a frame delay.
						if (PlayerPrefs.HasKey("Cell_isIsolation"))
						{
							zb.cellData_isIsolation = PlayerPrefs.GetBoolList("Cell_isIsolation");
							zb.cellData_hasPillows = PlayerPrefs.GetBoolList("Cell_hasPillows");
							zb.cellData_hasRadio = PlayerPrefs.GetBoolList("Cell_hasRadio");
							zb.cellData_hasWindow = PlayerPrefs.GetBoolList("Cell_hasWindow");
							zb.cellData_hasSecurityCamera = PlayerPrefs.GetBoolList("Cell_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("WorkBench_hasPowerTools"))
						{
							zb.workBenchData_hasPowerTools = PlayerPrefs.GetBoolList("WorkBench_hasPowerTools");
							zb.workBenchData_hasIndPowerTools = PlayerPrefs.GetBoolList("WorkBench_hasIndPowerTools");
							zb.workBenchData_hasSecurityCamera = PlayerPrefs.GetBoolList("WorkBench_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("WeightBench_hasBroFlex1"))
						{
							zb.weightBenchData_hasBroFlex1 = PlayerPrefs.GetBoolList("WeightBench_hasBroFlex1");
							zb.weightBenchData_hasBroFlex2 = PlayerPrefs.GetBoolList("WeightBench_hasBroFlex2");
							zb.weightBenchData_hasSecurityCamera = PlayerPrefs.GetBoolList("WeightBench_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("InfirmaryBed_hasMedTech1"))
						{
							zb.infirmaryBedData_hasMedTech1 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech1");
							zb.infirmaryBedData_hasMedTech2 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech2");
							zb.infirmaryBedData_hasMedTech3 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech3");
							zb.infirmaryBedData_hasSecurityCamera = PlayerPrefs.GetBoolList("InfirmaryBed_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("PrisonerID"))
						{
							zb.prisonerData_moveSpeed = PlayerPrefs.GetFloatList("PrisonerSpeed");
							zb.prisonerData_maxMoveSpeed = PlayerPrefs.GetFloatList("PrisonerMaxSpeed");
							zb.prisonerData_health = PlayerPrefs.GetFloatList("PrisonerHealth");
							zb.prisonerData_maxHealth = PlayerPrefs.GetFloatList("PrisonerMaxHealth");
							zb.prisonerData_energy = PlayerPrefs.GetFloatList("PrisonerEnergy");
							zb.prisonerData_maxEnergy = PlayerPrefs.GetFloatList("PrisonerMaxEnergy");
							zb.prisonerData_strength = PlayerPrefs.GetFloatList("PrisonerStrength");
							zb.prisonerData_maxStrength = PlayerPrefs.GetFloatList("PrisonerMaxStrength");
							zb.prisonerData_conduct = PlayerPrefs.GetFloatList("PrisonerConduct");
							zb.prisonerData_maxConduct = PlayerPrefs.GetFloatList("PrisonerMaxConduct");
							zb.prisonerData_extraWeapon = PlayerPrefs.GetStringList("PrisonerWeapon");
							zb.prisonerData_isCelebrity = PlayerPrefs.GetBoolList("Prisoner_isCeleb");
							zb.prisonerData_positionX = PlayerPrefs.GetFloatList("PrisonerPositionX");
							zb.prisonerData_positionY = PlayerPrefs.GetFloatList("PrisonerPositionY");
							zb.prisonerData_positionZ = PlayerPrefs.GetFloatList("PrisonerPositionZ");
							zb.prisonerData_waypointX = PlayerPrefs.GetFloatList("PrisonerWaypointX");
							zb.prisonerData_waypointY = PlayerPrefs.GetFloatList("PrisonerWaypointY");
							zb.prisonerData_waypointZ = PlayerPrefs.GetFloatList("PrisonerWaypointZ");
							zb.prisonerData_locationFloor = PlayerPrefs.GetIntList("PrisonerLocationFloor");
							zb.prisonerData_locationStairs = PlayerPrefs.GetIntList("PrisonerLocationStairs");
							zb.prisonerData_inCustody = PlayerPrefs.GetBoolList("Prisoner_inCustody");
							zb.prisonerData_atStation = PlayerPrefs.GetBoolList("Prisoner_atStation");
							zb.prisonerData_inCell = PlayerPrefs.GetBoolList("Prisoner_inCell");
							zb.prisonerData_atWorkBench = PlayerPrefs.GetBoolList("Prisoner_atWorkBench");
							zb.prisonerData_atWeightBench = PlayerPrefs.GetBoolList("Prisoner_atWeightBench");
							zb.prisonerData_atInfirmaryBed = PlayerPrefs.GetBoolList("Prisoner_atInfirmaryBed");
							zb.prisonerData_atElectricChair = PlayerPrefs.GetBoolList("Prisoner_atElectricChair");
							zb.prisonerData_haveRoutine = PlayerPrefs.GetBoolList("Prisoner_haveRoutine");
							zb.prisonerData_usingRoutine = PlayerPrefs.GetBoolList("Prisoner_usingRoutine");
							zb.prisonerData_usedGymThisMilestone = PlayerPrefs.GetBoolList("Prisoner_usedGymThisMilestone");
							zb.prisonerData_usedShopThisMilestone = PlayerPrefs.GetBoolList("Prisoner_usedShopThisMilestone");
							zb.prisonerData_station = PlayerPrefs.GetIntList("Prisoner_station");
							zb.prisonerData_cell = PlayerPrefs.GetIntList("Prisoner_cell");
							zb.prisonerData_workBench = PlayerPrefs.GetIntList("Prisoner_workBench");
							zb.prisonerData_prisonTime = PlayerPrefs.GetFloatList("Prisoner_prisonTime");
							zb.prisonerData_numInstigations = PlayerPrefs.GetIntList("Prisoner_numInstigations");
							zb.prisonerData_numMurders = PlayerPrefs.GetIntList("Prisoner_numMurders");
							zb.prisonerData_paroled = PlayerPrefs.GetBoolList("Prisoner_paroled");
							zb.prisonerData_onParoleRequestList = PlayerPrefs.GetBoolList("Prisoner_onParoleRequestList");
							zb.prisonerData_onParoleRequestHistoryList = PlayerPrefs.GetBoolList("Prisoner_onParoleRequestHistoryList");
							zb.prisonerData_minStrengthPercent = PlayerPrefs.GetFloatList("PrisonerMinStrengthPercent");
							zb.prisonerData_ID = PlayerPrefs.GetIntList("PrisonerID");
							zb.prisonerData_type = PlayerPrefs.GetIntList("PrisonerType");
							zb.prisonerData_color = PlayerPrefs.GetIntList("PrisonerColor");
							zb.prisonerData_chatBubbleMessageIndex = PlayerPrefs.GetIntList("PrisonerMessageIndex");
							zb.prisonerData_leadership = PlayerPrefs.GetFloatList("PrisonerLeadership");
							zb.prisonerData_isLeader = PlayerPrefs.GetBoolList("Prisoner_isLeader");
							zb.prisonerData_number = PlayerPrefs.GetIntList("PrisonerNumber");
							zb.prisonerData_isHostile = PlayerPrefs.GetBoolList("Prisoner_isHostile");
							Debug.Log("Loading " + zb.prisonerData_ID.Count + " prisoners...");
							i = 0;
							// One prisoner is spawned per saved ID. Spawning with true is what
							// this load uses, and their stats are applied in stage 2 through
							// prisonerList[i].Load(i). That call assumes prisonerList has one
							// entry per saved ID, in the same order.
							while (i < zb.prisonerData_ID.Count)
							{
								zb.SpawnPrisoner(true);
								i++;
							}
						}
						zb.prisonersForHire.Clear();
						if (PlayerPrefs.HasKey("PrisonerHireID"))
						{
							Debug.Log("Loading prisoners for hire...");
							zb.prisonerHireData_moveSpeedBase = PlayerPrefs.GetFloatList("PrisonerHireSpeed");
							zb.prisonerHireData_moveSpeedModifier = PlayerPrefs.GetFloatList("PrisonerHireSpeedMod");
							zb.prisonerHireData_healthBase = PlayerPrefs.GetFloatList("PrisonerHireHealth");
							zb.prisonerHireData_healthModifier = PlayerPrefs.GetFloatList("PrisonerHireHealthMod");
							zb.prisonerHireData_energyBase = PlayerPrefs.GetFloatList("PrisonerHireEnergy");
							zb.prisonerHireData_energyModifier = PlayerPrefs.GetFloatList("PrisonerHireEnergyMod");
							zb.prisonerHireData_strengthBase = PlayerPrefs.GetFloatList("PrisonerHireStrength");
							zb.prisonerHireData_strengthModifier = PlayerPrefs.GetFloatList("PrisonerHireStrengthMod");
							zb.prisonerHireData_conductBase = PlayerPrefs.GetFloatList("PrisonerHireConduct");
							zb.prisonerHireData_conductModifier = PlayerPrefs.GetFloatList("PrisonerHireConductMod");
							zb.prisonerHireData_extraWeapon = PlayerPrefs.GetStringList("PrisonerHireWeapon");
							zb.prisonerHireData_isCelebrity = PlayerPrefs.GetBoolList("PrisonerHire_isCeleb");
							zb.prisonerHireData_ID = PlayerPrefs.GetIntList("PrisonerHireID");
							zb.prisonerHireData_type = PlayerPrefs.GetIntList("PrisonerHireType");
							i = 0;
							while (i < zb.prisonerHireData_ID.Count)
							{
								// Hire-pool prisoners are rebuilt from their saved stats. Name,
								// crime and parole remarks are looked up by ID from the text
								// tables, so a text key is needed for every saved ID.
								PrisonerClass prisonerClass = default(PrisonerClass);
								prisonerClass.ID = zb.prisonerHireData_ID[i];
								prisonerClass.prisonerType = (PrisonerType)zb.prisonerHireData_type[i];
								prisonerClass.inmateName = zb.data.textManager.GetText("PRISONER_NAME_" + prisonerClass.ID);
								prisonerClass.moveSpeedBase = zb.prisonerHireData_moveSpeedBase[i];
								prisonerClass.moveSpeedModifier = zb.prisonerHireData_moveSpeedModifier[i];
								prisonerClass.healthBase = zb.prisonerHireData_healthBase[i];
								prisonerClass.healthModifier = zb.prisonerHireData_healthModifier[i];
								prisonerClass.energyBase = zb.prisonerHireData_energyBase[i];
								prisonerClass.energyModifier = zb.prisonerHireData_energyModifier[i];
								prisonerClass.strengthBase = zb.prisonerHireData_strengthBase[i];
								prisonerClass.strengthModifier = zb.prisonerHireData_strengthModifier[i];
								prisonerClass.conductBase = zb.prisonerHireData_conductBase[i];
								prisonerClass.conductModifier = zb.prisonerHireData_conductModifier[i];
								prisonerClass.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), zb.prisonerHireData_extraWeapon[i]);
								prisonerClass.isCelebrity = zb.prisonerHireData_isCelebrity[i];
								prisonerClass.crime = zb.data.textManager.GetText("PRISONER_CRIME_" + prisonerClass.ID);
								prisonerClass.paroleRemarkGrant = zb.data.textManager.GetText("PRISONER_PAROLEGRANT_" + prisonerClass.ID);
								prisonerClass.paroleRemarkDeny = zb.data.textManager.GetText("PRISONER_PAROLEDENY_" + prisonerClass.ID);
								zb.prisonersForHire.Add(prisonerClass);
								i++;
							}
						}
						zb.prisonerCommonIndex = PlayerPrefs.GetInt("PrisonerCommonIndex");
						zb.prisonerIndex = PlayerPrefs.GetInt("PrisonerIndex");
						zb.prisonerBadassIndex = PlayerPrefs.GetInt("PrisonerBadassIndex");
						zb.commonPrisonerDatabase = PlayerPrefs.GetIntList("CommonPrisonerDatabase");
						zb.prisonerDatabase = PlayerPrefs.GetIntList("PrisonerDatabase");
						zb.badassPrisonerDatabase = PlayerPrefs.GetIntList("BadassPrisonerDatabase");
						zb.chatBubbleData = PlayerPrefs.GetIntList("ChatBubbleData");
						// The pool order is rebuilt from saved IDs. The chat bubble entries are
						// read from chatBubbleData in fixed blocks: common prisoners from 0,
						// regular prisoners at i + 35, and badass prisoners at i + 47. These
						// offsets must match the save layout.
						// The types are read from a copy taken before the loop rewrites the array.
						CommonPrisonerClass[] commonPrisoners = (CommonPrisonerClass[])zb.data.commonPrisoners.Clone();
						i = 0;
						while (i < zb.commonPrisonerDatabase.Count)
						{
							zb.data.commonPrisoners[i].ID = zb.commonPrisonerDatabase[i];
							zb.data.commonPrisoners[i].prisonerType = commonPrisoners[zb.commonPrisonerDatabase[i]].prisonerType;
							zb.data.commonPrisoners[i].inmateName = zb.data.textManager.GetText("PRISONER_NAME_" + zb.commonPrisonerDatabase[i]);
							zb.data.commonPrisoners[i].crime = zb.data.textManager.GetText("PRISONER_CRIME_" + zb.commonPrisonerDatabase[i]);
							zb.data.commonPrisoners[i].paroleRemarkGrant = zb.data.textManager.GetText("PRISONER_PAROLEGRANT_" + zb.commonPrisonerDatabase[i]);
							zb.data.commonPrisoners[i].paroleRemarkDeny = zb.data.textManager.GetText("PRISONER_PAROLEDENY_" + zb.commonPrisonerDatabase[i]);
							zb.data.commonPrisoners[i].chatBubbleIndex = zb.chatBubbleData[i];
							i++;
						}
						// Saved order is applied by swapping: when slot j holds the ID saved for
						// slot i, the two are exchanged. Index 0 of the saved list and of the
						// array are both skipped.
						i = 1;
						while (i < zb.prisonerDatabase.Count)
						{
							j = 1;
							while (j < zb.data.prisoners.Length)
							{
								if (zb.prisonerDatabase[i] == zb.data.prisoners[j].ID)
								{
									swappedPrisoner = zb.data.prisoners[i];
									zb.data.prisoners[i] = zb.data.prisoners[j];
									zb.data.prisoners[j] = swappedPrisoner;
								}
								j++;
							}
							zb.data.prisoners[i].chatBubbleIndex = zb.chatBubbleData[i + 35];
							i++;
						}
						i = 0;
						while (i < zb.badassPrisonerDatabase.Count)
						{
							j = 0;
							while (j < zb.data.badassPrisoners.Length)
							{
								if (zb.badassPrisonerDatabase[i] == zb.data.badassPrisoners[j].ID)
								{
									swappedPrisoner = zb.data.badassPrisoners[i];
									zb.data.badassPrisoners[i] = zb.data.badassPrisoners[j];
									zb.data.badassPrisoners[j] = swappedPrisoner;
								}
								j++;
							}
							zb.data.badassPrisoners[i].chatBubbleIndex = zb.chatBubbleData[i + 47];
							i++;
						}
						if (PlayerPrefs.HasKey("GuardID"))
						{
							zb.guardData_moveSpeed = PlayerPrefs.GetFloatList("GuardSpeed");
							zb.guardData_maxMoveSpeed = PlayerPrefs.GetFloatList("GuardMaxSpeed");
							zb.guardData_health = PlayerPrefs.GetFloatList("GuardHealth");
							zb.guardData_maxHealth = PlayerPrefs.GetFloatList("GuardMaxHealth");
							zb.guardData_maxStrength = PlayerPrefs.GetFloatList("GuardMaxStrength");
							zb.guardData_salary = PlayerPrefs.GetFloatList("GuardSalary");
							zb.guardData_extraWeapon = PlayerPrefs.GetStringList("GuardWeapon");
							zb.guardData_positionX = PlayerPrefs.GetFloatList("GuardPositionX");
							zb.guardData_positionY = PlayerPrefs.GetFloatList("GuardPositionY");
							zb.guardData_positionZ = PlayerPrefs.GetFloatList("GuardPositionZ");
							zb.guardData_locationFloor = PlayerPrefs.GetIntList("GuardLocationFloor");
							zb.guardData_locationStairs = PlayerPrefs.GetIntList("GuardLocationStairs");
							zb.guardData_atInfirmaryBed = PlayerPrefs.GetBoolList("Guard_atInfirmaryBed");
							zb.guardData_station = PlayerPrefs.GetIntList("Guard_station");
							zb.guardData_hasKevlar = PlayerPrefs.GetBoolList("Guard_hasKevlar");
							zb.guardData_governorState = PlayerPrefs.GetIntList("Guard_governorState");
							zb.guardData_ID = PlayerPrefs.GetIntList("GuardID");
							zb.guardData_prisonTime = PlayerPrefs.GetFloatList("Guard_prisonTime");
							Debug.Log("Loading " + zb.guardData_ID.Count + " guards...");
							i = 0;
							while (i < zb.guardData_ID.Count)
							{
								zb.SpawnGuard(true);
								i++;
							}
						}
						// The short 0.2-second pause lets newly spawned prisoners and guards
						// initialize before stage 2 loads their data.
						result = Yield(2, new WaitForSeconds(0.2f));
						break;
				}
				return result;
			}
		}
	}
}
