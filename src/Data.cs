/*
 * Holds the game's fixed content tables and fills them in place when the component starts:
 * prisoner and guard rosters, milestone bonuses, events, shop upgrades and contraband rewards,
 * along with the localized message strings. Awake builds a TextManager from the device's system
 * language and fills the upgrade table. Start then fills prisoners, guards, milestones and events
 * before loading the remaining UI text, so every lookup that needs textManager runs after it
 * exists. Most display text comes from textManager.GetText with string keys, many built by
 * appending an index or ID to a prefix, while some labels and descriptions are plain literals.
 * Array elements are written field by field and never created here, so each array must already
 * hold enough entries for every index written.
 */
using UnityEngine;

[System.Serializable]
public class Data : MonoBehaviour
{
	/// <summary>
	/// Filled by InitializePrisonerData. The text loop follows the array's actual length, but the
	/// type assignments use fixed indices 0 to 35, so fewer than 36 entries throws
	/// IndexOutOfRangeException. Each entry's ID equals its index.
	/// </summary>
	public CommonPrisonerClass[] commonPrisoners = new CommonPrisonerClass[36];
	/// <summary>
	/// Slot 0 is a template named "Default" that gets stats only, with no ID, type or text keys
	/// set. Slots 1 to 11 get IDs 101 to 111, and their text keys are built from those IDs. Every
	/// slot is written by fixed index, so all 12 must exist.
	/// </summary>
	public PrisonerClass[] prisoners = new PrisonerClass[12];
	/// <summary>
	/// Second fixed roster with IDs 200 to 211 in slots 0 to 11. It is filled the same way as
	/// prisoners, one explicit block per slot.
	/// </summary>
	public PrisonerClass[] badassPrisoners = new PrisonerClass[12];

	/// <summary>
	/// Loop-filled by InitializeGuardData with name, resume and an ID equal to the index, 0 to 22
	/// at the declared size. No stats or salary are set for these entries here.
	/// </summary>
	public CommonGuardClass[] commonGuards = new CommonGuardClass[23];
	/// <summary>
	/// Slot 0 is a "Default" template with salary and stats but no ID or resume. Slots 1 to 13
	/// carry IDs 101 to 113, and the fixed indices up to 13 require at least 14 entries.
	/// </summary>
	public GuardClass[] guards = new GuardClass[14];
	/// <summary>
	/// The four single guards take IDs 201 to 204. These numbers are also used by badassPrisoners,
	/// but guard text is read through GUARD_ keys and prisoner text through PRISONER_ keys, so the
	/// text lookups stay apart.
	/// </summary>
	public GuardClass warden;
	public GuardClass cousin;
	public GuardClass governor;
	public GuardClass governator;

	/// <summary>
	/// Six entries, one per BonusType set in InitializeBonusData, each with a flat reward and a
	/// rewardModifier. All six slots are written by fixed index.
	/// </summary>
	public BonusClass[] milestones = new BonusClass[6];

	/// <summary>
	/// Filled in Awake rather than Start, so it is complete before any Start method in the scene
	/// runs. Fifteen blocks fill slots 0 to 14 exactly.
	/// </summary>
	public ItemClass[] upgrades = new ItemClass[15];

	/// <summary>
	/// Indexed by position, not looked up by type. InitializeEventData puts Celebrity at slot 0 and
	/// Execution at slot 6.
	/// </summary>
	public EventClass[] events = new EventClass[7];
	/// <summary>
	/// eventWardenName receives the EVENT_GOVERNOR_NAME text and eventWardenName2 the
	/// EVENT_GOVERNATOR_NAME text.
	/// </summary>
	public string eventWardenName, eventWardenName2;
	/// <summary>
	/// Event, parole, super-max and governor-visit messages. Most are filled in
	/// InitializeEventData, but the four paroleText Grant/Deny Good/Bad strings are set in
	/// InitializePrisonerData. Each holds whatever GetText returns for its key.
	/// </summary>
	public string 	eventCelebrityText, eventCelebrityTextPassed, eventCelebrityTextFailed,
	eventInspectionText, eventInspectionTextPassed, 
	eventInspectionTextDead1, eventInspectionTextDead2, eventInspectionTextDead3, eventInspectionTextDead4, eventInspectionTextDead5,
	eventInspectionTextFailed,
	eventCrowdedText, eventBadassText, eventTradeText, eventFreeText,
	superMaxTextGrantedInitial, superMaxTextGranted, superMaxTextDenied,
	paroleTextGrantGood, paroleTextGrantBad, paroleTextDenyGood, paroleTextDenyBad, paroleRequestsNoneText, paroleRequestsNoWQText,
	govVisitText10Paroles, govVisitTextWrongVerdict, govVisitTextCousinJob, govVisitTextCousinDead, govVisitTextGovDead,
	eventExecutionTextBefore1, eventExecutionTextBefore2, eventExecutionTextBefore2Gov, eventExecutionTextAfterPass, eventExecutionTextAfterFail;

	//UI
	public string confirmFireGuardText, confirmStartNewGameText, confirmFlagNoSaveText;
	/// <summary>
	/// Filled from SEARCH_CONFIRM_0 to SEARCH_CONFIRM_2 by a loop in Start. The number of keys read
	/// follows the array length.
	/// </summary>
	public string[] confirmSearchText = new string[3];
	/// <summary>
	/// Loaded in Start from DEAD_WARDEN, DEAD_GOVERNOR and DEAD_GOVERNOR_REPEAT, so first and
	/// repeat governor deaths have separate messages.
	/// </summary>
	public string deadWardenText, firstDeadGovernorText, repeatDeadGovernorText;
	public string buildWardensQuartersMessage, lastFloorMessage, lastFloorMessage2;
	/// <summary>
	/// Loaded in Start from the FLOOR_UPGRADE_ keys. The shop text is read before the cells text,
	/// but the order has no effect because each lookup is independent.
	/// </summary>
	public string floorUpgradeCellsText, floorUpgradeShopText, floorUpgradeGymText, floorUpgradeInfirmaryText;
	public string restoreTransactionsCompleteText, restoreTransactionsFailedText;
	/// <summary>
	/// Start loads both platform authentication messages whatever platform the build runs on.
	/// </summary>
	public string failedGameCenterAuthText, failedGooglePlayAuthText;
	public string failedAttemptProductPurchase, failedProductPurchase, waitMessage, connectionFailedMessage;
	/// <summary>
	/// unlockPlaqueBase, the four unlockPlaque entries and unlockPlaqueReward are loaded together
	/// in Start.
	/// </summary>
	public string unlockPlaqueBase, unlockPlaqueReward;
	/// <summary>
	/// Written at indices 0 to 3 explicitly rather than by loop, so it needs at least four entries.
	/// </summary>
	public string[] unlockPlaque = new string[4];

	/// <summary>
	/// Start fills TUTORIAL_0 through TUTORIAL_41 at the declared size of 42, one key per slot. For
	/// example, slot 7 reads TUTORIAL_7.
	/// </summary>
	public string[] tutorialText = new string[42];
	public string confirmDisableTutorialText;

	//Missions
	public string[] missionText = new string[8];

	//Contraband
	public string[] contrabandItemCommon = new string[30];
	/// <summary>
	/// Parallel to contrabandItemCommon: reward i belongs to the item named by CONTRABAND_COMMON_i.
	/// Both arrays are written for indices 0 to 29 in Start.
	/// </summary>
	public int[] contrabandRewardCommon = new int[30];
	public string[] contrabandItemRare = new string[20];
	/// <summary>
	/// Parallel to contrabandItemRare: reward i pairs with CONTRABAND_RARE_i for indices 0 to 19.
	/// </summary>
	public int[] contrabandRewardRare = new int[20];

	/// <summary>
	/// Created in Awake and used by every Initialize method and by Start. None of them can run
	/// before Awake has assigned it without a null reference.
	/// </summary>
	public TextManager textManager;

	/// <summary>
	/// Unity calls Awake before this component's Start, so creating textManager here ensures that
	/// every GetText call in Start has a manager. Declared virtual, so a derived component that
	/// overrides it must still create textManager before anything calls GetText.
	/// </summary>
	public virtual void Awake()
	{
		// Application.systemLanguage.ToString() yields the enum member's name, for example
		// "French", and that string is what TextManager is built with.
		textManager = new TextManager (Application.systemLanguage.ToString());
		// Logs the language as the constructed TextManager reports it.
		Debug.Log ("Language set to: " + textManager.language);
		
		// Must stay after the textManager assignment, because every upgrade label is looked up
		// through it.
		InitializeUpgradeData ();
	}

