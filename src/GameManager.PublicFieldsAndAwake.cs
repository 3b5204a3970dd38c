/*
 * Holds the shared state of GameManager as public fields and runs the startup sequence that
 * reveals the HUD. The fields cover debug switches, text-asset data sources, scene and UI
 * references, action costs, timers, and save data kept as one flat list per attribute. Unity
 * serializes public fields of serializable types, so values set on the scene object override the
 * initializers written here. Awake turns on the menu mask, mutes audio, looks up named scene
 * objects and starts LoadScreenTimer. That coroutine blinks the loading label until doneLoading is
 * true and game time has passed 1.5 seconds. Only then does it shift menus for the ad banner, hide
 * the loading screen, show the HUD buttons and drop the mask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public partial class GameManager : MonoBehaviour
{
	public string versionName;
	
	// Debug Flags
	public bool debugEnabled;
	/// <summary>
	/// Of these switches, only debugEnabled is read in this class part, at the very end of
	/// LoadScreenTimer, where it calls EnableDebugOptions(true) once the HUD is visible; the rest
	/// are plain serialized bools that default to false.
	/// </summary>
	public bool forceStartClean;
	public bool forceStartOpenService;
	public bool forceDoneLoading;
	public bool forceSetLocation;
	public bool unlimitedBreakRate;
	public bool forceStartNewAchievements;
	public bool resetAchievements;
	public bool forceWin;
	public bool forceAllBags;
	public bool saveAllDebug;
	public bool buyAll;
	
	
	public int resetGameSeed;
	public char[] spaceArray;

	// Data Files
	public TextAsset nameData;
	/// <summary>
	/// Each TextAsset is filled by assignment on the scene object; one left unassigned stays null.
	/// </summary>
	public TextAsset prisonerData;
	public TextAsset guardData;
	public TextAsset escapeStoryData;
	public TextAsset guardHireData;
	public TextAsset upgradeData;
	public TextAsset inspectorData;
	public TextAsset jobCandidateData;
	public TextAsset mugShotData;
	public TextAsset foodTypeData;
	public TextAsset healthMenuGreetingData;
	public TextAsset customMessageData;
	public TextAsset chatBubbleMessageData;
	/// <summary>
	/// Unlike the neighbouring entries, chatBubbleData here and rareContrabandData below are lists
	/// of values rather than text assets, and both start empty.
	/// </summary>
	public List<int> chatBubbleData = new List<int>();
	public TextAsset chatBubblePrisonerNameData;
	public TextAsset goalTipMessageData;
	public TextAsset pauseMenuHintMessageData;
	public TextAsset timeUnitsData;
	public TextAsset nightMessageData;
	public TextAsset tutorialMessageData;
	public TextAsset moneyBagBonusData;
	public TextAsset milestoneMessageData;
	public TextAsset guardFriendlyMessageData;
	public TextAsset guardHostileMessageData;
	public TextAsset prisonerFriendlyMessageData;
	public TextAsset prisonerHostileMessageData;
	public TextAsset deathMessageData;
	public List<bool> rareContrabandData = new List<bool>();
	
	// store floors in an array for easy access
	public Floor[] floor = new Floor[21];
	/// <summary>
	/// The floor array above has 21 fixed slots that stay null until assigned, while these object
	/// lists start empty and grow.
	/// </summary>
	public List<Cell> cells = new List<Cell>();
	public List<WorkBench> workBenches = new List<WorkBench>();
	public List<WeightBench> weightBenches = new List<WeightBench>();
	public List<InfirmaryBed> infirmaryBeds = new List<InfirmaryBed>();
	public int warehouseCenterFloor;
	
	/// <summary>
	/// Both plaque arrays have 4 slots; unlockedPlaque starts as four false values.
	/// </summary>
	public GameObject[] WQPlaque = new GameObject[4];
	public bool[] unlockedPlaque = new bool[4];
	
	// Prisoners
	public List<Prisoner> prisonerList = new List<Prisoner>();
	public List<Prisoner> prisonersWithMessages = new List<Prisoner>();
	/// <summary>
	/// Starts at Mathf.Infinity, which no finite clock value can exceed, unlike upkeepTimer further
	/// down, which starts at a finite 10.
	/// </summary>
	public float createPrisonerTimer = Mathf.Infinity;
	/// <summary>
	/// Starts at 1, not 0; guardIndex below does the same.
	/// </summary>
	public int prisonerIndex = 1;
	public List<PrisonerClass> prisonersForHire = new List<PrisonerClass>();
	public List<PrisonerClass> prisonersToSpawn = new List<PrisonerClass>();
	public List<Prisoner> paroleRequest = new List<Prisoner>();
	public List<Prisoner> paroleRequestHistory = new List<Prisoner>();
	/// <summary>
	/// Holds the four-letter text "null", not a null reference, so a check against null will not
	/// match it; chatBubblePrisonerName uses the same text.
	/// </summary>
	public string lastDeniedExecution = "null";
	
	// Guards
	public List<Guard> guardList = new List<Guard>();
	/// <summary>
	/// Starts at Mathf.Infinity like createPrisonerTimer.
	/// </summary>
	public float createGuardTimer = Mathf.Infinity;
	public int guardIndex = 1;
	public List<GuardClass> guardsForHire = new List<GuardClass>();
	public List<GuardClass> guardsToSpawn = new List<GuardClass>();
	
	// Medics and patients
	public List<Medic> medicList = new List<Medic>();
	public List<Medic> medicsForHire = new List<Medic>();
	public List<Prisoner> prisonerPatientList = new List<Prisoner>();
	public List<Guard> guardPatientList = new List<Guard>();
	
	/// <summary>
	/// Both timers begin at Mathf.Infinity.
	/// </summary>
	public float milestoneTimer = Mathf.Infinity;
	public float eventTimer = Mathf.Infinity;
	
	// Menus
	public int actionMenuSelection = -1;
	public bool showWardensQuartersNewIcon = true;
	public bool gameActionMenu = true;
	public List<GameObject> menuObject = new List<GameObject>();
	
	/// <summary>
	/// The four parole request arrays all have 10 slots, and each slot stays null until assigned.
	/// </summary>
	public GameObject[] paroleRequestButton = new GameObject[10];
	public UILabel[] paroleRequestName = new UILabel[10];
	public UILabel[] paroleRequestCrime = new UILabel[10];
	public UISprite[] paroleRequestImage = new UISprite[10];
	
	/// <summary>
	/// The five upgrade arrays share a length of 5.
	/// </summary>
	public GameObject[] upgradeObject = new GameObject[5];
	public UILabel[] upgradeName = new UILabel[5];
	public UISprite[] upgradeIcon = new UISprite[5];
	public UILabel[] upgradeStock = new UILabel[5];
	public UILabel[] upgradeButtonLabel = new UILabel[5];
	
	/// <summary>
	/// Ten purchase arrays share a length of 15; reading an index of 15 or above from any of them
	/// throws IndexOutOfRangeException.
	/// </summary>
	public UIButton[] purchaseButton = new UIButton[15];
	public BoxCollider[] purchaseButtonCollider = new BoxCollider[15];
	public UILabel[] purchasePrice = new UILabel[15];
	public GameObject[] purchaseStarIcon = new GameObject[15];
	public GameObject[] purchaseSaleIcon = new GameObject[15];
	public GameObject[] purchaseLocked = new GameObject[15];
	public GameObject[] purchaseExpanded = new GameObject[15];
	public Transform[] purchaseGroup = new Transform[15];
	public GameObject[] purchaseButtonBackground = new GameObject[15];
	public GameObject[] purchaseBuyButtonBackground = new GameObject[15];
	/// <summary>
	/// Starts at -1, which lies outside every array index; actionMenuSelection above starts the
	/// same way.
	/// </summary>
	public int expandedIndex = -1;
	
	/// <summary>
	/// The seven floor menu arrays each have 5 slots.
	/// </summary>
	public Transform[] floorOption = new Transform[5];
	public UIButton[] floorOptionButton = new UIButton[5];
	public BoxCollider[] floorOptionButtonCollider = new BoxCollider[5];
	public UILabel[] floorMenuCost = new UILabel[5];
	public GameObject[] floorMenuButtonImage = new GameObject[5];
	public GameObject[] floorMenuExpanded = new GameObject[5];
	public GameObject[] floorMenuBuyButtonImage = new GameObject[5];
	
	/// <summary>
	/// The lengths differ: 7 message transforms, 5 stars, 6 gained/lost labels and 3 star price
	/// labels.
	/// </summary>
	public Transform[] wardensQuartersMenuMessage = new Transform[7];
	public Transform[] wardensQuartersMenuStar = new Transform[5];
	public UILabel[] milestoneMenu_label_gainedLost = new UILabel[6];
	public UILabel[] getStars_price = new UILabel[3];
	
	/// <summary>
	/// The five search result arrays each have 5 slots.
	/// </summary>
	public GameObject[] searchMenuResult = new GameObject[5];
	public UILabel[] searchMenuItem = new UILabel[5];
	public UILabel[] searchMenuReward = new UILabel[5];
	public GameObject[] searchMenuMoneyLabel = new GameObject[5];
	public GameObject[] searchMenuStarLabel = new GameObject[5];
	
	/// <summary>
	/// baseFloorCost is a float while the other floor costs are ints, so an expression mixing them
	/// produces a float.
	/// </summary>
	public float baseFloorCost = 5000;
	public int cellFloorCost = 7500;
	public int shopFloorCost = 15000;
	public int infirmaryFloorCost = 15000;
	public int gymFloorCost = 35000;
	public int moveFloorCost = 10000;
	
	// Action Cost
	public int searchCost = 5000;
	/// <summary>
	/// A float copy of the search cost, starting equal to searchCost at 5000.
	/// </summary>
	public float modifiedSearchCost = 5000;
	public int contrabandModifier = 1;
	/// <summary>
	/// These costs have no initializer, so they are 0 unless the scene object sets them.
	/// </summary>
	public int escapeCost;
	public int decreaseThirstCost;
	public int decreaseHungerCost;
	public int todayMessageReadCost;
	public int stockUpMessageReadCost;
	public int profitEstimateMessageReadCost;
	public int rushOrderMessageReadCost;
	public int boostInfirmaryCareCost;
	public int workoutSessionCost;
	public int openCommissaryCost;
	public int empowerGuardsCost;
	public int trialPeriodCost;
	public int secretCommissaryCost;
	public int experimentsCostHP;
	public int experimentsCostStrength;
	public int experimentsCostConduct;
	public int surgeryCost;
	public int ripetideCost;
	public int xTreamDrugCost;
	public int boostThirstCost;
	public int boostHungerCost;
	public int hireProCost;
	public int costCutCost;
	/// <summary>
	/// Starts at a finite 10, unlike the Mathf.Infinity timers beside it.
	/// </summary>
	public float upkeepTimer = 10;
	public float completeEventTimer = Mathf.Infinity;
	public float upgradeTimer = Mathf.Infinity;
	/// <summary>
	/// A fraction of 0.5.
	/// </summary>
	public float superMaxPercent = .5f;
	
	public int rushOrderCost;
	public int rushOrderSpeed;
	
	// Progression Specific Variables
	public float goalRevenuePerFloor = 50000;
	
	// List containing whether or not each object upgrade is on sale
	public List<bool> upgradeData_onSale = new List<bool>();
	// List containing the total number of upgrades to be performed on each object
	public List<int> upgradeData_numUpgrades = new List<int>();
	// List containing the number of upgrades that have been applied to each object
	public List<int> upgradeData_numUpgradesApplied = new List<int>();
	
	// Cell save data
	public List<bool> cellData_isIsolation = new List<bool>();
	/// <summary>
	/// The save data below keeps one list per attribute rather than one list of records, and every
	/// list starts empty.
	/// </summary>
	public List<bool> cellData_hasPillows = new List<bool>();
	public List<bool> cellData_hasRadio = new List<bool>();
	public List<bool> cellData_hasWindow = new List<bool>();
	public List<bool> cellData_hasSecurityCamera = new List<bool>();
	
	// Work bench save data
	public List<bool> workBenchData_hasPowerTools = new List<bool>();
	public List<bool> workBenchData_hasIndPowerTools = new List<bool>();
	public List<bool> workBenchData_hasSecurityCamera = new List<bool>();
	
	// Weight bench save data
	public List<bool> weightBenchData_hasBroFlex1 = new List<bool>();
	public List<bool> weightBenchData_hasBroFlex2 = new List<bool>();
	public List<bool> weightBenchData_hasSecurityCamera = new List<bool>();
	
	// Infirmary bed save data
	public List<bool> infirmaryBedData_hasMedTech1 = new List<bool>();
	public List<bool> infirmaryBedData_hasMedTech2 = new List<bool>();
	public List<bool> infirmaryBedData_hasMedTech3 = new List<bool>();
	public List<bool> infirmaryBedData_hasSecurityCamera = new List<bool>();
	
	// Prisoner save data
	public List<float> prisonerData_moveSpeed = new List<float>();
	/// <summary>
	/// Position and waypoint are each split into separate X, Y and Z float lists, as are guard
	/// positions; blood positions have only X and Y.
	/// </summary>
	public List<float> prisonerData_maxMoveSpeed = new List<float>();
	public List<float> prisonerData_health = new List<float>();
	public List<float> prisonerData_maxHealth = new List<float>();
	public List<float> prisonerData_energy = new List<float>();
	public List<float> prisonerData_maxEnergy = new List<float>();
	public List<float> prisonerData_strength = new List<float>();
	public List<float> prisonerData_maxStrength = new List<float>();
	public List<float> prisonerData_minStrengthPercent = new List<float>();
	public List<float> prisonerData_conduct = new List<float>();
	public List<float> prisonerData_maxConduct = new List<float>();
	public List<string> prisonerData_extraWeapon = new List<string>();
	public List<bool> prisonerData_isCelebrity = new List<bool>();
	public List<float> prisonerData_positionX = new List<float>();
	public List<float> prisonerData_positionY = new List<float>();
	public List<float> prisonerData_positionZ = new List<float>();
	public List<float> prisonerData_waypointX = new List<float>();
	public List<float> prisonerData_waypointY = new List<float>();
	public List<float> prisonerData_waypointZ = new List<float>();
	public List<int> prisonerData_locationFloor = new List<int>();
	public List<int> prisonerData_locationStairs = new List<int>();
	public List<bool> prisonerData_inCustody = new List<bool>();
	public List<bool> prisonerData_atStation = new List<bool>();
	public List<bool> prisonerData_inCell = new List<bool>();
	public List<bool> prisonerData_atWorkBench = new List<bool>();
	public List<bool> prisonerData_atWeightBench = new List<bool>();
	public List<bool> prisonerData_atInfirmaryBed = new List<bool>();
	public List<bool> prisonerData_atElectricChair = new List<bool>();
	public List<bool> prisonerData_haveRoutine = new List<bool>();
	public List<bool> prisonerData_usingRoutine = new List<bool>();
	public List<bool> prisonerData_usedGymThisMilestone = new List<bool>();
	public List<bool> prisonerData_usedShopThisMilestone = new List<bool>();
	public List<int> prisonerData_station = new List<int>();
	public List<int> prisonerData_cell = new List<int>();
	public List<int> prisonerData_workBench = new List<int>();
	public List<float> prisonerData_prisonTime = new List<float>();
	public List<int> prisonerData_numInstigations = new List<int>();
	public List<int> prisonerData_numMurders = new List<int>();
	public List<bool> prisonerData_paroled = new List<bool>();
	public List<bool> prisonerData_onParoleRequestList = new List<bool>();
	public List<bool> prisonerData_onParoleRequestHistoryList = new List<bool>();
	/// <summary>
	/// prisonerData_ID is a separate int list next to prisonerData_number, which is also an int
	/// list.
	/// </summary>
	public List<int> prisonerData_ID = new List<int>();
	public List<int> prisonerData_type = new List<int>();
	public List<int> prisonerData_color = new List<int>();
	public List<int> prisonerData_chatBubbleMessageIndex = new List<int>();
	public List<float> prisonerData_leadership = new List<float>();
	public List<bool> prisonerData_isLeader = new List<bool>();
	public List<int> prisonerData_number = new List<int>();
	public List<bool> prisonerData_isHostile = new List<bool>();
	
	// Prisoner hire save data
	public List<float> prisonerHireData_moveSpeedBase = new List<float>();
	public List<float> prisonerHireData_moveSpeedModifier = new List<float>();
	public List<float> prisonerHireData_healthBase = new List<float>();
	public List<float> prisonerHireData_healthModifier = new List<float>();
	public List<float> prisonerHireData_energyBase = new List<float>();
	public List<float> prisonerHireData_energyModifier = new List<float>();
	public List<float> prisonerHireData_strengthBase = new List<float>();
	public List<float> prisonerHireData_strengthModifier = new List<float>();
	public List<float> prisonerHireData_conductBase = new List<float>();
	public List<float> prisonerHireData_conductModifier = new List<float>();
	public List<string> prisonerHireData_extraWeapon = new List<string>();
	public List<bool> prisonerHireData_isCelebrity = new List<bool>();
	public List<int> prisonerHireData_ID = new List<int>();
	public List<int> prisonerHireData_type = new List<int>();
	
	/// <summary>
	/// Three int lists that start empty; guards have two such lists below.
	/// </summary>
	public List<int> commonPrisonerDatabase = new List<int>();
	public List<int> prisonerDatabase = new List<int>();
	public List<int> badassPrisonerDatabase = new List<int>();
	
	// Guard save data
	public List<float> guardData_moveSpeed = new List<float>();
	public List<float> guardData_maxMoveSpeed = new List<float>();
	public List<float> guardData_health = new List<float>();
	public List<float> guardData_maxHealth = new List<float>();
	public List<float> guardData_maxStrength = new List<float>();
	public List<float> guardData_salary = new List<float>();
	public List<string> guardData_extraWeapon = new List<string>();
	public List<float> guardData_positionX = new List<float>();
	public List<float> guardData_positionY = new List<float>();
	public List<float> guardData_positionZ = new List<float>();
	public List<int> guardData_locationFloor = new List<int>();
	public List<int> guardData_locationStairs = new List<int>();
	public List<bool> guardData_atInfirmaryBed = new List<bool>();
	public List<int> guardData_station = new List<int>();
	public List<bool> guardData_hasKevlar = new List<bool>();
	public List<int> guardData_governorState = new List<int>();
	public List<int> guardData_ID = new List<int>();
	public List<float> guardData_prisonTime = new List<float>();
	
	// Guard hire save data
	public List<float> guardHireData_salary = new List<float>();
	public List<float> guardHireData_moveSpeed = new List<float>();
	public List<float> guardHireData_health = new List<float>();
	public List<float> guardHireData_strength = new List<float>();
	public List<string> guardHireData_extraWeapon = new List<string>();
	public List<int> guardHireData_ID = new List<int>();
	
	public List<int> commonGuardDatabase = new List<int>();
	public List<int> guardDatabase = new List<int>();
	
	// Blood save data
	public List<float> bloodData_positionX = new List<float>();
	public List<float> bloodData_positionY = new List<float>();
	public List<float> bloodData_scaleX = new List<float>();
	public List<bool> bloodData_flipped = new List<bool>();
	
	// Inspector save data
	public List<int> inspectorIntData = new List<int>();
	/// <summary>
	/// Inspector save data is kept in two typed lists, one for ints and one for floats.
	/// </summary>
	public List<float> inspectorFloatData = new List<float>();
	
	// Prison Doormen's
	public GameObject cellDoor;
	public int cellDoorCost;

	// For Global Leaderboard
	public float leaderTimer = 300;
	/// <summary>
	/// leaderTimer just above starts at a finite 300.
	/// </summary>
	public bool stopPersisting;
	/// <summary>
	/// Unity does not serialize IEnumerator fields, so this stays null until code assigns it.
	/// </summary>
	public IEnumerator coroutine;
	
	public bool forceSubmit;
	public int playerID;
	
	public int prisonersBroken;
	public int breakReportCatnipStatus;
	public int numberOfMurders;
	public bool canSpawnMoneyBags = true;
	
	public AchievementStatus waiterStatus;
	public AchievementStatus acrobatStatus;
	public AchievementStatus taleSpinnerStatus;
	public AchievementStatus scribeStatus;
	public AchievementStatus espionStatus;
	public AchievementStatus migrantStatus;
	public AchievementStatus politicianStatus;
	public AchievementStatus clownStatus;
	public AchievementStatus hackerStatus;
	public AchievementStatus scholarStatus;
	public AchievementStatus trialStatus;
	public AchievementStatus arborStatus;
	public AchievementStatus uNETStatus;
	public AchievementStatus ahCloudStatus;
	public AchievementStatus goodSamaritanStatus;
	public AchievementStatus lockdownStatus;
	public AchievementStatus revengeStatus;
	public AchievementStatus revelationsStatus;
	public AchievementStatus shadyStatus;
	public AchievementStatus dialedInStatus;
	public AchievementStatus martyrStatus;
	public AchievementStatus lifelessStatus;
	public AchievementStatus informantStatus;
	public AchievementStatus villainStatus;	
	
	/// <summary>
	/// An array of 33 slots, sized on its own and not tied to the 24 individually named status
	/// fields above.
	/// </summary>
	public AchievementStatus[] achievementStatus = new AchievementStatus[33];
	
	
	// Download Leader Text File
	public TextMesh textMesh;
	public GameObject statsMenuCloseButton;
	public GameObject scrollNextButton;
	public GameObject anyLeaderboardLabel;
	
	public GameObject scrollBackButton;
	public GameObject scrollLabelBackground;
	public GameObject loadingMessage;
	
	
	// Character Strings
	public string jetName;
	public int jetNumber;
	public string harperName;
	public int harperNumber;
	public string leoName;
	public string sariName;
	public int sariNumber;


	// For Audio
	public AudioClip najudaChaChing;
	
	public GameObject bloodDirectPuddle;
	/// <summary>
	/// The blood puddle transform and sprite arrays both have 50 slots.
	/// </summary>
	public Transform[] bloodPuddlePool = new Transform[50];
	public tk2dSprite[] bloodPuddleSprite = new tk2dSprite[50];

	public GameObject moneyBagText;
	/// <summary>
	/// The money bag text transform and script arrays both have 10 slots.
	/// </summary>
	public Transform[] moneyBagTextPool = new Transform[10];
	public MoneyBagText[] moneyBagTextScriptPool = new MoneyBagText[10];

	// Chat bubbles
	public float chatBubbleTimer = Mathf.Infinity;
	/// <summary>
	/// Starts at -1 and is paired with the "null" text name below.
	/// </summary>
	public int chatBubblePrisonerIndex = -1;
	public string chatBubblePrisonerName = "null";
	
	public GameObject purchaseGroupTraining;
	public GameObject purchaseGroupMilestones;
	public GameObject purchaseGroupCommissary;

	//billing crap
	public string[] productIdentifiers = new string[4];
	/// <summary>
	/// skus has 4 slots like productIdentifiers above; items has no initializer.
	/// </summary>
	public string[] skus = new string[4];
	public InventoryItem[] items;
	
	// Economy save data
	public List<int> economyIntData = new List<int>();
	/// <summary>
	/// Economy save data is kept in one list per value type: int, float, bool and string.
	/// </summary>
	public List<float> economyFloatData = new List<float>();
	public List<bool> economyBoolData = new List<bool>();
	public List<string> economyStringData = new List<string>();
	
	// Floor save data
	public List<string> saveDataFloors = new List<string>();
	/// <summary>
	/// Four parallel-typed floor lists: names as strings, levels and prisoner time as ints, and
	/// last-searched as floats.
	/// </summary>
	public List<int> saveDataFloorLevels = new List<int>();
	public List<int> saveDataFloorPrisonerTime = new List<int>();
	public List<float> saveDataFloorLastSearched = new List<float>();
	
	//tracking
	public float currentEconomySaveInterval;
	public float economySaveInterval;
	public bool needsTransmission;
	
	public int popupValue;
	public List<int> popupValues;
	public int previousPayoutDate;
	
	public string advertisingID;
	public int analyticsSessionNum;
	
	// Black Market variables
	public int containerTrafficRateStep;
	
	public float saveIntervalCheck;
	public float saveIntervalMilestone;
	
	/// <summary>
	/// Finds its scene objects with GameObject.Find, which returns only active objects; a missing
	/// or inactive name yields null, and the chained GetComponent calls then throw.
	/// </summary>
	public void Awake()
	{
		// The mask is turned on first and turned off only at the end of LoadScreenTimer, so it
		// stays active for the whole loading phase.
		NGUITools.SetActive( menuMask, true);
		
		gameMenuGiftizButton = GameObject.Find("GameMenu_ButtonGiftiz");
		gameMenuGiftizButtonImage = (UISprite) GameObject.Find("GameMenu_GiftizButtonImage").GetComponent(typeof( UISprite ));
		
		gameMenuMusicVolumeDefault = GameObject.Find("GameMenu_MusicVolume");
		gameMenuMusicVolumeGiftiz = GameObject.Find("GameMenu_MusicVolumeGiftiz");
		// The cast is needed because the non-generic GetComponent returns Component.
		music = (AudioSource) GameObject.Find("Music").GetComponent(typeof(AudioSource));
		
		UpdateGiftizButton();
		
		// audio is the AudioSource on this object; both sources stay muted until other code
		// changes them.
		music.mute = true;
		audio.mute = true;
		
		// Requests 60 frames per second; the platform may still run slower.
		Application.targetFrameRate = 60;
		
		// These lookups must run before StartCoroutine below, because LoadScreenTimer reads
		// loadingScreenBackground and loadingScreenLabel in its first steps.
		loadingScreenBackground = GameObject.Find("LoadingScreen_Background");
		loadingScreenLabel = (UILabel) GameObject.Find("LoadingScreen_Label").GetComponent(typeof( UILabel ));
		adSpaceLabel = (UILabel) GameObject.Find("AdSpace_Label").GetComponent(typeof( UILabel ));
		scrollViewCancelButton = GameObject.Find("ScrollView_CancelButton");
		
		gameMenu = GameObject.Find("GameMenu");
		gameMenuCancelButton = GameObject.Find("GameMenu_CancelButton");
		
		// StartCoroutine runs LoadScreenTimer synchronously up to its first yield, so the
		// background scaling happens inside Awake itself.
		StartCoroutine(LoadScreenTimer());
	}
	
	/// <summary>
	/// Yields null in loops, resuming once per frame, to time the label blink against Time.time,
	/// and finishes the HUD setup after loading ends.
	/// </summary>
	public IEnumerator LoadScreenTimer()
	{
		// 0.5 is an absolute time, not an offset, so if the coroutine starts after 0.5 seconds of
		// game time the first hide happens on the first pass.
		float timer = 0.5f;
		// Sets only the y scale to 1500 and keeps x and z as they were.
		loadingScreenBackground.transform.localScale = new Vector3(loadingScreenBackground.transform.localScale.x, 1500, loadingScreenBackground.transform.localScale.z);
		
		// The condition is tested only after a full hide and show cycle. Starting near time 0, the
		// label hides at 0.5 and shows at 1.0. At 1.0 the test is still true, so it hides at 1.5
		// and shows at 2.0, and the loop can exit at about 2.0 at the earliest.
		while(((!doneLoading) || (Time.time < 1.5f)))
		{
			// Each wait yields once per frame until the target time passes, so the actual blink
			// length rounds up to a frame boundary.
			while(timer > Time.time){ yield return null; }
			NGUITools.SetActive( loadingScreenLabel.gameObject, false);
		
			// Each new target is relative to the current time, so any frame overshoot delays the
			// rest of the cycle rather than piling up.
			timer = Time.time + 0.5f;
			while(timer > Time.time){ yield return null; }
			NGUITools.SetActive( loadingScreenLabel.gameObject, true);		
		
			timer = Time.time + 0.5f;
		}	
		
		// Looked up only after loading completes, so the object must be active by then.
		upperHUDContent = GameObject.Find("UpperHUDContent").transform;
		
		AdMobAndroid.createBanner("ADMOB_AD_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		// With a banner height of 100 the offset is -(50) - 10 = -60, and with 66 it is -43. Menus
		// shifted by this value move down by half the banner height plus 10.
		menuOffsetForAdBanner = -(inputManager.adBannerYSize/2) - 10;
		
		// Adds the offset to the current local y, so running this again would shift the menu a
		// second time.
		rateGameMenu.transform.localPosition = new Vector3(rateGameMenu.transform.localPosition.x, rateGameMenu.transform.localPosition.y + menuOffsetForAdBanner, rateGameMenu.transform.localPosition.z);
		
		chatBubbleMenu.transform.localPosition = new Vector3(chatBubbleMenu.transform.localPosition.x, chatBubbleMenu.transform.localPosition.y + menuOffsetForAdBanner, chatBubbleMenu.transform.localPosition.z);
		// The tutorial menu moves down by the full banner height rather than by
		// menuOffsetForAdBanner.
		tutorialMenu.transform.localPosition = new Vector3(tutorialMenu.transform.localPosition.x, tutorialMenu.transform.localPosition.y - inputManager.adBannerYSize, tutorialMenu.transform.localPosition.z);
		
		// hack for ipad
		if(inputManager.adBannerYSize == 66)
		{
			// The branch runs only when the banner height is exactly 66. Scaling the menus to 0.8
			// and the cancel button to 1.25 cancels out, because 0.8 × 1.25 = 1.0, when the button
			// sits under gameMenu.
			gameMenu.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			gameMenuCancelButton.transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
			
			panelScrollView.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			scrollView.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			
			// Replaces the button position outright with fixed coordinates instead of adding an
			// offset.
			scrollViewCancelButton.transform.localPosition = new Vector3(190f, 220f, 0f);
		}

		// The loading label is hidden explicitly, because the blink loop always leaves it visible
		// after its last show step.
		NGUITools.SetActive(loadingScreenLabel.gameObject, false);
		NGUITools.SetActive(loadingScreenBackground, false);
		
		// The HUD buttons and ad label become active only here, after loading, the banner request
		// and the menu offsets are done.
		NGUITools.SetActive(hudCurrency,  true);
		NGUITools.SetActive(peopleButton,  true);
		NGUITools.SetActive(shopButton,  true);
		NGUITools.SetActive(infoButton,  true);
		NGUITools.SetActive(gameButton,  true);
		NGUITools.SetActive(gameCenterButton,  true);
		NGUITools.SetActive(adSpaceLabel.gameObject, true);
		NGUITools.SetActive(menuMask, false);
		
		// Debug options are enabled last, after the HUD is shown.
		if(debugEnabled)
		{
			EnableDebugOptions(true);
		}
	}
}
