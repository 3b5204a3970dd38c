/*
 * Restores a saved game from PreviewLabs.PlayerPrefs into the GameManager through a generator of
 * WaitForSeconds values that advances in three timed steps. The first step reads the economy
 * counters, timers and flags, then the floors, upgrades, station equipment lists, prisoner and
 * guard records and hire lists, and spawns one prisoner and one guard per saved ID before a 0.2
 * second wait. The second step applies floor levels and calls Load on every station, prisoner and
 * guard by index. It also rebuilds the guard hire list and guard pool order and restores blood
 * puddles and the inspector, then waits one second. The third step settles any event flagged as
 * active, starts money bag spawning and re-reports pending achievements. If no economy data key
 * exists, the first step sets loadSuccessful to false and ends without reading anything else.
 */
using Boo.Lang;
using PreviewLabs;
using System.Collections;
using System;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// Enumerable wrapper that holds the GameManager and hands out a new LoadGameEnumerator on each
	/// GetEnumerator call, so each enumeration replays the whole load from its first step.
	/// </summary>
	internal sealed class LoadGameGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// GameManager given at construction and passed on to every enumerator; every loaded value
		/// is written into its fields.
		/// </summary>
		internal GameManager gameManager;

		public LoadGameGenerator(GameManager self_)
		{
			gameManager = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LoadGameEnumerator(gameManager);
		}

		/// <summary>
		/// Runs the load as a state machine. Each MoveNext call performs one step chosen by _state
		/// and returns whether another step remains.
		/// </summary>
		internal sealed class LoadGameEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal GameManager gameManager;

			public LoadGameEnumerator(GameManager self_)
			{
				gameManager = self_;
			}

			/// <summary>
			/// Steps run in the order default (first call), then 2, then 3; state 1 is the finished
			/// state, where every call returns false. A step that yields returns true with a
			/// WaitForSeconds as the current value, and the next call resumes at the state passed
			/// to Yield.
			/// </summary>
			public override bool MoveNext()
			{
				bool result;
				int i;
				int j;
				// Saved skeleton count, read from the economy data and used only by the skeleton
				// loop later in the same first step.
				int skeletonCount;
				PrisonerClass swappedPrisoner;
				GuardClass swappedGuard;
				EnumEventType eventType;
				switch (_state)
				{
					case 1:
						result = false;
						break;
					case 2:
						// Floor levels are applied here, one step after the first step added the
						// saved floors. Index 0 is skipped, and the loop reads up to index
						// numFloors, so saveDataFloorLevels needs at least numFloors + 1 entries.
						// For a saved level of 3, UpgradeFloor receives 2; a level of 1 or less
						// applies nothing.
						if (PlayerPrefs.HasKey("Floors"))
						{
							Debug.Log("Loading floor upgrades...");
							gameManager.saveDataFloorLevels = PlayerPrefs.GetIntList("FloorLevels");
							i = 1;
							while (i < gameManager.numFloors + 1)
							{
								if (gameManager.saveDataFloorLevels[i] > 1)
								{
									gameManager.UpgradeFloor(i, gameManager.saveDataFloorLevels[i] - 1);
								}
								i++;
							}
						}
						// Each station's Load is given its index in the matching list. The cell,
						// bench and bed equipment lists were filled from the save during the first
						// step, before these calls.
						if (gameManager.cells.Count > 0)
						{
							i = 0;
							while (i < gameManager.cells.Count)
							{
								gameManager.cells[i].Load(i);
								i++;
							}
						}
						if (gameManager.workBenches.Count > 0)
						{
							i = 0;
							while (i < gameManager.workBenches.Count)
							{
								gameManager.workBenches[i].Load(i);
								i++;
							}
						}
						if (gameManager.weightBenches.Count > 0)
						{
							i = 0;
							while (i < gameManager.weightBenches.Count)
							{
								gameManager.weightBenches[i].Load(i);
								i++;
							}
						}
						if (gameManager.infirmaryBeds.Count > 0)
						{
							i = 0;
							while (i < gameManager.infirmaryBeds.Count)
							{
								// Bed loading returns an enumerator that is started as its own
								// coroutine and not waited on, so this step carries on at once.
								gameManager.StartCoroutine_Auto(gameManager.infirmaryBeds[i].Load(i));
								i++;
							}
						}
						// The loop is bounded by the saved ID count rather than by prisonerList,
						// relying on the first step having spawned one prisoner per saved ID. If
						// prisonerList had fewer entries, the indexing here would throw.
						if (gameManager.prisonerData_ID.Count > 0)
						{
							i = 0;
							while (i < gameManager.prisonerData_ID.Count)
							{
								gameManager.prisonerList[i].Load(i);
								i++;
							}
						}
						if (gameManager.guardData_ID.Count > 0)
						{
							i = 0;
							while (i < gameManager.guardData_ID.Count)
							{
								// As with beds, each guard's Load runs as a separate coroutine
								// that is not awaited. This also relies on the first step having
								// spawned one guard per saved ID.
								gameManager.StartCoroutine_Auto(gameManager.guardList[i].Load(i));
								i++;
							}
						}
						// Runs after every prisoner's Load call has been made, so it sees the
						// restored prisoners.
						gameManager.CalculatePrisonerToExecute();
						// Cleared before refilling so that running the load again does not
						// duplicate hire entries.
						gameManager.guardsForHire.Clear();
						// The presence of the ID list stands for all six guard hire lists. Each
						// list is read with the same index i, so none may be shorter than the ID
						// list.
						if (PlayerPrefs.HasKey("GuardHireID"))
						{
							Debug.Log("Loading prisoners for hire...");
							gameManager.guardHireData_salary = PlayerPrefs.GetFloatList("GuardHireSalary");
							gameManager.guardHireData_moveSpeed = PlayerPrefs.GetFloatList("GuardHireSpeed");
							gameManager.guardHireData_health = PlayerPrefs.GetFloatList("GuardHireHealth");
							gameManager.guardHireData_strength = PlayerPrefs.GetFloatList("GuardHireStrength");
							gameManager.guardHireData_extraWeapon = PlayerPrefs.GetStringList("GuardHireWeapon");
							gameManager.guardHireData_ID = PlayerPrefs.GetIntList("GuardHireID");
							i = 0;
							while (i < gameManager.guardHireData_ID.Count)
							{
								GuardClass guardClass = default(GuardClass);
								guardClass.ID = gameManager.guardHireData_ID[i];
								guardClass.guardName = gameManager.data.textManager.GetText("GUARD_NAME_" + guardClass.ID);
								guardClass.salary = gameManager.guardHireData_salary[i];
								// The salary is scaled by 1.04 per floor upgrade and rounded down
								// to a multiple of 100. For example, a salary of 1234 with 2
								// upgrades gives 1234 × 1.0816 ≈ 1334.7, which becomes 13.347, is
								// floored to 13 and ends as 1300.
								guardClass.adjustedSalary = Mathf.Floor(guardClass.salary * Mathf.Pow(1.04f, gameManager.totalNumFloorUpgrades) / 100f) * 100f;
								guardClass.moveSpeedBase = gameManager.guardHireData_moveSpeed[i];
								guardClass.healthBase = gameManager.guardHireData_health[i];
								guardClass.strengthBase = gameManager.guardHireData_strength[i];
								// Enum.Parse throws if the saved string is not the name of a
								// WeaponType member.
								guardClass.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), gameManager.guardHireData_extraWeapon[i]);
								gameManager.guardsForHire.Add(guardClass);
								i++;
							}
						}
						// Pool cursors and pool orders for guards are read whether or not any
						// guard hire data was found.
						gameManager.guardCommonIndex = PlayerPrefs.GetInt("GuardCommonIndex");
						gameManager.guardIndex = PlayerPrefs.GetInt("GuardIndex");
						gameManager.commonGuardDatabase = PlayerPrefs.GetIntList("CommonGuardDatabase");
						gameManager.guardDatabase = PlayerPrefs.GetIntList("GuardDatabase");
						i = 0;
						// Common guards are updated in place by position. Slot i takes the saved
						// ID and the name looked up for that ID, and nothing is reordered.
						while (i < gameManager.commonGuardDatabase.Count)
						{
							gameManager.data.commonGuards[i].ID = gameManager.commonGuardDatabase[i];
							gameManager.data.commonGuards[i].guardName = gameManager.data.textManager.GetText("GUARD_NAME_" + gameManager.commonGuardDatabase[i]);
							i++;
						}
						i = 1;
						// Reorders data.guards to match the saved order. When IDs are unique,
						// slots below i already hold their saved guards, so the match for
						// guardDatabase[i] lies at i or later and the swap moves it into slot i.
						// Slot 0 is never searched or moved.
						while (i < gameManager.guardDatabase.Count)
						{
							j = 1;
							while (j < gameManager.data.guards.Length)
							{
								if (gameManager.guardDatabase[i] == gameManager.data.guards[j].ID)
								{
									swappedGuard = gameManager.data.guards[i];
									gameManager.data.guards[i] = gameManager.data.guards[j];
									gameManager.data.guards[j] = swappedGuard;
								}
								j++;
							}
							i++;
						}
						// Pool entries are restored by position over the full length of
						// bloodPuddlePool, so each saved list needs at least that many entries.
						// Only the x and y of the position and the x of the scale are replaced; z
						// values are kept.
						if (PlayerPrefs.HasKey("BloodPuddle_index"))
						{
							Debug.Log("Loading blood pools...");
							gameManager.bloodPuddleIndex = PlayerPrefs.GetInt("BloodPuddle_index");
							gameManager.bloodData_positionX = PlayerPrefs.GetFloatList("BloodPuddle_positionX");
							gameManager.bloodData_positionY = PlayerPrefs.GetFloatList("BloodPuddle_positionY");
							gameManager.bloodData_scaleX = PlayerPrefs.GetFloatList("BloodPuddle_scaleX");
							gameManager.bloodData_flipped = PlayerPrefs.GetBoolList("BloodPuddle_flipped");
							i = 0;
							while (i < gameManager.bloodPuddlePool.Length)
							{
								// Vector3 is a struct, so each axis is changed on a copy that is
								// then assigned back. Changing the copy alone would not move the
								// puddle.
								Vector3 position = gameManager.bloodPuddlePool[i].position;
								position.x = gameManager.bloodData_positionX[i];
								gameManager.bloodPuddlePool[i].position = position;
								position = gameManager.bloodPuddlePool[i].position;
								position.y = gameManager.bloodData_positionY[i];
								gameManager.bloodPuddlePool[i].position = position;
								Vector3 scale = gameManager.bloodPuddleSprite[i].scale;
								scale.x = gameManager.bloodData_scaleX[i];
								gameManager.bloodPuddleSprite[i].scale = scale;
								if (gameManager.bloodData_flipped[i])
								{
									gameManager.bloodPuddleSprite[i].FlipX = false;
								}
								else
								{
									gameManager.bloodPuddleSprite[i].FlipX = true;
								}
								i++;
							}
						}
						// Inspector state is restored only when its int list was saved. Load runs
						// after both of its lists are assigned.
						if (PlayerPrefs.HasKey("InspectorIntData"))
						{
							gameManager.inspectorIntData = PlayerPrefs.GetIntList("InspectorIntData");
							gameManager.inspectorFloatData = PlayerPrefs.GetFloatList("InspectorFloatData");
							gameManager.inspector.Load();
						}
						// Hands out a one second wait and resumes in state 3.
						result = Yield(3, new WaitForSeconds(1f));
						break;
					case 3:
						// activeEventInProgress was restored in the first step; here it is kept
						// only while the matching actor still seems busy. A celebrity event stays
						// active only while completeEventTimer is at most 500, and an inspection
						// ends once the inspector is Inactive. An execution ends only when a
						// governor exists and is Inactive, so with no governor it stays active.
						// Any other event type is always ended.
						if (gameManager.activeEventInProgress)
						{
							eventType = gameManager.activeEvent.eventType;
							if (eventType == EnumEventType.Celebrity)
							{
								if (gameManager.completeEventTimer <= 500)
								{
								}
								else
								{
									gameManager.activeEventInProgress = false;
								}
							}
							else if (eventType == EnumEventType.Inspection)
							{
								if (gameManager.inspector.state == State.Inactive)
								{
									gameManager.activeEventInProgress = false;
								}
							}
							else if (eventType == EnumEventType.Execution)
							{
								if (gameManager.governor && gameManager.governor.governorState == GovernorState.Inactive)
								{
									gameManager.activeEventInProgress = false;
								}
							}
							else
							{
								gameManager.activeEventInProgress = false;
							}
						}
						// Money bag spawning is started as a separate coroutine, after every
						// loaded object has been given its Load call.
						gameManager.StartCoroutine_Auto(gameManager.SpawnMoneyBags());
						i = 1;
						// Achievements waiting for unlock are reported again with progress 100,
						// under a zero-padded name: index 5 becomes "005" and index 12 becomes
						// "012". Index 0 is skipped, as in the restore loop of the first step.
						while (i < gameManager.achievementStatus.Length)
						{
							if (gameManager.achievementStatus[i] == AchievementStatus.WaitingForUnlock)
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
								gameManager.ReportAchievement(value, 100);
							}
							i++;
						}
						Debug.Log("GAME LOADED");
						// Sets the finished state, so later MoveNext calls return false.
						YieldDefault(1);
						result = false;
						break;
					default:
						// The economy int list decides whether a save exists at all. Without it,
						// nothing is read and the enumerator ends with loadSuccessful set to
						// false.
						if (PlayerPrefs.HasKey("EconomyIntData"))
						{
							Debug.Log("Loading game state...");
							gameManager.loadSuccessful = true;
							// The four economy lists are positional: each index holds one fixed
							// value, so they must be written in this same order for the values to
							// land in the right fields.
							gameManager.economyIntData = PlayerPrefs.GetIntList("EconomyIntData");
							gameManager.economyFloatData = PlayerPrefs.GetFloatList("EconomyFloatData");
							gameManager.economyBoolData = PlayerPrefs.GetBoolList("EconomyBoolData");
							gameManager.economyStringData = PlayerPrefs.GetStringList("EconomyStringData");
							gameManager.bux = gameManager.economyIntData[0];
							gameManager.numPlatesMadeThisMilestone = gameManager.economyIntData[1];
							gameManager.numDeathsThisMilestone = gameManager.economyIntData[2];
							gameManager.numHostileThisMilestone = gameManager.economyIntData[3];
							gameManager.numDamageThisMilestone = gameManager.economyIntData[4];
							gameManager.numHealsThisMilestone = gameManager.economyIntData[5];
							gameManager.numCelebrityDamageThisMilestone = gameManager.economyIntData[6];
							gameManager.prisonerBonusesThisMilestone = gameManager.economyIntData[7];
							gameManager.guardWagesThisMilestone = gameManager.economyIntData[8];
							// The int is cast straight to EnumEventType, so the saved number must
							// match the enum's numbering.
							gameManager.activeEvent.eventType = (EnumEventType)gameManager.economyIntData[9];
							gameManager.activeEvent.reward = gameManager.economyIntData[10];
							gameManager.numInspectorsKilled = gameManager.economyIntData[11];
							gameManager.numInstigationsThisMilestone = gameManager.economyIntData[12];
							gameManager.numElectricChairDeathsThisMilestone = gameManager.economyIntData[13];
							gameManager.numConsecutiveCorrectVerdict = gameManager.economyIntData[14];
							gameManager.numCorrectParoleGranted = gameManager.economyIntData[15];
							gameManager.numTotalLicensePlatesMade = gameManager.economyIntData[16];
							gameManager.numChocolateCakesConsumed = gameManager.economyIntData[17];
							gameManager.numEnergyDrinksConsumed = gameManager.economyIntData[18];
							gameManager.numSuccessfulExecutionEvents = gameManager.economyIntData[19];
							gameManager.numCelebritiesKeptSafe = gameManager.economyIntData[20];
							gameManager.numTotalInspections = gameManager.economyIntData[21];
							gameManager.totalGameTime = gameManager.economyIntData[22];
							skeletonCount = gameManager.economyIntData[23];
							gameManager.numDeaths = gameManager.economyIntData[24];
							gameManager.achievement008increments = gameManager.economyIntData[25];
							gameManager.chatBubblePrisonerIndex = gameManager.economyIntData[26];
							gameManager.numStoriesComplete = gameManager.economyIntData[27];
							gameManager.numRareContrabandFound = gameManager.economyIntData[28];
							gameManager.numEventsSinceExecution = gameManager.economyIntData[29];
							gameManager.numEventsSinceInspection = gameManager.economyIntData[30];
							gameManager.numContrabandFoundThisMilestone = gameManager.economyIntData[31];
							gameManager.contrabandEarningsThisMilestone = gameManager.economyIntData[32];
							// Achievement statuses follow the named counters, with status i taken
							// from entry 32 + i. Because i starts at 1, the first status is entry
							// 33, right after the last named counter at 32. A status array of
							// length 10 reads entries 33 to 41.
							i = 1;
							while (i < gameManager.achievementStatus.Length)
							{
								gameManager.achievementStatus[i] = (AchievementStatus)gameManager.economyIntData[32 + i];
								i++;
							}
							gameManager.milestoneTimer = gameManager.economyFloatData[0];
							gameManager.createPrisonerTimer = gameManager.economyFloatData[1];
							gameManager.createGuardTimer = gameManager.economyFloatData[2];
							gameManager.eventTimer = gameManager.economyFloatData[3];
							gameManager.completeEventTimer = gameManager.economyFloatData[4];
							gameManager.upgradeTimer = gameManager.economyFloatData[5];
							gameManager.paroleRequestTimer = gameManager.economyFloatData[6];
							gameManager.activeEvent.numValue1 = gameManager.economyFloatData[7];
							gameManager.superMaxPercent = gameManager.economyFloatData[8];
							gameManager.money = gameManager.economyFloatData[9];
							gameManager.musicVolumeSlider.sliderValue = gameManager.economyFloatData[10];
							gameManager.leaderTimer = gameManager.economyFloatData[11];
							gameManager.chatBubbleTimer = gameManager.economyFloatData[12];
							gameManager.licensePlateIncomeThisMilestone = gameManager.economyFloatData[13];
							gameManager.bestMilestoneRevenue = gameManager.economyFloatData[14];
							Debug.Log("Parole Request Timer is: " + gameManager.paroleRequestTimer);
							// A milestone timer saved as positive infinity resets the schedule
							// relative to now: the milestone 302 seconds ahead, prisoner and guard
							// creation 1.5 and 2.5 seconds ahead, and the next event 110 seconds
							// ahead. The minimums below still apply, so the 1.5 and 2.5 second
							// timers end up 15 seconds ahead.
							if (gameManager.milestoneTimer == Single.PositiveInfinity)
							{
								gameManager.milestoneTimer = Time.time + 302;
								gameManager.createPrisonerTimer = Time.time + 1.5f;
								gameManager.createGuardTimer = Time.time + 2.5f;
								gameManager.eventTimer = Time.time + 110;
							}
							// Saved timers are absolute times compared with the current Time.time,
							// and each one is pushed to at least 15 seconds ahead. With Time.time
							// at 20, a saved milestoneTimer of 3 becomes 35, while a saved 50
							// stays 50.
							if (gameManager.milestoneTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.milestoneTimer = Time.time + 15;
							}
							if (gameManager.createPrisonerTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.createPrisonerTimer = Time.time + 15;
							}
							if (gameManager.createGuardTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.createGuardTimer = Time.time + 15;
							}
							if (gameManager.eventTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.eventTimer = Time.time + 15;
							}
							if (gameManager.completeEventTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.completeEventTimer = Time.time + 15;
							}
							if (gameManager.upgradeTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.upgradeTimer = Time.time + 15;
							}
							if (gameManager.paroleRequestTimer >= Time.time + 15)
							{
							}
							else
							{
								gameManager.paroleRequestTimer = Time.time + 15;
							}
							// Chat bubbles use a shorter minimum of 10 seconds.
							if (gameManager.chatBubbleTimer >= Time.time + 10)
							{
							}
							else
							{
								gameManager.chatBubbleTimer = Time.time + 10;
							}
							// The volume is half the slider value, so a restored slider of 0.8
							// gives 0.4.
							gameManager.music.volume = gameManager.musicVolumeSlider.sliderValue * 0.5f;
							// Boolean flags follow the same positional layout as the ints and
							// floats.
							gameManager.metalDetectorUnlocked = gameManager.economyBoolData[0];
							gameManager.superExecutionEventUnlocked = gameManager.economyBoolData[1];
							gameManager.hiredCousin = gameManager.economyBoolData[2];
							gameManager.governatorUnlocked = gameManager.economyBoolData[3];
							gameManager.executionEventSuccessful = gameManager.economyBoolData[4];
							gameManager.activeEventInProgress = gameManager.economyBoolData[5];
							gameManager.floorLevelingUnlocked = gameManager.economyBoolData[6];
							gameManager.wrongfulParoleDenial = gameManager.economyBoolData[7];
							gameManager.usedMedics = gameManager.economyBoolData[8];
							gameManager.purchasedWardensQuarters = gameManager.economyBoolData[9];
							gameManager.tutorialDisabled = gameManager.economyBoolData[10];
							gameManager.custodyTutorialComplete = gameManager.economyBoolData[11];
							gameManager.starsTutorialComplete = gameManager.economyBoolData[12];
							gameManager.introTutorialComplete = gameManager.economyBoolData[13];
							gameManager.moveFloorTutorialComplete = gameManager.economyBoolData[14];
							gameManager.electricChairTutorialComplete = gameManager.economyBoolData[15];
							gameManager.searchTutorialComplete = gameManager.economyBoolData[16];
							gameManager.prisonerAffinityTutorialComplete = gameManager.economyBoolData[17];
							gameManager.leaderTutorialComplete = gameManager.economyBoolData[18];
							gameManager.lastDeniedExecution = gameManager.economyStringData[0];
							gameManager.chatBubblePrisonerName = gameManager.economyStringData[1];
							Debug.Log("completeEventTimer is " + gameManager.completeEventTimer);
							// Security cameras are not read from the save. They are unlocked again
							// whenever at least 4 inspectors were killed.
							if (gameManager.numInspectorsKilled >= 4)
							{
								gameManager.securityCamerasUnlocked = true;
							}
							if (gameManager.metalDetectorUnlocked)
							{
								NGUITools.SetActive(gameManager.metalDetector, true);
							}
							// This is an exact float comparison, so superMax is set only when the
							// saved percent is exactly 1. A value such as 0.999 leaves superMax as
							// it was.
							if (gameManager.superMaxPercent == 1)
							{
								gameManager.superMax = true;
							}
							if (gameManager.floorLevelingUnlocked)
							{
								NGUITools.SetActive(gameManager.inspectorPrisonerStrengthBarMin.gameObject, true);
							}
							if (gameManager.purchasedWardensQuarters)
							{
								gameManager.PurchasedWardensQuarters();
							}
							// Each saved skeleton is recreated with a chance of about 0.67, since
							// Random.value must exceed 0.33. Its type is drawn from 0, 1 or 2,
							// because the int form of Random.Range excludes its upper bound. A
							// saved count of 9 yields about 6 skeletons on average.
							i = 0;
							while (i < skeletonCount)
							{
								if (UnityEngine.Random.value > 0.33f)
								{
									gameManager.CreateSkeleton((PrisonerType)UnityEngine.Random.Range(0, 3));
								}
								i++;
							}
							gameManager.UpdateMoney(0f);
							gameManager.UpdateBux(0);
						}
						else
						{
							// Ends the enumerator at once. _state is not changed, so a further
							// MoveNext call would run this first step again.
							gameManager.loadSuccessful = false;
							Debug.Log("No save file found.");
							result = false;
							break;
						}
						// Entries 0 and 1 of the floor list are not added. A list of 5 names calls
						// AddFloor for entries 2, 3 and 4, and a list of 2 or fewer adds nothing.
						if (PlayerPrefs.HasKey("Floors"))
						{
							Debug.Log("Loading floors...");
							gameManager.saveDataFloors = PlayerPrefs.GetStringList("Floors");
							if (gameManager.saveDataFloors.Count > 2)
							{
								i = 2;
								while (i < gameManager.saveDataFloors.Count)
								{
									gameManager.AddFloor(gameManager.saveDataFloors[i]);
									i++;
								}
							}
							// The loop starts at index 1 and indexes floor with the same i. So
							// floor needs an entry for every saved index, and the last-searched
							// list must be at least as long as the prisoner time list.
							gameManager.saveDataFloorPrisonerTime = PlayerPrefs.GetIntList("FloorPrisonerTime");
							gameManager.saveDataFloorLastSearched = PlayerPrefs.GetFloatList("FloorLastSearched");
							i = 1;
							while (i < gameManager.saveDataFloorPrisonerTime.Count)
							{
								gameManager.floor[i].prisonerTime = gameManager.saveDataFloorPrisonerTime[i];
								gameManager.floor[i].lastSearched = gameManager.saveDataFloorLastSearched[i];
								i++;
							}
							// Rare contraband flags are read only when floor data was saved.
							gameManager.rareContrabandData = PlayerPrefs.GetBoolList("RareContrabandFound");
						}
						if (PlayerPrefs.HasKey("Upgrades_onSale"))
						{
							Debug.Log("Loading upgrades...");
							gameManager.upgradeData_onSale = PlayerPrefs.GetBoolList("Upgrades_onSale");
							gameManager.upgradeData_numUpgrades = PlayerPrefs.GetIntList("Upgrades_numUpgrades");
							gameManager.upgradeData_numUpgradesApplied = PlayerPrefs.GetIntList("Upgrades_numUpgradesApplied");
							i = 0;
							// Every upgrade in data.upgrades is restored by position, so the three
							// lists need at least data.upgrades.Length entries. numTotalUpgrades
							// is added to rather than reset, summing numUpgrades over all upgrades
							// on top of its current value. An upgrade on sale has its price
							// halved, so 400 becomes 200.
							while (i < gameManager.data.upgrades.Length)
							{
								gameManager.data.upgrades[i].onSale = gameManager.upgradeData_onSale[i];
								gameManager.data.upgrades[i].numUpgrades = gameManager.upgradeData_numUpgrades[i];
								gameManager.data.upgrades[i].numUpgradesApplied = gameManager.upgradeData_numUpgradesApplied[i];
								gameManager.numTotalUpgrades = gameManager.numTotalUpgrades + gameManager.data.upgrades[i].numUpgrades;
								if (gameManager.data.upgrades[i].onSale)
								{
									gameManager.data.upgrades[i].price = gameManager.data.upgrades[i].price * 0.5f;
								}
								i++;
							}
							// Runs once, after every upgrade's counts are in place.
							gameManager.UpdateUpgradeApplicability();
						}
						// Station equipment lists are only stored in this step; each station's
						// Load is called in step 2.
						if (PlayerPrefs.HasKey("Cell_isIsolation"))
						{
							gameManager.cellData_isIsolation = PlayerPrefs.GetBoolList("Cell_isIsolation");
							gameManager.cellData_hasPillows = PlayerPrefs.GetBoolList("Cell_hasPillows");
							gameManager.cellData_hasRadio = PlayerPrefs.GetBoolList("Cell_hasRadio");
							gameManager.cellData_hasWindow = PlayerPrefs.GetBoolList("Cell_hasWindow");
							gameManager.cellData_hasSecurityCamera = PlayerPrefs.GetBoolList("Cell_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("WorkBench_hasPowerTools"))
						{
							gameManager.workBenchData_hasPowerTools = PlayerPrefs.GetBoolList("WorkBench_hasPowerTools");
							gameManager.workBenchData_hasIndPowerTools = PlayerPrefs.GetBoolList("WorkBench_hasIndPowerTools");
							gameManager.workBenchData_hasSecurityCamera = PlayerPrefs.GetBoolList("WorkBench_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("WeightBench_hasBroFlex1"))
						{
							gameManager.weightBenchData_hasBroFlex1 = PlayerPrefs.GetBoolList("WeightBench_hasBroFlex1");
							gameManager.weightBenchData_hasBroFlex2 = PlayerPrefs.GetBoolList("WeightBench_hasBroFlex2");
							gameManager.weightBenchData_hasSecurityCamera = PlayerPrefs.GetBoolList("WeightBench_hasSecurityCamera");
						}
						if (PlayerPrefs.HasKey("InfirmaryBed_hasMedTech1"))
						{
							gameManager.infirmaryBedData_hasMedTech1 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech1");
							gameManager.infirmaryBedData_hasMedTech2 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech2");
							gameManager.infirmaryBedData_hasMedTech3 = PlayerPrefs.GetBoolList("InfirmaryBed_hasMedTech3");
							gameManager.infirmaryBedData_hasSecurityCamera = PlayerPrefs.GetBoolList("InfirmaryBed_hasSecurityCamera");
						}
						// The prisoner ID list gates all the prisoner lists. One prisoner is
						// spawned per saved ID, with true as the argument, and their Load(i) calls
						// follow in step 2.
						if (PlayerPrefs.HasKey("PrisonerID"))
						{
							gameManager.prisonerData_moveSpeed = PlayerPrefs.GetFloatList("PrisonerSpeed");
							gameManager.prisonerData_maxMoveSpeed = PlayerPrefs.GetFloatList("PrisonerMaxSpeed");
							gameManager.prisonerData_health = PlayerPrefs.GetFloatList("PrisonerHealth");
							gameManager.prisonerData_maxHealth = PlayerPrefs.GetFloatList("PrisonerMaxHealth");
							gameManager.prisonerData_energy = PlayerPrefs.GetFloatList("PrisonerEnergy");
							gameManager.prisonerData_maxEnergy = PlayerPrefs.GetFloatList("PrisonerMaxEnergy");
							gameManager.prisonerData_strength = PlayerPrefs.GetFloatList("PrisonerStrength");
							gameManager.prisonerData_maxStrength = PlayerPrefs.GetFloatList("PrisonerMaxStrength");
							gameManager.prisonerData_conduct = PlayerPrefs.GetFloatList("PrisonerConduct");
							gameManager.prisonerData_maxConduct = PlayerPrefs.GetFloatList("PrisonerMaxConduct");
							gameManager.prisonerData_extraWeapon = PlayerPrefs.GetStringList("PrisonerWeapon");
							gameManager.prisonerData_isCelebrity = PlayerPrefs.GetBoolList("Prisoner_isCeleb");
							gameManager.prisonerData_positionX = PlayerPrefs.GetFloatList("PrisonerPositionX");
							gameManager.prisonerData_positionY = PlayerPrefs.GetFloatList("PrisonerPositionY");
							gameManager.prisonerData_positionZ = PlayerPrefs.GetFloatList("PrisonerPositionZ");
							gameManager.prisonerData_waypointX = PlayerPrefs.GetFloatList("PrisonerWaypointX");
							gameManager.prisonerData_waypointY = PlayerPrefs.GetFloatList("PrisonerWaypointY");
							gameManager.prisonerData_waypointZ = PlayerPrefs.GetFloatList("PrisonerWaypointZ");
							gameManager.prisonerData_locationFloor = PlayerPrefs.GetIntList("PrisonerLocationFloor");
							gameManager.prisonerData_locationStairs = PlayerPrefs.GetIntList("PrisonerLocationStairs");
							gameManager.prisonerData_inCustody = PlayerPrefs.GetBoolList("Prisoner_inCustody");
							gameManager.prisonerData_atStation = PlayerPrefs.GetBoolList("Prisoner_atStation");
							gameManager.prisonerData_inCell = PlayerPrefs.GetBoolList("Prisoner_inCell");
							gameManager.prisonerData_atWorkBench = PlayerPrefs.GetBoolList("Prisoner_atWorkBench");
							gameManager.prisonerData_atWeightBench = PlayerPrefs.GetBoolList("Prisoner_atWeightBench");
							gameManager.prisonerData_atInfirmaryBed = PlayerPrefs.GetBoolList("Prisoner_atInfirmaryBed");
							gameManager.prisonerData_atElectricChair = PlayerPrefs.GetBoolList("Prisoner_atElectricChair");
							gameManager.prisonerData_haveRoutine = PlayerPrefs.GetBoolList("Prisoner_haveRoutine");
							gameManager.prisonerData_usingRoutine = PlayerPrefs.GetBoolList("Prisoner_usingRoutine");
							gameManager.prisonerData_usedGymThisMilestone = PlayerPrefs.GetBoolList("Prisoner_usedGymThisMilestone");
							gameManager.prisonerData_usedShopThisMilestone = PlayerPrefs.GetBoolList("Prisoner_usedShopThisMilestone");
							gameManager.prisonerData_station = PlayerPrefs.GetIntList("Prisoner_station");
							gameManager.prisonerData_cell = PlayerPrefs.GetIntList("Prisoner_cell");
							gameManager.prisonerData_workBench = PlayerPrefs.GetIntList("Prisoner_workBench");
							gameManager.prisonerData_prisonTime = PlayerPrefs.GetFloatList("Prisoner_prisonTime");
							gameManager.prisonerData_numInstigations = PlayerPrefs.GetIntList("Prisoner_numInstigations");
							gameManager.prisonerData_numMurders = PlayerPrefs.GetIntList("Prisoner_numMurders");
							gameManager.prisonerData_paroled = PlayerPrefs.GetBoolList("Prisoner_paroled");
							gameManager.prisonerData_onParoleRequestList = PlayerPrefs.GetBoolList("Prisoner_onParoleRequestList");
							gameManager.prisonerData_onParoleRequestHistoryList = PlayerPrefs.GetBoolList("Prisoner_onParoleRequestHistoryList");
							gameManager.prisonerData_minStrengthPercent = PlayerPrefs.GetFloatList("PrisonerMinStrengthPercent");
							gameManager.prisonerData_ID = PlayerPrefs.GetIntList("PrisonerID");
							gameManager.prisonerData_type = PlayerPrefs.GetIntList("PrisonerType");
							gameManager.prisonerData_color = PlayerPrefs.GetIntList("PrisonerColor");
							gameManager.prisonerData_chatBubbleMessageIndex = PlayerPrefs.GetIntList("PrisonerMessageIndex");
							gameManager.prisonerData_leadership = PlayerPrefs.GetFloatList("PrisonerLeadership");
							gameManager.prisonerData_isLeader = PlayerPrefs.GetBoolList("Prisoner_isLeader");
							gameManager.prisonerData_number = PlayerPrefs.GetIntList("PrisonerNumber");
							gameManager.prisonerData_isHostile = PlayerPrefs.GetBoolList("Prisoner_isHostile");
							Debug.Log("Loading " + gameManager.prisonerData_ID.Count + " prisoners...");
							i = 0;
							while (i < gameManager.prisonerData_ID.Count)
							{
								gameManager.SpawnPrisoner(true);
								i++;
							}
						}
						// Cleared before refilling so that running the load again does not
						// duplicate hire entries.
						gameManager.prisonersForHire.Clear();
						if (PlayerPrefs.HasKey("PrisonerHireID"))
						{
							Debug.Log("Loading prisoners for hire...");
							gameManager.prisonerHireData_moveSpeedBase = PlayerPrefs.GetFloatList("PrisonerHireSpeed");
							gameManager.prisonerHireData_moveSpeedModifier = PlayerPrefs.GetFloatList("PrisonerHireSpeedMod");
							gameManager.prisonerHireData_healthBase = PlayerPrefs.GetFloatList("PrisonerHireHealth");
							gameManager.prisonerHireData_healthModifier = PlayerPrefs.GetFloatList("PrisonerHireHealthMod");
							gameManager.prisonerHireData_energyBase = PlayerPrefs.GetFloatList("PrisonerHireEnergy");
							gameManager.prisonerHireData_energyModifier = PlayerPrefs.GetFloatList("PrisonerHireEnergyMod");
							gameManager.prisonerHireData_strengthBase = PlayerPrefs.GetFloatList("PrisonerHireStrength");
							gameManager.prisonerHireData_strengthModifier = PlayerPrefs.GetFloatList("PrisonerHireStrengthMod");
							gameManager.prisonerHireData_conductBase = PlayerPrefs.GetFloatList("PrisonerHireConduct");
							gameManager.prisonerHireData_conductModifier = PlayerPrefs.GetFloatList("PrisonerHireConductMod");
							gameManager.prisonerHireData_extraWeapon = PlayerPrefs.GetStringList("PrisonerHireWeapon");
							gameManager.prisonerHireData_isCelebrity = PlayerPrefs.GetBoolList("PrisonerHire_isCeleb");
							gameManager.prisonerHireData_ID = PlayerPrefs.GetIntList("PrisonerHireID");
							gameManager.prisonerHireData_type = PlayerPrefs.GetIntList("PrisonerHireType");
							i = 0;
							// Hire entries are built from parallel lists by index, so no list may
							// be shorter than the ID list. The name, crime and parole remarks come
							// from text keys built from the ID, for example PRISONER_NAME_
							// followed by the ID.
							while (i < gameManager.prisonerHireData_ID.Count)
							{
								PrisonerClass prisonerClass = default(PrisonerClass);
								prisonerClass.ID = gameManager.prisonerHireData_ID[i];
								prisonerClass.prisonerType = (PrisonerType)gameManager.prisonerHireData_type[i];
								prisonerClass.inmateName = gameManager.data.textManager.GetText("PRISONER_NAME_" + prisonerClass.ID);
								prisonerClass.moveSpeedBase = gameManager.prisonerHireData_moveSpeedBase[i];
								prisonerClass.moveSpeedModifier = gameManager.prisonerHireData_moveSpeedModifier[i];
								prisonerClass.healthBase = gameManager.prisonerHireData_healthBase[i];
								prisonerClass.healthModifier = gameManager.prisonerHireData_healthModifier[i];
								prisonerClass.energyBase = gameManager.prisonerHireData_energyBase[i];
								prisonerClass.energyModifier = gameManager.prisonerHireData_energyModifier[i];
								prisonerClass.strengthBase = gameManager.prisonerHireData_strengthBase[i];
								prisonerClass.strengthModifier = gameManager.prisonerHireData_strengthModifier[i];
								prisonerClass.conductBase = gameManager.prisonerHireData_conductBase[i];
								prisonerClass.conductModifier = gameManager.prisonerHireData_conductModifier[i];
								// As with guards, Enum.Parse throws if the saved string is not a
								// WeaponType name.
								prisonerClass.extraWeapon = (WeaponType)Enum.Parse(typeof(WeaponType), gameManager.prisonerHireData_extraWeapon[i]);
								prisonerClass.isCelebrity = gameManager.prisonerHireData_isCelebrity[i];
								prisonerClass.crime = gameManager.data.textManager.GetText("PRISONER_CRIME_" + prisonerClass.ID);
								prisonerClass.paroleRemarkGrant = gameManager.data.textManager.GetText("PRISONER_PAROLEGRANT_" + prisonerClass.ID);
								prisonerClass.paroleRemarkDeny = gameManager.data.textManager.GetText("PRISONER_PAROLEDENY_" + prisonerClass.ID);
								gameManager.prisonersForHire.Add(prisonerClass);
								i++;
							}
						}
						// Pool cursors and pool orders are read whether or not any prisoner data
						// was found.
						gameManager.prisonerCommonIndex = PlayerPrefs.GetInt("PrisonerCommonIndex");
						gameManager.prisonerIndex = PlayerPrefs.GetInt("PrisonerIndex");
						gameManager.prisonerBadassIndex = PlayerPrefs.GetInt("PrisonerBadassIndex");
						gameManager.commonPrisonerDatabase = PlayerPrefs.GetIntList("CommonPrisonerDatabase");
						gameManager.prisonerDatabase = PlayerPrefs.GetIntList("PrisonerDatabase");
						gameManager.badassPrisonerDatabase = PlayerPrefs.GetIntList("BadassPrisonerDatabase");
						gameManager.chatBubbleData = PlayerPrefs.GetIntList("ChatBubbleData");
						// The pool order is rebuilt from saved IDs. The chat bubble entries are
						// read from chatBubbleData in fixed blocks: common prisoners from 0,
						// regular prisoners at i + 35, and badass prisoners at i + 47. These
						// offsets must match the save layout.
						// The types are read from a copy taken before the loop rewrites the array.
						CommonPrisonerClass[] commonPrisoners = (CommonPrisonerClass[])gameManager.data.commonPrisoners.Clone();
						i = 0;
						while (i < gameManager.commonPrisonerDatabase.Count)
						{
							gameManager.data.commonPrisoners[i].ID = gameManager.commonPrisonerDatabase[i];
							// The saved ID doubles as an index into the copy, so every saved ID
							// must be a valid position in the array as it was before this loop.
							// For example, saved ID 4 in slot 0 gives slot 0 the type that
							// position 4 had.
							gameManager.data.commonPrisoners[i].prisonerType = commonPrisoners[gameManager.commonPrisonerDatabase[i]].prisonerType;
							gameManager.data.commonPrisoners[i].inmateName = gameManager.data.textManager.GetText("PRISONER_NAME_" + gameManager.commonPrisonerDatabase[i]);
							gameManager.data.commonPrisoners[i].crime = gameManager.data.textManager.GetText("PRISONER_CRIME_" + gameManager.commonPrisonerDatabase[i]);
							gameManager.data.commonPrisoners[i].paroleRemarkGrant = gameManager.data.textManager.GetText("PRISONER_PAROLEGRANT_" + gameManager.commonPrisonerDatabase[i]);
							gameManager.data.commonPrisoners[i].paroleRemarkDeny = gameManager.data.textManager.GetText("PRISONER_PAROLEDENY_" + gameManager.commonPrisonerDatabase[i]);
							// Common prisoners take their chat bubble indices from the start of
							// chatBubbleData, one per slot.
							gameManager.data.commonPrisoners[i].chatBubbleIndex = gameManager.chatBubbleData[i];
							i++;
						}
						i = 1;
						// Reorders data.prisoners the same way as the guards. When IDs are unique,
						// slot i ends up holding the prisoner whose ID is prisonerDatabase[i], and
						// slot 0 is never searched or moved. The chat bubble index is then set on
						// the entry now in slot i, so saved entry 1 reads chatBubbleData[36].
						while (i < gameManager.prisonerDatabase.Count)
						{
							j = 1;
							while (j < gameManager.data.prisoners.Length)
							{
								if (gameManager.prisonerDatabase[i] == gameManager.data.prisoners[j].ID)
								{
									swappedPrisoner = gameManager.data.prisoners[i];
									gameManager.data.prisoners[i] = gameManager.data.prisoners[j];
									gameManager.data.prisoners[j] = swappedPrisoner;
								}
								j++;
							}
							gameManager.data.prisoners[i].chatBubbleIndex = gameManager.chatBubbleData[i + 35];
							i++;
						}
						i = 0;
						// Badass prisoners use the same reordering but start at 0, so slot 0 is
						// included. Saved entry 0 reads chatBubbleData[47].
						while (i < gameManager.badassPrisonerDatabase.Count)
						{
							j = 0;
							while (j < gameManager.data.badassPrisoners.Length)
							{
								if (gameManager.badassPrisonerDatabase[i] == gameManager.data.badassPrisoners[j].ID)
								{
									swappedPrisoner = gameManager.data.badassPrisoners[i];
									gameManager.data.badassPrisoners[i] = gameManager.data.badassPrisoners[j];
									gameManager.data.badassPrisoners[j] = swappedPrisoner;
								}
								j++;
							}
							gameManager.data.badassPrisoners[i].chatBubbleIndex = gameManager.chatBubbleData[i + 47];
							i++;
						}
						// The guard ID list gates all the guard lists. One guard is spawned per
						// saved ID, and their Load calls follow in step 2.
						if (PlayerPrefs.HasKey("GuardID"))
						{
							gameManager.guardData_moveSpeed = PlayerPrefs.GetFloatList("GuardSpeed");
							gameManager.guardData_maxMoveSpeed = PlayerPrefs.GetFloatList("GuardMaxSpeed");
							gameManager.guardData_health = PlayerPrefs.GetFloatList("GuardHealth");
							gameManager.guardData_maxHealth = PlayerPrefs.GetFloatList("GuardMaxHealth");
							gameManager.guardData_maxStrength = PlayerPrefs.GetFloatList("GuardMaxStrength");
							gameManager.guardData_salary = PlayerPrefs.GetFloatList("GuardSalary");
							gameManager.guardData_extraWeapon = PlayerPrefs.GetStringList("GuardWeapon");
							gameManager.guardData_positionX = PlayerPrefs.GetFloatList("GuardPositionX");
							gameManager.guardData_positionY = PlayerPrefs.GetFloatList("GuardPositionY");
							gameManager.guardData_positionZ = PlayerPrefs.GetFloatList("GuardPositionZ");
							gameManager.guardData_locationFloor = PlayerPrefs.GetIntList("GuardLocationFloor");
							gameManager.guardData_locationStairs = PlayerPrefs.GetIntList("GuardLocationStairs");
							gameManager.guardData_atInfirmaryBed = PlayerPrefs.GetBoolList("Guard_atInfirmaryBed");
							gameManager.guardData_station = PlayerPrefs.GetIntList("Guard_station");
							gameManager.guardData_hasKevlar = PlayerPrefs.GetBoolList("Guard_hasKevlar");
							gameManager.guardData_governorState = PlayerPrefs.GetIntList("Guard_governorState");
							gameManager.guardData_ID = PlayerPrefs.GetIntList("GuardID");
							gameManager.guardData_prisonTime = PlayerPrefs.GetFloatList("Guard_prisonTime");
							Debug.Log("Loading " + gameManager.guardData_ID.Count + " guards...");
							i = 0;
							while (i < gameManager.guardData_ID.Count)
							{
								gameManager.SpawnGuard(true);
								i++;
							}
						}
						// Hands out a 0.2 second wait and resumes in state 2, where the prisoners
						// and guards spawned above get their Load calls.
						result = Yield(2, new WaitForSeconds(0.2f));
						break;
				}
				return result;
			}
		}
	}
}