	/// <summary>
	/// Fills the remaining tables in a fixed order, then loads UI, tutorial, mission, search and
	/// contraband text. Unity sets no order between different components' Start methods unless a
	/// script execution order is configured, so another component that reads prisoners, guards,
	/// milestones or events in its own Start may run before this has filled them.
	/// </summary>
	public virtual void Start()
	{
		// The prisoner and guard methods only read textManager and write their own fields, so
		// neither depends on the other or on the milestone and event steps that follow.
		InitializePrisonerData();
		InitializeGuardData(); 

		InitializeBonusData();
		InitializeEventData();

		// From here on, each message field is looked up once; the values do not follow a language
		// change made later.
		confirmFireGuardText = textManager.GetText ("CONFIRM_FIRE_GUARD");
		confirmStartNewGameText = textManager.GetText ("CONFIRM_START_NEW_GAME");
		// A literal rather than a GetText lookup, so this prompt reads the same whatever the
		// system language.
		confirmFlagNoSaveText = "Are you sure you want to wipe and prevent any new save data?";
		deadWardenText = textManager.GetText ("DEAD_WARDEN");
		firstDeadGovernorText = textManager.GetText ("DEAD_GOVERNOR");
		repeatDeadGovernorText = textManager.GetText ("DEAD_GOVERNOR_REPEAT");

		buildWardensQuartersMessage = textManager.GetText ("BUILD_WARDENS_QUARTERS");
		lastFloorMessage = textManager.GetText ("BUILT_LAST_FLOOR");
		lastFloorMessage2 = textManager.GetText ("BUILT_LAST_FLOOR_2");
		// The base text, four plaque texts and reward text are read by separate keys.
		// UNLOCK_PLAQUE_0 to _3 are listed explicitly rather than looped.
		unlockPlaqueBase = textManager.GetText ("UNLOCK_PLAQUE");
		unlockPlaque[0] = textManager.GetText ("UNLOCK_PLAQUE_0");
		unlockPlaque[1] = textManager.GetText ("UNLOCK_PLAQUE_1");
		unlockPlaque[2] = textManager.GetText ("UNLOCK_PLAQUE_2");
		unlockPlaque[3] = textManager.GetText ("UNLOCK_PLAQUE_3");
		unlockPlaqueReward = textManager.GetText ("UNLOCK_PLAQUE_REWARD");
		floorUpgradeShopText = textManager.GetText ("FLOOR_UPGRADE_SHOP");
		floorUpgradeCellsText = textManager.GetText ("FLOOR_UPGRADE_CELLS");
		floorUpgradeGymText = textManager.GetText("FLOOR_UPGRADE_GYM");
		floorUpgradeInfirmaryText = textManager.GetText("FLOOR_UPGRADE_INFIRMARY");
		
		// Purchase-restore results are loaded as a pair, one for completion and one for failure.
		restoreTransactionsCompleteText = textManager.GetText ("RESTORE_TRANSACTIONS_COMPLETE");
		restoreTransactionsFailedText = textManager.GetText ("RESTORE_TRANSACTIONS_FAILED");

		failedGameCenterAuthText = textManager.GetText ("GAMECENTER_AUTHENTICATION_FAILED");
		failedGooglePlayAuthText = textManager.GetText ("GOOGLEPLAY_AUTHENTICATION_FAILED");
		// Two separate purchase-failure messages come from PRODUCT_PURCHASE_ATTEMPT_FAILED and
		// PRODUCT_PURCHASE_FAILED. The wait and connection-failure texts follow.
		failedAttemptProductPurchase = textManager.GetText ("PRODUCT_PURCHASE_ATTEMPT_FAILED");
		failedProductPurchase = textManager.GetText ("PRODUCT_PURCHASE_FAILED");
		waitMessage = textManager.GetText ("PRODUCT_PLEASE_WAIT");
		connectionFailedMessage = textManager.GetText("CONNECTION_FAILED");

		// The tutorial confirmation prompt comes from TUTORIAL_CONFIRM, whose key has no number,
		// so the loop below never overwrites it.
		confirmDisableTutorialText = textManager.GetText("TUTORIAL_CONFIRM");
		for (int i = 0; i < tutorialText.Length; i++)
			tutorialText [i] = textManager.GetText ("TUTORIAL_" + i.ToString());

		// Reads MISSION_0 to MISSION_7 at the declared length of 8.
		for (int i = 0; i < missionText.Length; i++)
			missionText [i] = textManager.GetText ("MISSION_" + i.ToString());

		for (int i = 0; i < confirmSearchText.Length; i++)
			confirmSearchText [i] = textManager.GetText ("SEARCH_CONFIRM_" + i.ToString());

		// Item names are loaded by loops over the array lengths, while the rewards below are
		// written by fixed index. If a name array is resized, its reward array and the assignments
		// below must change with it so that every name keeps a reward.
		for (int i = 0; i < contrabandItemCommon.Length; i++)
			contrabandItemCommon [i] = textManager.GetText ("CONTRABAND_COMMON_" + i.ToString());
		for (int i = 0; i < contrabandItemRare.Length; i++)
			contrabandItemRare [i] = textManager.GetText ("CONTRABAND_RARE_" + i.ToString());

		// Common rewards range from 200 at index 19 to 2500 at index 0. For example, the item from
		// CONTRABAND_COMMON_15 pairs with 1600.
		contrabandRewardCommon[0] = 2500;
		contrabandRewardCommon[1] = 1000;
		contrabandRewardCommon[2] = 1200;
		contrabandRewardCommon[3] = 800;
		contrabandRewardCommon[4] = 700;
		contrabandRewardCommon[5] = 1100;
		contrabandRewardCommon[6] = 500;
		contrabandRewardCommon[7] = 1300;
		contrabandRewardCommon[8] = 1000;
		contrabandRewardCommon[9] = 900;
		contrabandRewardCommon[10] = 1100;
		contrabandRewardCommon[11] = 1200;
		contrabandRewardCommon[12] = 600;
		contrabandRewardCommon[13] = 1000;
		contrabandRewardCommon[14] = 1400;
		contrabandRewardCommon[15] = 1600;
		contrabandRewardCommon[16] = 900;
		contrabandRewardCommon[17] = 1300;
		contrabandRewardCommon[18] = 500;
		contrabandRewardCommon[19] = 200;
		contrabandRewardCommon[20] = 800;
		contrabandRewardCommon[21] = 1500;
		contrabandRewardCommon[22] = 1000;
		contrabandRewardCommon[23] = 700;
		contrabandRewardCommon[24] = 1300;
		contrabandRewardCommon[25] = 400;
		contrabandRewardCommon[26] = 800;
		contrabandRewardCommon[27] = 1400;
		contrabandRewardCommon[28] = 1200;
		contrabandRewardCommon[29] = 1000;

		// Rare rewards range from 100 at indices 3 and 11 to 25000 at index 1, so a rare item is
		// not always worth more than a common one: rare index 3 pays 100, below the common minimum
		// of 200.
		contrabandRewardRare[0] = 12000;
		contrabandRewardRare[1] = 25000;
		contrabandRewardRare[2] = 11000;
		contrabandRewardRare[3] = 100;
		contrabandRewardRare[4] = 16000;
		contrabandRewardRare[5] = 15000;
		contrabandRewardRare[6] = 4000;
		contrabandRewardRare[7] = 10000;
		contrabandRewardRare[8] = 13000;
		contrabandRewardRare[9] = 6000;
		contrabandRewardRare[10] = 700;
		contrabandRewardRare[11] = 100;
		contrabandRewardRare[12] = 300;
		contrabandRewardRare[13] = 1000;
		contrabandRewardRare[14] = 12000;
		contrabandRewardRare[15] = 700;
		contrabandRewardRare[16] = 12000;
		contrabandRewardRare[17] = 7000;
		contrabandRewardRare[18] = 17000;
		contrabandRewardRare[19] = 8000;
	}

	/// <summary>
	/// Fills three rosters. The common roster gets text and ID in a loop and a type by fixed index.
	/// The named and second rosters get every field by fixed index, each with an ID whose digits
	/// also form its text keys, so PRISONER_NAME_105, PRISONER_CRIME_105 and the two parole keys
	/// ending in 105 all belong to ID 105. Stats come in Base and Modifier pairs for move speed,
	/// health, energy, strength and conduct.
	/// </summary>
	public virtual void InitializePrisonerData()
	{
		// Keys are built from the loop index, so slot 12 reads PRISONER_NAME_12,
		// PRISONER_CRIME_12, PRISONER_PAROLEGRANT_12 and PRISONER_PAROLEDENY_12, and its ID is 12.
		// No stats are set for common prisoners here.
		for(int i = 0; i < commonPrisoners.Length; i++)
		{
			commonPrisoners[i].inmateName = textManager.GetText ("PRISONER_NAME_" + i.ToString());
			commonPrisoners[i].crime = textManager.GetText ("PRISONER_CRIME_" + i.ToString());
			commonPrisoners[i].paroleRemarkGrant = textManager.GetText ("PRISONER_PAROLEGRANT_" + i.ToString());
			commonPrisoners[i].paroleRemarkDeny = textManager.GetText ("PRISONER_PAROLEDENY_" + i.ToString());
			commonPrisoners[i].ID = i;
		}
		// Types are split evenly, with 12 Wily, 12 Tough and 12 Dumpy across the 36 slots in no
		// repeating pattern. A new common prisoner needs an explicit assignment added here.
		commonPrisoners[0].prisonerType = PrisonerType.Wily;
		commonPrisoners[1].prisonerType = PrisonerType.Wily;
		commonPrisoners[2].prisonerType = PrisonerType.Tough;
		commonPrisoners[3].prisonerType = PrisonerType.Wily;
		commonPrisoners[4].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[5].prisonerType = PrisonerType.Tough;
		commonPrisoners[6].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[7].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[8].prisonerType = PrisonerType.Tough;
		commonPrisoners[9].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[10].prisonerType = PrisonerType.Wily;
		commonPrisoners[11].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[12].prisonerType = PrisonerType.Wily;
		commonPrisoners[13].prisonerType = PrisonerType.Tough;
		commonPrisoners[14].prisonerType = PrisonerType.Tough;
		commonPrisoners[15].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[16].prisonerType = PrisonerType.Wily;
		commonPrisoners[17].prisonerType = PrisonerType.Wily;
		commonPrisoners[18].prisonerType = PrisonerType.Tough;
		commonPrisoners[19].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[20].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[21].prisonerType = PrisonerType.Tough;
		commonPrisoners[22].prisonerType = PrisonerType.Wily;
		commonPrisoners[23].prisonerType = PrisonerType.Wily;
		commonPrisoners[24].prisonerType = PrisonerType.Tough;
		commonPrisoners[25].prisonerType = PrisonerType.Tough;
		commonPrisoners[26].prisonerType = PrisonerType.Tough;
		commonPrisoners[27].prisonerType = PrisonerType.Wily;
		commonPrisoners[28].prisonerType = PrisonerType.Wily;
		commonPrisoners[29].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[30].prisonerType = PrisonerType.Tough;
		commonPrisoners[31].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[32].prisonerType = PrisonerType.Dumpy;
		commonPrisoners[33].prisonerType = PrisonerType.Tough;
		commonPrisoners[34].prisonerType = PrisonerType.Wily;
		commonPrisoners[35].prisonerType = PrisonerType.Dumpy;

		// These general parole messages are not tied to any single prisoner; they are loaded here
		// alongside the prisoner data.
		paroleTextGrantGood = textManager.GetText ("PAROLE_GRANT_GOOD");
		paroleTextGrantBad = textManager.GetText ("PAROLE_GRANT_BAD");
		paroleTextDenyGood = textManager.GetText ("PAROLE_DENY_GOOD");
		paroleTextDenyBad = textManager.GetText ("PAROLE_DENY_BAD");


		// Slot 0 gets only a literal name and stats. Its ID, prisonerType, crime and parole
		// remarks keep whatever values they had before this method ran.
		prisoners[0].inmateName = "Default";

		prisoners[0].moveSpeedBase = 95;
		prisoners[0].moveSpeedModifier = 25;
		prisoners[0].healthBase = 100;
		prisoners[0].healthModifier = 25;
		prisoners[0].energyBase = 90;
		prisoners[0].energyModifier = 30;
		prisoners[0].strengthBase = 80;
		prisoners[0].strengthModifier = 20;
		prisoners[0].conductBase = 75;
		prisoners[0].conductModifier = 15;

		// Most prisoners get None. Shiv is given only to IDs 102, 106, 107, 110 and 200.
		prisoners[0].extraWeapon = WeaponType.None;

		// From here each entry follows the same block: name, type, ID, five stat pairs, weapon,
		// then crime and both parole remarks, all keyed on the same ID.
		prisoners[1].inmateName = textManager.GetText ("PRISONER_NAME_101");
		prisoners[1].prisonerType = PrisonerType.Wily;
		prisoners[1].ID = 101;
		prisoners[1].moveSpeedBase = 150;
		prisoners[1].moveSpeedModifier = 25;
		prisoners[1].healthBase = 50;
		prisoners[1].healthModifier = 15;
		prisoners[1].energyBase = 150;
		prisoners[1].energyModifier = 25;
		prisoners[1].strengthBase = 60;
		prisoners[1].strengthModifier = 15;
		prisoners[1].conductBase = 90;
		prisoners[1].conductModifier = 15;
		prisoners[1].extraWeapon = WeaponType.None;
		prisoners[1].crime = textManager.GetText("PRISONER_CRIME_101");
		prisoners[1].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_101");
		prisoners[1].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_101");
		
		prisoners[2].inmateName = textManager.GetText ("PRISONER_NAME_102");
		prisoners[2].prisonerType = PrisonerType.Tough;
		prisoners[2].ID = 102;
		prisoners[2].moveSpeedBase = 90;
		prisoners[2].moveSpeedModifier = 15;
		prisoners[2].healthBase = 80;
		prisoners[2].healthModifier = 25;
		prisoners[2].energyBase = 100;
		prisoners[2].energyModifier = 25;
		prisoners[2].strengthBase = 60;
		prisoners[2].strengthModifier = 15;
		prisoners[2].conductBase = 45;
		prisoners[2].conductModifier = 15;
		prisoners[2].extraWeapon = WeaponType.Shiv;
		prisoners[2].crime = textManager.GetText("PRISONER_CRIME_102");
		prisoners[2].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_102");
		prisoners[2].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_102");

		prisoners[3].inmateName = textManager.GetText ("PRISONER_NAME_103");
		prisoners[3].prisonerType = PrisonerType.Tough;
		prisoners[3].ID = 103;
		prisoners[3].moveSpeedBase = 110;
		prisoners[3].moveSpeedModifier = 25;
		prisoners[3].healthBase = 150;
		prisoners[3].healthModifier = 25;
		prisoners[3].energyBase = 125;
		prisoners[3].energyModifier = 25;
		prisoners[3].strengthBase = 125;
		prisoners[3].strengthModifier = 25;
		prisoners[3].conductBase = 35;
		prisoners[3].conductModifier = 15;
		prisoners[3].extraWeapon = WeaponType.None;
		prisoners[3].crime = textManager.GetText("PRISONER_CRIME_103");
		prisoners[3].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_103");
		prisoners[3].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_103");

		prisoners[4].inmateName = textManager.GetText ("PRISONER_NAME_104");
		prisoners[4].prisonerType = PrisonerType.Tough;
		prisoners[4].ID = 104;
		prisoners[4].moveSpeedBase = 100;
		prisoners[4].moveSpeedModifier = 25;
		prisoners[4].healthBase = 125;
		prisoners[4].healthModifier = 25;
		prisoners[4].energyBase = 125;
		prisoners[4].energyModifier = 25;
		prisoners[4].strengthBase = 175;
		prisoners[4].strengthModifier = 50;
		prisoners[4].conductBase = 65;
		prisoners[4].conductModifier = 15;
		prisoners[4].extraWeapon = WeaponType.None;
		prisoners[4].crime = textManager.GetText("PRISONER_CRIME_104");
		prisoners[4].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_104");
		prisoners[4].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_104");

		prisoners[5].inmateName = textManager.GetText ("PRISONER_NAME_105");
		prisoners[5].prisonerType = PrisonerType.Dumpy;
		prisoners[5].ID = 105;
		prisoners[5].moveSpeedBase = 90;
		prisoners[5].moveSpeedModifier = 25;
		prisoners[5].healthBase = 100;
		prisoners[5].healthModifier = 15;
		prisoners[5].energyBase = 150;
		prisoners[5].energyModifier = 50;
		prisoners[5].strengthBase = 75;
		prisoners[5].strengthModifier = 15;
		prisoners[5].conductBase = 100;
		prisoners[5].conductModifier = 15;
		prisoners[5].extraWeapon = WeaponType.None;
		prisoners[5].crime = textManager.GetText("PRISONER_CRIME_105");
		prisoners[5].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_105");
		prisoners[5].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_105");

		prisoners[6].inmateName = textManager.GetText ("PRISONER_NAME_106");
		prisoners[6].prisonerType = PrisonerType.Wily;
		prisoners[6].ID = 106;
		prisoners[6].moveSpeedBase = 90;
		prisoners[6].moveSpeedModifier = 25;
		prisoners[6].healthBase = 150;
		prisoners[6].healthModifier = 35;
		prisoners[6].energyBase = 100;
		prisoners[6].energyModifier = 50;
		prisoners[6].strengthBase = 85;
		prisoners[6].strengthModifier = 25;
		prisoners[6].conductBase = 80;
		prisoners[6].conductModifier = 25;
		prisoners[6].extraWeapon = WeaponType.Shiv;
		prisoners[6].crime = textManager.GetText("PRISONER_CRIME_106");
		prisoners[6].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_106");
		prisoners[6].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_106");

		prisoners[7].inmateName = textManager.GetText ("PRISONER_NAME_107");
		prisoners[7].prisonerType = PrisonerType.Wily;
		prisoners[7].ID = 107;
		prisoners[7].moveSpeedBase = 100;
		prisoners[7].moveSpeedModifier = 25;
		prisoners[7].healthBase = 125;
		prisoners[7].healthModifier = 35;
		prisoners[7].energyBase = 100;
		prisoners[7].energyModifier = 50;
		prisoners[7].strengthBase = 150;
		prisoners[7].strengthModifier = 25;
		prisoners[7].conductBase = 125;
		prisoners[7].conductModifier = 25;
		prisoners[7].extraWeapon = WeaponType.Shiv;
		prisoners[7].crime = textManager.GetText("PRISONER_CRIME_107");
		prisoners[7].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_107");
		prisoners[7].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_107");

		prisoners[8].inmateName = textManager.GetText ("PRISONER_NAME_108");
		prisoners[8].prisonerType = PrisonerType.Tough;
		prisoners[8].ID = 108;
		prisoners[8].moveSpeedBase = 125;
		prisoners[8].moveSpeedModifier = 25;
		prisoners[8].healthBase = 100;
		prisoners[8].healthModifier = 35;
		prisoners[8].energyBase = 150;
		prisoners[8].energyModifier = 25;
		prisoners[8].strengthBase = 75;
		prisoners[8].strengthModifier = 15;
		prisoners[8].conductBase = 75;
		prisoners[8].conductModifier = 15;
		prisoners[8].extraWeapon = WeaponType.None;
		prisoners[8].crime = textManager.GetText("PRISONER_CRIME_108");
		prisoners[8].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_108");
		prisoners[8].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_108");

		prisoners[9].inmateName = textManager.GetText ("PRISONER_NAME_109");
		prisoners[9].prisonerType = PrisonerType.Dumpy;
		prisoners[9].ID = 109;
		// The slowest prisoner, with move speed 40 and modifier 5. Every other prisoner's
		// move-speed modifier lies between 15 and 35.
		prisoners[9].moveSpeedBase = 40;
		prisoners[9].moveSpeedModifier = 5;
		prisoners[9].healthBase = 175;
		prisoners[9].healthModifier = 25;
		prisoners[9].energyBase = 100;
		prisoners[9].energyModifier = 25;
		prisoners[9].strengthBase = 150;
		prisoners[9].strengthModifier = 15;
		prisoners[9].conductBase = 150;
		prisoners[9].conductModifier = 25;
		prisoners[9].extraWeapon = WeaponType.None;
		prisoners[9].crime = textManager.GetText("PRISONER_CRIME_109");
		prisoners[9].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_109");
		prisoners[9].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_109");
		
		prisoners[10].inmateName = textManager.GetText ("PRISONER_NAME_110");
		prisoners[10].prisonerType = PrisonerType.Dumpy;
		prisoners[10].ID = 110;
		prisoners[10].moveSpeedBase = 90;
		prisoners[10].moveSpeedModifier = 25;
		prisoners[10].healthBase = 100;
		prisoners[10].healthModifier = 25;
		prisoners[10].energyBase = 80;
		prisoners[10].energyModifier = 25;
		prisoners[10].strengthBase = 125;
		prisoners[10].strengthModifier = 15;
		prisoners[10].conductBase = 70;
		prisoners[10].conductModifier = 15;
		prisoners[10].extraWeapon = WeaponType.Shiv;
		prisoners[10].crime = textManager.GetText("PRISONER_CRIME_110");
		prisoners[10].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_110");
		prisoners[10].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_110");
			
		prisoners[11].inmateName = textManager.GetText ("PRISONER_NAME_111");
		prisoners[11].prisonerType = PrisonerType.Wily;
		prisoners[11].ID = 111;
		prisoners[11].moveSpeedBase = 130;
		prisoners[11].moveSpeedModifier = 15;
		prisoners[11].healthBase = 85;
		prisoners[11].healthModifier = 20;
		prisoners[11].energyBase = 80;
		prisoners[11].energyModifier = 20;
		prisoners[11].strengthBase = 165;
		prisoners[11].strengthModifier = 25;
		prisoners[11].conductBase = 110;
		prisoners[11].conductModifier = 35;
		prisoners[11].extraWeapon = WeaponType.None;
		prisoners[11].crime = textManager.GetText("PRISONER_CRIME_111");
		prisoners[11].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_111");
		prisoners[11].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_111");

		// IDs 200 to 211 start here, one hundred above the named roster, so this roster's text
		// keys begin at PRISONER_NAME_200.
		badassPrisoners[0].inmateName = textManager.GetText ("PRISONER_NAME_200");
		badassPrisoners[0].prisonerType = PrisonerType.Wily;
		badassPrisoners[0].ID = 200;
		badassPrisoners[0].moveSpeedBase = 165;
		badassPrisoners[0].moveSpeedModifier = 15;
		badassPrisoners[0].healthBase = 125;
		badassPrisoners[0].healthModifier = 25;
		badassPrisoners[0].energyBase = 150;
		badassPrisoners[0].energyModifier = 25;
		badassPrisoners[0].strengthBase = 125;
		badassPrisoners[0].strengthModifier = 25;
		badassPrisoners[0].conductBase = 75;
		badassPrisoners[0].conductModifier = 15;
		badassPrisoners[0].extraWeapon = WeaponType.Shiv;
		badassPrisoners[0].crime = textManager.GetText("PRISONER_CRIME_200");
		badassPrisoners[0].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_200");
		badassPrisoners[0].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_200");
		
		badassPrisoners[1].inmateName = textManager.GetText ("PRISONER_NAME_201");
		badassPrisoners[1].prisonerType = PrisonerType.Tough;
		badassPrisoners[1].ID = 201;
		badassPrisoners[1].moveSpeedBase = 125;
		badassPrisoners[1].moveSpeedModifier = 25;
		badassPrisoners[1].healthBase = 175;
		badassPrisoners[1].healthModifier = 25;
		badassPrisoners[1].energyBase = 150;
		badassPrisoners[1].energyModifier = 25;
		badassPrisoners[1].strengthBase = 135;
		badassPrisoners[1].strengthModifier = 25;
		badassPrisoners[1].conductBase = 50;
		badassPrisoners[1].conductModifier = 15;
		badassPrisoners[1].extraWeapon = WeaponType.None;
		badassPrisoners[1].crime = textManager.GetText("PRISONER_CRIME_201");
		badassPrisoners[1].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_201");
		badassPrisoners[1].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_201");

		badassPrisoners[2].inmateName = textManager.GetText ("PRISONER_NAME_202");
		badassPrisoners[2].prisonerType = PrisonerType.Wily;
		badassPrisoners[2].ID = 202;
		badassPrisoners[2].moveSpeedBase = 160;
		badassPrisoners[2].moveSpeedModifier = 25;
		badassPrisoners[2].healthBase = 75;
		badassPrisoners[2].healthModifier = 25;
		badassPrisoners[2].energyBase = 100;
		badassPrisoners[2].energyModifier = 25;
		badassPrisoners[2].strengthBase = 150;
		badassPrisoners[2].strengthModifier = 25;
		badassPrisoners[2].conductBase = 65;
		badassPrisoners[2].conductModifier = 15;
		badassPrisoners[2].extraWeapon = WeaponType.None;
		badassPrisoners[2].crime = textManager.GetText("PRISONER_CRIME_202");
		badassPrisoners[2].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_202");
		badassPrisoners[2].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_202");

		badassPrisoners[3].inmateName = textManager.GetText ("PRISONER_NAME_203");
		badassPrisoners[3].prisonerType = PrisonerType.Tough;
		badassPrisoners[3].ID = 203;
		badassPrisoners[3].moveSpeedBase = 150;
		badassPrisoners[3].moveSpeedModifier = 25;
		badassPrisoners[3].healthBase = 100;
		badassPrisoners[3].healthModifier = 25;
		badassPrisoners[3].energyBase = 125;
		badassPrisoners[3].energyModifier = 25;
		badassPrisoners[3].strengthBase = 150;
		badassPrisoners[3].strengthModifier = 25;
		badassPrisoners[3].conductBase = 100;
		badassPrisoners[3].conductModifier = 15;
		badassPrisoners[3].extraWeapon = WeaponType.None;
		badassPrisoners[3].crime = textManager.GetText("PRISONER_CRIME_203");
		badassPrisoners[3].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_203");
		badassPrisoners[3].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_203");

		badassPrisoners[4].inmateName = textManager.GetText ("PRISONER_NAME_204");
		badassPrisoners[4].prisonerType = PrisonerType.Tough;
		badassPrisoners[4].ID = 204;
		badassPrisoners[4].moveSpeedBase = 90;
		badassPrisoners[4].moveSpeedModifier = 25;
		badassPrisoners[4].healthBase = 110;
		badassPrisoners[4].healthModifier = 25;
		badassPrisoners[4].energyBase = 75;
		badassPrisoners[4].energyModifier = 25;
		badassPrisoners[4].strengthBase = 165;
		badassPrisoners[4].strengthModifier = 25;
		badassPrisoners[4].conductBase = 75;
		badassPrisoners[4].conductModifier = 15;
		badassPrisoners[4].extraWeapon = WeaponType.None;
		badassPrisoners[4].crime = textManager.GetText("PRISONER_CRIME_204");
		badassPrisoners[4].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_204");
		badassPrisoners[4].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_204");

		badassPrisoners[5].inmateName = textManager.GetText ("PRISONER_NAME_205");
		badassPrisoners[5].prisonerType = PrisonerType.Tough;
		badassPrisoners[5].ID = 205;
		badassPrisoners[5].moveSpeedBase = 125;
		badassPrisoners[5].moveSpeedModifier = 20;
		badassPrisoners[5].healthBase = 90;
		badassPrisoners[5].healthModifier = 20;
		badassPrisoners[5].energyBase = 110;
		badassPrisoners[5].energyModifier = 35;
		badassPrisoners[5].strengthBase = 50;
		badassPrisoners[5].strengthModifier = 15;
		// Conduct 25 with modifier 5. Only IDs 207 and 211 go lower, at 15 with modifier 5.
		badassPrisoners[5].conductBase = 25;
		badassPrisoners[5].conductModifier = 5;
		badassPrisoners[5].extraWeapon = WeaponType.None;
		badassPrisoners[5].crime = textManager.GetText("PRISONER_CRIME_205");
		badassPrisoners[5].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_205");
		badassPrisoners[5].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_205");
		
		badassPrisoners[6].inmateName = textManager.GetText ("PRISONER_NAME_206");
		badassPrisoners[6].prisonerType = PrisonerType.Dumpy;
		badassPrisoners[6].ID = 206;
		badassPrisoners[6].moveSpeedBase = 70;
		badassPrisoners[6].moveSpeedModifier = 25;
		badassPrisoners[6].healthBase = 175;
		badassPrisoners[6].healthModifier = 25;
		badassPrisoners[6].energyBase = 65;
		badassPrisoners[6].energyModifier = 25;
		badassPrisoners[6].strengthBase = 125;
		badassPrisoners[6].strengthModifier = 25;
		badassPrisoners[6].conductBase = 65;
		badassPrisoners[6].conductModifier = 15;
		badassPrisoners[6].extraWeapon = WeaponType.None;
		badassPrisoners[6].crime = textManager.GetText("PRISONER_CRIME_206");
		badassPrisoners[6].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_206");
		badassPrisoners[6].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_206");

		badassPrisoners[7].inmateName = textManager.GetText ("PRISONER_NAME_207");
		badassPrisoners[7].prisonerType = PrisonerType.Tough;
		badassPrisoners[7].ID = 207;
		badassPrisoners[7].moveSpeedBase = 140;
		badassPrisoners[7].moveSpeedModifier = 25;
		badassPrisoners[7].healthBase = 105;
		badassPrisoners[7].healthModifier = 25;
		badassPrisoners[7].energyBase = 115;
		badassPrisoners[7].energyModifier = 50;
		badassPrisoners[7].strengthBase = 115;
		badassPrisoners[7].strengthModifier = 50;
		badassPrisoners[7].conductBase = 15;
		badassPrisoners[7].conductModifier = 5;
		badassPrisoners[7].extraWeapon = WeaponType.None;
		badassPrisoners[7].crime = textManager.GetText("PRISONER_CRIME_207");
		badassPrisoners[7].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_207");
		badassPrisoners[7].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_207");

		badassPrisoners[8].inmateName = textManager.GetText ("PRISONER_NAME_208");
		badassPrisoners[8].prisonerType = PrisonerType.Dumpy;
		badassPrisoners[8].ID = 208;
		badassPrisoners[8].moveSpeedBase = 125;
		badassPrisoners[8].moveSpeedModifier = 35;
		badassPrisoners[8].healthBase = 95;
		badassPrisoners[8].healthModifier = 15;
		badassPrisoners[8].energyBase = 125;
		badassPrisoners[8].energyModifier = 65;
		badassPrisoners[8].strengthBase = 70;
		badassPrisoners[8].strengthModifier = 40;
		badassPrisoners[8].conductBase = 145;
		badassPrisoners[8].conductModifier = 25;
		badassPrisoners[8].extraWeapon = WeaponType.None;
		badassPrisoners[8].crime = textManager.GetText("PRISONER_CRIME_208");
		badassPrisoners[8].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_208");
		badassPrisoners[8].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_208");

		badassPrisoners[9].inmateName = textManager.GetText ("PRISONER_NAME_209");
		badassPrisoners[9].prisonerType = PrisonerType.Dumpy;
		badassPrisoners[9].ID = 209;
		badassPrisoners[9].moveSpeedBase = 85;
		badassPrisoners[9].moveSpeedModifier = 35;
		badassPrisoners[9].healthBase = 80;
		badassPrisoners[9].healthModifier = 15;
		badassPrisoners[9].energyBase = 115;
		badassPrisoners[9].energyModifier = 45;
		badassPrisoners[9].strengthBase = 35;
		badassPrisoners[9].strengthModifier = 15;
		badassPrisoners[9].conductBase = 145;
		badassPrisoners[9].conductModifier = 25;
		badassPrisoners[9].extraWeapon = WeaponType.None;
		badassPrisoners[9].crime = textManager.GetText("PRISONER_CRIME_209");
		badassPrisoners[9].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_209");
		badassPrisoners[9].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_209");
		
		badassPrisoners[10].inmateName = textManager.GetText ("PRISONER_NAME_210");
		badassPrisoners[10].prisonerType = PrisonerType.Tough;
		badassPrisoners[10].ID = 210;
		badassPrisoners[10].moveSpeedBase = 65;
		badassPrisoners[10].moveSpeedModifier = 25;
		badassPrisoners[10].healthBase = 130;
		badassPrisoners[10].healthModifier = 15;
		// Energy base 185 is the highest energy base among all prisoners.
		badassPrisoners[10].energyBase = 185;
		badassPrisoners[10].energyModifier = 35;
		badassPrisoners[10].strengthBase = 135;
		badassPrisoners[10].strengthModifier = 25;
		badassPrisoners[10].conductBase = 145;
		badassPrisoners[10].conductModifier = 25;
		badassPrisoners[10].extraWeapon = WeaponType.None;
		badassPrisoners[10].crime = textManager.GetText("PRISONER_CRIME_210");
		badassPrisoners[10].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_210");
		badassPrisoners[10].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_210");

		badassPrisoners[11].inmateName = textManager.GetText ("PRISONER_NAME_211");
		badassPrisoners[11].prisonerType = PrisonerType.Wily;
		badassPrisoners[11].ID = 211;
		badassPrisoners[11].moveSpeedBase = 110;
		badassPrisoners[11].moveSpeedModifier = 35;
		badassPrisoners[11].healthBase = 100;
		badassPrisoners[11].healthModifier = 15;
		badassPrisoners[11].energyBase = 70;
		badassPrisoners[11].energyModifier = 30;
		badassPrisoners[11].strengthBase = 100;
		badassPrisoners[11].strengthModifier = 35;
		badassPrisoners[11].conductBase = 15;
		badassPrisoners[11].conductModifier = 5;
		badassPrisoners[11].extraWeapon = WeaponType.None;
		badassPrisoners[11].crime = textManager.GetText("PRISONER_CRIME_211");
		badassPrisoners[11].paroleRemarkGrant = textManager.GetText("PRISONER_PAROLEGRANT_211");
		badassPrisoners[11].paroleRemarkDeny = textManager.GetText("PRISONER_PAROLEDENY_211");
	}

	/// <summary>
	/// Fills the four single guards, then the common guard roster, then the named guard roster.
	/// Single guards get name, ID, move speed, health, strength, weapon and resume but no
	/// modifiers, and only cousin is given a salary here. Text keys again follow the ID, so
	/// GUARD_NAME_203 and GUARD_RESUME_203 belong to governor.
	/// </summary>
	public virtual void InitializeGuardData()
	{
		// warden gets no salary assignment here, so its salary keeps its prior value.
		warden.guardName = textManager.GetText ("GUARD_NAME_201");
		warden.ID=201;
		warden.moveSpeedBase=150;
		warden.healthBase=100;
		warden.strengthBase=100;
		warden.extraWeapon = WeaponType.None;
		warden.resumeInfo = textManager.GetText ("GUARD_RESUME_201");
		
		cousin.guardName = textManager.GetText ("GUARD_NAME_202");
		cousin.ID=202;
		// The only single guard given a salary here. Its 20000 equals the highest named-guard
		// salary, ID 111.
		cousin.salary=20000;
		cousin.moveSpeedBase=175;
		cousin.healthBase=75;
		cousin.strengthBase=35;
		cousin.extraWeapon = WeaponType.None;
		cousin.resumeInfo = textManager.GetText ("GUARD_RESUME_202");
		
		governor.guardName = textManager.GetText ("GUARD_NAME_203");
		governor.ID=203;
		governor.moveSpeedBase=115;
		governor.healthBase=200;
		governor.strengthBase=200;
		governor.extraWeapon = WeaponType.None;
		governor.resumeInfo = textManager.GetText ("GUARD_RESUME_203");
		
		// governator has the highest health and strength of any guard, 235 each. Its move speed of
		// 175 ties cousin and ID 105 for the fastest.
		governator.guardName = textManager.GetText ("GUARD_NAME_204");
		governator.ID=204;
		governator.moveSpeedBase=175;
		governator.healthBase=235;
		governator.strengthBase=235;
		governator.extraWeapon = WeaponType.None;
		governator.resumeInfo = textManager.GetText ("GUARD_RESUME_204");

		// Loop keys use the bare index, GUARD_NAME_0 to GUARD_NAME_22 at the declared size, so
		// they stay distinct from the 101-and-up keys of the named guards.
		for (int i = 0; i < commonGuards.Length; i++) {
			commonGuards [i].guardName = textManager.GetText ("GUARD_NAME_" + i.ToString());
			commonGuards [i].resumeInfo = textManager.GetText ("GUARD_RESUME_" + i.ToString());
			commonGuards [i].ID = i;
		}

		// Template slot like prisoners[0]: a literal name, salary 10000 and stats, but no ID or
		// resume.
		guards[0].guardName = "Default";
		guards[0].salary = 10000;
		guards[0].moveSpeedBase = 140;
		guards[0].moveSpeedModifier = 25;
		guards[0].healthBase = 100;
		guards[0].healthModifier = 25;
		guards[0].strengthBase = 50;
		guards[0].strengthModifier = 15;
		guards[0].extraWeapon = WeaponType.None;
		
		// Named guard salaries range from 4500 for ID 108 to 20000 for ID 111.
		guards[1].guardName = textManager.GetText ("GUARD_NAME_101");
		guards[1].ID=101;
		guards[1].salary=8000;
		guards[1].moveSpeedBase=135;
		guards[1].moveSpeedModifier=25;
		guards[1].healthBase=75;
		guards[1].healthModifier=15;
		guards[1].strengthBase=40;
		guards[1].strengthModifier=15;
		guards[1].extraWeapon = WeaponType.None;
		guards[1].resumeInfo = textManager.GetText ("GUARD_RESUME_101");
		
		guards[2].guardName = textManager.GetText ("GUARD_NAME_102");
		guards[2].ID=102;
		guards[2].salary=12000;
		guards[2].moveSpeedBase=100;
		guards[2].moveSpeedModifier=25;
		guards[2].healthBase=125;
		guards[2].healthModifier=25;
		guards[2].strengthBase=100;
		guards[2].strengthModifier=15;
		guards[2].extraWeapon = WeaponType.None;
		guards[2].resumeInfo = textManager.GetText ("GUARD_RESUME_102");
		
		guards[3].guardName = textManager.GetText ("GUARD_NAME_103");
		guards[3].ID=103;
		guards[3].salary=13500;
		guards[3].moveSpeedBase=150;
		guards[3].moveSpeedModifier=25;
		guards[3].healthBase=175;
		guards[3].healthModifier=50;
		guards[3].strengthBase=40;
		guards[3].strengthModifier=15;
		guards[3].extraWeapon = WeaponType.None;
		guards[3].resumeInfo = textManager.GetText ("GUARD_RESUME_103");
		
		guards[4].guardName = textManager.GetText ("GUARD_NAME_104");
		guards[4].ID=104;
		guards[4].salary=7000;
		guards[4].moveSpeedBase=125;
		guards[4].moveSpeedModifier=25;
		guards[4].healthBase=125;
		guards[4].healthModifier=25;
		guards[4].strengthBase=100;
		guards[4].strengthModifier=25;
		guards[4].extraWeapon = WeaponType.None;
		guards[4].resumeInfo = textManager.GetText ("GUARD_RESUME_104");
		
		guards[5].guardName = textManager.GetText ("GUARD_NAME_105");
		guards[5].ID=105;
		guards[5].salary=10500;
		guards[5].moveSpeedBase=175;
		guards[5].moveSpeedModifier=15;
		guards[5].healthBase=100;
		guards[5].healthModifier=25;
		guards[5].strengthBase=70;
		guards[5].strengthModifier=15;
		guards[5].extraWeapon = WeaponType.None;
		guards[5].resumeInfo = textManager.GetText ("GUARD_RESUME_105");
		
		guards[6].guardName = textManager.GetText ("GUARD_NAME_106");
		guards[6].ID=106;
		guards[6].salary = 6000;
		guards[6].moveSpeedBase=100;
		guards[6].moveSpeedModifier=40;
		guards[6].healthBase=80;
		guards[6].healthModifier=40;
		guards[6].strengthBase=40;
		guards[6].strengthModifier=15;
		guards[6].extraWeapon = WeaponType.None;
		guards[6].resumeInfo = textManager.GetText ("GUARD_RESUME_106");
		
		guards[7].guardName = textManager.GetText ("GUARD_NAME_107");
		guards[7].ID=107;
		guards[7].salary=13500;
		guards[7].moveSpeedBase=80;
		guards[7].moveSpeedModifier=25;
		guards[7].healthBase=150;
		guards[7].healthModifier=30;
		guards[7].strengthBase=130;
		guards[7].strengthModifier=40;
		guards[7].extraWeapon = WeaponType.None;
		guards[7].resumeInfo = textManager.GetText ("GUARD_RESUME_107");
		
		guards[8].guardName = textManager.GetText ("GUARD_NAME_108");
		guards[8].ID=108;
		guards[8].salary=4500;
		guards[8].moveSpeedBase=85;
		guards[8].moveSpeedModifier=20;
		guards[8].healthBase=60;
		guards[8].healthModifier=20;
		guards[8].strengthBase=60;
		guards[8].strengthModifier=20;
		guards[8].extraWeapon = WeaponType.None;
		guards[8].resumeInfo = textManager.GetText ("GUARD_RESUME_108");
		
		guards[9].guardName = textManager.GetText ("GUARD_NAME_109");
		guards[9].ID=109;
		guards[9].salary=10000;
		// The slowest guard, at move speed 45 with modifier 10.
		guards[9].moveSpeedBase=45;
		guards[9].moveSpeedModifier=10;
		guards[9].healthBase=160;
		guards[9].healthModifier=25;
		guards[9].strengthBase=100;
		guards[9].strengthModifier=25;
		guards[9].extraWeapon = WeaponType.None;
		guards[9].resumeInfo = textManager.GetText ("GUARD_RESUME_109");
		
		guards[10].guardName = textManager.GetText ("GUARD_NAME_110");
		guards[10].ID=110;
		guards[10].salary=14000;
		guards[10].moveSpeedBase=160;
		guards[10].moveSpeedModifier=25;
		guards[10].healthBase=160;
		guards[10].healthModifier=25;
		guards[10].strengthBase=100;
		guards[10].strengthModifier=25;
		guards[10].extraWeapon = WeaponType.None;
		guards[10].resumeInfo = textManager.GetText ("GUARD_RESUME_110");
		
		guards[11].guardName = textManager.GetText ("GUARD_NAME_111");
		guards[11].ID=111;
		guards[11].salary=20000;
		guards[11].moveSpeedBase=140;
		guards[11].moveSpeedModifier=35;
		guards[11].healthBase=160;
		guards[11].healthModifier=35;
		guards[11].strengthBase=150;
		guards[11].strengthModifier=25;
		guards[11].extraWeapon = WeaponType.None;
		guards[11].resumeInfo = textManager.GetText ("GUARD_RESUME_111");
		
		guards[12].guardName = textManager.GetText ("GUARD_NAME_112");
		guards[12].ID=112;
		guards[12].salary=9500;
		guards[12].moveSpeedBase=120;
		guards[12].moveSpeedModifier=25;
		guards[12].healthBase=140;
		guards[12].healthModifier=35;
		guards[12].strengthBase=120;
		guards[12].strengthModifier=35;
		guards[12].extraWeapon = WeaponType.None;
		guards[12].resumeInfo = textManager.GetText ("GUARD_RESUME_112");
		
		guards[13].guardName = textManager.GetText ("GUARD_NAME_113");
		guards[13].ID=113;
		guards[13].salary=5500;
		guards[13].moveSpeedBase=90;
		guards[13].moveSpeedModifier=25;
		guards[13].healthBase=175;
		guards[13].healthModifier=25;
		guards[13].strengthBase=60;
		guards[13].strengthModifier=25;
		guards[13].extraWeapon = WeaponType.None;
		guards[13].resumeInfo = textManager.GetText ("GUARD_RESUME_113");
		
	}

	/// <summary>
	/// Sets one milestone per slot with a literal English label, a flat reward and a
	/// rewardModifier. The labels do not go through textManager, so they stay English in every
	/// language.
	/// </summary>
	public virtual void InitializeBonusData()
	{
		// Rewards range from 5000 to 20000 and modifiers from 500 to 5000. NoHostile has the
		// largest reward and NoInjury the largest modifier.
		milestones[0].bonusType = BonusType.NoDeaths;
		milestones[0].label = "No Deaths";
		milestones[0].reward = 5000;
		milestones[0].rewardModifier = 1000;
		
		milestones[1].bonusType = BonusType.NoHostile;
		milestones[1].label = "No Hostile Prisoners";
		milestones[1].reward = 20000;
		milestones[1].rewardModifier = 3000;

		milestones[2].bonusType = BonusType.NoMedical;
		milestones[2].label = "No Medical Costs";
		milestones[2].reward = 5000;
		milestones[2].rewardModifier = 500;
		
		milestones[3].bonusType = BonusType.Shop;
		milestones[3].label = "All Prisoners Work In The Shop";
		milestones[3].reward = 5000;
		milestones[3].rewardModifier = 2500;
		
		milestones[4].bonusType = BonusType.Gym;
		milestones[4].label = "All Prisoners Hit The Gym";
		milestones[4].reward = 10000;
		milestones[4].rewardModifier = 4000;
		
		milestones[5].bonusType = BonusType.NoInjury;
		milestones[5].label = "No Injury";
		milestones[5].reward = 15000;
		milestones[5].rewardModifier = 5000;
	}

	/// <summary>
	/// Sets each event's type, label and reward pair, and loads the GetText messages for that event
	/// beside it. It then loads the super-max, parole-request and governor-visit messages. Labels
	/// are literals, and Trade and Free get string.Empty.
	/// </summary>
	public virtual void InitializeEventData()
	{
		eventWardenName = textManager.GetText ("EVENT_GOVERNOR_NAME");
		eventWardenName2 = textManager.GetText ("EVENT_GOVERNATOR_NAME");
		// Slot order matters to any code that indexes events by position: Celebrity is at 0,
		// Inspection 1, Crowded 2, Badass 3, Trade 4, Free 5 and Execution 6.
		events[0].eventType = EnumEventType.Celebrity;
		events[0].label = "Keep The Celebrity Safe";
		events[0].reward = 1;
		events[0].rewardModifier = 1;
		eventCelebrityText = textManager.GetText ("EVENT_CELEBRITY");
		eventCelebrityTextPassed = textManager.GetText ("EVENT_CELEBRITY_PASSED");
		eventCelebrityTextFailed = textManager.GetText ("EVENT_CELEBRITY_FAILED");
		
		events[1].eventType = EnumEventType.Inspection;
		events[1].label = "Pass A Surprise Inspection";
		events[1].reward = 1;
		events[1].rewardModifier = 1;
		eventInspectionText = textManager.GetText ("EVENT_INSPECTION");
		eventInspectionTextPassed = textManager.GetText ("EVENT_INSPECTION_PASSED");
		// Five inspection death messages come from EVENT_INSPECTION_DEAD_1 to _5, each loaded
		// individually rather than by loop.
		eventInspectionTextDead1 = textManager.GetText ("EVENT_INSPECTION_DEAD_1");
		eventInspectionTextDead2 = textManager.GetText ("EVENT_INSPECTION_DEAD_2");
		eventInspectionTextDead3 = textManager.GetText ("EVENT_INSPECTION_DEAD_3");
		eventInspectionTextDead4 = textManager.GetText ("EVENT_INSPECTION_DEAD_4");
		eventInspectionTextDead5 = textManager.GetText ("EVENT_INSPECTION_DEAD_5");
		eventInspectionTextFailed = textManager.GetText ("EVENT_INSPECTION_FAILED");
		
		events[2].eventType = EnumEventType.Crowded;
		events[2].label = "Take These Prisoners, Please!";
		events[2].reward = 1;
		events[2].rewardModifier = 1;
		// Only the Crowded event sets numValue1 and numValue2, to 2 and 3. The other slots keep
		// whatever values they already had.
		events[2].numValue1 = 2;
		events[2].numValue2 = 3;
		eventCrowdedText = textManager.GetText ("EVENT_CROWDED");
		
		events[3].eventType = EnumEventType.Badass;
		events[3].label = "House a Dangerous Criminal";
		events[3].reward = 1;
		events[3].rewardModifier = 1;
		eventBadassText = textManager.GetText ("EVENT_BADASS");
		
		events[4].eventType = EnumEventType.Trade;
		events[4].label = string.Empty;
		events[4].reward = 1;
		events[4].rewardModifier = 1;
		eventTradeText = textManager.GetText ("EVENT_TRADE");
		
		events[5].eventType = EnumEventType.Free;
		events[5].label = string.Empty;
		events[5].reward = 1;
		// Free keeps reward 1 but has modifier 0, and Execution below sets both to 0. The first
		// five events all use 1 and 1.
		events[5].rewardModifier = 0;
		eventFreeText = textManager.GetText ("EVENT_FREE");
		
		events[6].eventType = EnumEventType.Execution;
		events[6].label = "Send a Violent Prisoner to Death Row";
		events[6].reward = 0;
		events[6].rewardModifier = 0;
		eventExecutionTextBefore1 = textManager.GetText ("EVENT_EXECUTION_1");
		eventExecutionTextBefore2 = textManager.GetText ("EVENT_EXECUTION_2");
		// A separate before-text for the governor case is read from EVENT_EXECUTION_2_GOV,
		// alongside EVENT_EXECUTION_2.
		eventExecutionTextBefore2Gov = textManager.GetText ("EVENT_EXECUTION_2_GOV");
		eventExecutionTextAfterPass = textManager.GetText ("EVENT_EXECUTION_PASS");
		eventExecutionTextAfterFail = textManager.GetText ("EVENT_EXECUTION_FAIL");


		// superMaxTextGranted reads SUPERMAX_GRANTED_REPEAT and superMaxTextDenied reads
		// SUPERMAX_REVOKED, so field names and keys differ.
		superMaxTextGrantedInitial = textManager.GetText ("SUPERMAX_GRANTED");
		superMaxTextGranted = textManager.GetText ("SUPERMAX_GRANTED_REPEAT");
		superMaxTextDenied = textManager.GetText ("SUPERMAX_REVOKED");

		// Field names and keys differ here too: govVisitText10Paroles reads PAROLE_PROGRESS,
		// govVisitTextWrongVerdict reads PAROLE_FAIL and govVisitTextCousinJob reads
		// PAROLE_SUCCESS.
		govVisitText10Paroles = textManager.GetText ("PAROLE_PROGRESS");
		govVisitTextWrongVerdict = textManager.GetText ("PAROLE_FAIL");
		govVisitTextCousinJob = textManager.GetText ("PAROLE_SUCCESS");
		paroleRequestsNoneText = textManager.GetText ("PAROLE_REQUESTS_NONE");
		paroleRequestsNoWQText = textManager.GetText ("PAROLE_REQUESTS_NO_WQ");
		// Death messages for cousin and governor come from COUSIN_DEAD and GOVERNOR_DEAD, separate
		// from the DEAD_GOVERNOR texts loaded in Start.
		govVisitTextCousinDead = textManager.GetText ("COUSIN_DEAD");
		govVisitTextGovDead = textManager.GetText ("GOVERNOR_DEAD");
	}

	/// <summary>
	/// Called from Awake right after textManager is created. Fills the upgrade table through a
	/// running index i, so each block lands in the slot set by its position, from Kevlar at 0 and
	/// Isolation at 1 through ChocolateCake at 14. Inserting a block shifts every later entry to
	/// the next slot, and a sixteenth block needs the array to grow beyond its declared 15.
	/// </summary>
	public virtual void InitializeUpgradeData()
	{
		int i = 0;
		// Each block sets type, category, image name, a GetText label, a literal description and a
		// price, then advances i.
		upgrades[i].itemType = ItemType.Kevlar;
		upgrades[i].category = ItemCategory.Guard;
		upgrades[i].image = "icon_kevlar";
		// The label comes from GetText but the description below is a literal, so only the label
		// follows the system language.
		upgrades[i].label = textManager.GetText ("UPGRADE_KEVLAR");
		upgrades[i].description = "Extra protection for the wearer.";
		// Prices range from 2 for Pillows to 18 for the roaming medic. Tiered items rise per tier:
		// 6 and 12 for the power tools, 4 and 8 for the two gym items, and 6, 12 and 18 for the
		// infirmary items.
		upgrades[i].price = 4;
		i++;
		upgrades[i].itemType = ItemType.Isolation;
		upgrades[i].category = ItemCategory.Cell;
		upgrades[i].image = "icon_isolation";
		upgrades[i].label = textManager.GetText ("UPGRADE_ISOLATION");
		upgrades[i].description = "Great for behavior modification.";
		upgrades[i].price = 8;
		i++;
		upgrades[i].itemType = ItemType.Pillows;
		upgrades[i].category = ItemCategory.Cell;
		upgrades[i].image = "icon_bunkbed";
		upgrades[i].label = textManager.GetText ("UPGRADE_PILLOWS");
		upgrades[i].description = "For a quality rest.";
		upgrades[i].price = 2;
		i++;
		upgrades[i].itemType = ItemType.Radio;
		upgrades[i].category = ItemCategory.Cell;
		upgrades[i].image = "icon_radio";
		upgrades[i].label = textManager.GetText ("UPGRADE_RADIO");
		upgrades[i].description = "To help pass the time.";
		upgrades[i].price = 4;
		i++;
		upgrades[i].itemType = ItemType.Window;
		upgrades[i].category = ItemCategory.Cell;
		upgrades[i].image = "icon_window";
		upgrades[i].label = textManager.GetText ("UPGRADE_WINDOW");
		upgrades[i].description = "For a happier prisoner.";
		upgrades[i].price = 6;
		i++;
		// The two Shop-category upgrades share the same description text and differ in type,
		// image, label key and price.
		upgrades[i].itemType = ItemType.PowerTools;
		upgrades[i].category = ItemCategory.Shop;
		upgrades[i].image = "icon_hydraulicpress";
		upgrades[i].label = textManager.GetText ("UPGRADE_POWER_TOOLS_1");
		upgrades[i].description = "Improves efficiency at the work bench.";
		upgrades[i].price = 6;
		i++;
		upgrades[i].itemType = ItemType.IndPowerTools;
		upgrades[i].category = ItemCategory.Shop;
		upgrades[i].image = "icon_opticallaser";
		upgrades[i].label = textManager.GetText ("UPGRADE_POWER_TOOLS_2");
		upgrades[i].description = "Improves efficiency at the work bench.";
		upgrades[i].price = 12;
		i++;
		upgrades[i].itemType = ItemType.BroFlex1;
		upgrades[i].category = ItemCategory.Gym;
		upgrades[i].image = "icon_broflex";
		upgrades[i].label = textManager.GetText ("UPGRADE_BRO_FLEX");
		upgrades[i].description = "Helps the user get stronger faster.";
		upgrades[i].price = 4;
		i++;
		upgrades[i].itemType = ItemType.BroFlex2;
		upgrades[i].category = ItemCategory.Gym;
		upgrades[i].image = "icon_broflex9000";
		upgrades[i].label = textManager.GetText ("UPGRADE_BRO_FLEX_9000");
		upgrades[i].description = "Helps the user get stronger faster.";
		upgrades[i].price = 8;
		i++;
		upgrades[i].itemType = ItemType.MedTech1;
		upgrades[i].category = ItemCategory.Infirmary;
		upgrades[i].image = "icon_medtech1";
		upgrades[i].label = textManager.GetText ("UPGRADE_MED_TECH_1");
		upgrades[i].description = "Heal patient faster.";
		upgrades[i].price = 6;
		i++;
		upgrades[i].itemType = ItemType.MedTech2;
		upgrades[i].category = ItemCategory.Infirmary;
		upgrades[i].image = "icon_medtech2";
		upgrades[i].label = textManager.GetText ("UPGRADE_MED_TECH_2");
		upgrades[i].description = "Heal patients even faster.";
		upgrades[i].price = 12;
		i++;
		// The third infirmary tier uses the ItemType MedTech3 but the UPGRADE_ROAMING_MEDIC label
		// key and the icon_roamingmedic image.
		upgrades[i].itemType = ItemType.MedTech3;
		upgrades[i].category = ItemCategory.Infirmary;
		upgrades[i].image = "icon_roamingmedic";
		upgrades[i].label = textManager.GetText ("UPGRADE_ROAMING_MEDIC");
		upgrades[i].description = "A roaming medic to keep things running smooth.";
		upgrades[i].price = 18;
		i++;
		// The only Misc-category upgrade.
		upgrades[i].itemType = ItemType.SecurityCamera;
		upgrades[i].category = ItemCategory.Misc;
		upgrades[i].image = "icon_camera";
		upgrades[i].label = textManager.GetText ("UPGRADE_SECURITY_CAMERA");
		upgrades[i].description = "A watchful eye to help keep the prisoners under control.";
		upgrades[i].price = 12;
		i++;
		// The two Prisoner-category items have empty descriptions and image names without the
		// icon_ prefix that the other upgrades use.
		upgrades[i].itemType = ItemType.EnergyDrink;
		upgrades[i].category = ItemCategory.Prisoner;
		upgrades[i].image = "energydrink";
		upgrades[i].label = textManager.GetText ("UPGRADE_ENERGY_DRINK");
		upgrades[i].description = string.Empty;
		upgrades[i].price = 4;
		i++;
		upgrades[i].itemType = ItemType.ChocolateCake;
		upgrades[i].category = ItemCategory.Prisoner;
		upgrades[i].image = "cake";
		upgrades[i].label = textManager.GetText ("UPGRADE_CHOCOLATE_CAKE");
		upgrades[i].description = string.Empty;
		upgrades[i].price = 4;
		i++;
	}
}
