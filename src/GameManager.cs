using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public partial class GameManager : MonoBehaviour {

	// Data storage object between scenes.
	Data data;
	
	// Floor
	public Transform  floorCellsPrefab;
	public Transform  floorShopPrefab;
	public Transform  floorGymPrefab;
	public Transform  floorInfirmaryPrefab;
	public Transform  stairsPrefab;
	  /// <summary>
	  /// Private, unlike the prefab fields around it. It cannot be wired in the Inspector and must
	  /// be set in code before use.
	  /// </summary>
	  Transform  stairsNub;
	public Transform  floorWardensQuartersPrefab;
	public Waypoints  waypoints;
	public InputManager  inputManager;
	public int numFloors;
	  Transform  roofAndSky;
	public Transform  floorSign; // Navigation Arrow
	
	// Special Floors
	  int modFloor; // Index of floor player is modifying
	  Vector3 modFloorMenuPos; // Position of menu while modifying a floor

	// Electric Chair
	public bool electricChairOccupied;
	public Transform  electricChair;
	
	// Security Camera
	  bool superMax;
	  bool showSuperMaxMessage;
	  bool securityCamerasUnlocked;
	  GameObject  metalDetector;
	  tk2dSprite  metalDetectorLight;
	public bool metalDetectorUnlocked;
	public float metalDetectorTimer;
	  float metalDetectorLightTimer;
	
	// Wardens Quarters Display
	  int numSkeletons;
	  bool unlockPlaqueMessage;
	
	// Overhead Station Marker
	  Transform  stationSelectionOutline;
	  tk2dSprite  stationSelectionOutlineSprite;
	  tk2dSpriteAnimator  stationSelectionOutlineAnim;

	// Prisoners
	public GameObject  prisonerPrefab;
	  float prisonerSpawnTimer;
	public int numPrisoners;
	  int prisonerCommonIndex; // Index to keep track of common prisoners
	  int prisonerBadassIndex; // Index to keep track of badass prisoners
	  int numPrisonersForHire;
	  int numGuardsForHire;
	
	// Parole Requests
	  bool activeParoleComplete;
	  int activeParoleRequest;
	  string activeParoleRequestRemark;
	  float paroleRequestTimer;
	  bool correctVerdict;
	  int numConsecutiveCorrectVerdict;
	
	// Visit from Governor
	  bool showGovVisitMessage;
	  bool hiredCousin;
	public Guard cousin;
	public bool superExecutionEventUnlocked;
	public bool executionEventSuccessful;
	public Prisoner prisonerToExecute;

	// Visit from Governator
	public bool haveGovernor;
	public Guard governor;
	public bool governatorUnlocked;
	  bool wrongfulParoleDenial;
	
	// Floor Supplying Goods
	public int wardensQuartersFloor;
	
	// Guards
	public GameObject  guardPrefab;
	  float guardSpawnTimer;
	  int guardCommonIndex; // Index to keep track of common guards
	public int numGuards;
	public bool haveWarden;
	public bool haveCousin;

	// Medics
	public bool usedMedics; // Medic offer shown at least once.
	
	// Inspector
	public GameObject  inspectorObject;
	public Inspector inspector;
	public int numInspectorsKilled;
	
	// Overall Game Behaviors
	public bool gamePaused;
	  bool paidMoveFloorCost;
	public GameObject  activeSelection;
	  Guard guard;
	  GameObject  guardObject;
	public Prisoner  prisoner;
	  GameObject  prisonerObject;
	  Cell cell;
	  WorkBench workBench;
	  WeightBench weightBench;
	  InfirmaryBed infirmaryBed;
	public GameObject menuMask;
	
	// Cost to purchase floors. Sets gameManager.floorCost when show floor menu.
	  int floorTypeCost;
	
	// Upgrade Floor
	  int numApplicableUpgrades;
	
	// Wardens Quarters Offer
	  bool showWardensQuartersOffer;
	
	// Timing and Average functions
	  float sessionStartTime;
	
	// Camera
	public int cameraRestPosition;
	
	
	///////////////////////////////
	//	GUI				 		 //
	///////////////////////////////
	
	// Scale for GUI
	public float guiSize;
	
	  bool showDebug;
	  GameObject  guiFPSCounter;
	
	// HUD Content
	  GameObject  hudCurrency;
	  UILabel moneyLabel;
	  UILabel buxLabel;
	
	// HUD Buttons
	  GameObject  peopleButton;
	  GameObject  shopButton;
	  GameObject  infoButton;
	  GameObject  gameButton;
	  GameObject  gameCenterButton;
	  GameObject  debugButton;
	
	// Guard, Prisoner, and Object Inspector
	  GameObject  inspectorShared;
	  GameObject  inspectorGuard;
	  GameObject  inspectorPrisoner;
	  UILabel nameLabel; // ie. "Guard 014"
	  UILabel  timeSalaryLabel;
	  UISprite  inspectorCharacter; // Character portrait circle
	  Transform  inspectorHealthBar;
	  GameObject  inspectorRoutineIcon;
	  GameObject  inspectorLeaderIcon;
	  Transform  inspectorPrisonerEnergyBarEmpty;
	  Transform  inspectorPrisonerEnergyBarFull;
	  GameObject  inspectorPrisonerEnergyBarMaxEmpty;
	  GameObject  inspectorPrisonerEnergyBarMaxFull;
	  Transform  inspectorPrisonerStrengthBarEmpty;
	  Transform  inspectorPrisonerStrengthBarFull;
	  Transform  inspectorPrisonerStrengthBarMin;
	  GameObject  inspectorPrisonerStrengthBarMaxEmpty;
	  GameObject  inspectorPrisonerStrengthBarMaxFull;
	  Transform  inspectorPrisonerConductBarEmpty;
	  Transform  inspectorPrisonerConductBarFull;
	  GameObject  inspectorPrisonerConductBarMaxEmpty;
	  GameObject  inspectorPrisonerConductBarMaxFull;
	  Transform  inspectorGuardHealthBarEmpty;
	  Transform  inspectorGuardHealthBarFull;
	  Transform  inspectorGuardStrengthBarFull;
	  Transform  inspectorGuardSpeedBarFull;
	
	// Debug
	  GameObject  debugBar;
	  UILabel debugBarLabel;
	  
	// Overall HUD scene behaviors
	public bool  showingInspectorGuard;
	  bool showingInspectorPrisoner;
	  float inspectorTimer;
	
	// Action Menu (Center-Bottom-Button)
	  GameObject  actionMenuShared;
	  GameObject  actionMenuIcon;
	  UISprite actionMenuIconSprite;
	  GameObject  actionMenuSelected;
	  Transform  actionMenuSelectedTransform;
	  GameObject  actionMenuButton1;
	  GameObject  actionMenuButton2;
	  GameObject  actionMenuButton3;
	  GameObject  actionMenuButtonFrames1;
	  GameObject  actionMenuButtonFrames2;
	  UISprite actionMenuCharacter1;
	  UISprite actionMenuCharacter2;
	  UISprite actionMenuCharacter3;
	
	// Overall Action Menu scene behaviors
	  bool showingActionMenu;
	  GameObject  actionMenuButtonFireGuard;
	  GameObject  actionMenuButtonHostile;
	  GameObject  actionMenuButtonReleasePrisoner;
	  GameObject  actionMenuButtonRoutine;
	  UIImageButton actionMenuButtonRoutineImage;
	  GameObject  actionMenuButtonUpgrade;
	  GameObject  actionMenuButtonDeselect;
	  GameObject  actionMenuButtonSearch;
	  GameObject  peopleButtonAlert;
	  GameObject  shopButtonAlert;
	  GameObject  paroleButtonAlert;
	public float activeSelectionTimer;
	
	// Message Menu Generics
	  ConfirmType confirmType; // Confirm yes/no for various actions
	  string menuCellsString;
	  string menuShopString;
	  string menuGymString;
	  string menuInfirmaryString;
	
	// Set by ChangeRoutineState to pass to inspectorScript for creating routine icon
	  UISprite routineButtonIcon;
	
	// Banner Ad Support
	  float menuOffsetForAdBanner;
	  Transform  upperHUDContent;
	  UIPanel panelHUD;
	  UIPanel panelScrollView;
	  UIDraggablePanel panelScrollDraggable;
	  UIPanel panelCancelButton;
	  UIPanel panelWorld;
	
	// Menu Variables for Menu script
	  TweenPosition  tweenMenuPosition;

	
	///////////////////////////////
	//	UIScrollView			 //
	///////////////////////////////
	
	  GameObject  scrollView;
	  GameObject  scrollViewPanelObject;
	  Transform  scrollViewFrame;
	  Transform  scrollView_Background;
	  BoxCollider  scrollView_MaskLower;
	  UIScrollBar scrollViewBar;
	  GameObject  cancelButtonPanelObject;
	  GameObject  scrollViewCancelButton;
	  TweenPosition  tweenPosition;
	  TweenScale  tweenScale;
	  TweenColor  tweenColor;
	  SpringPanel  springPanel;
	
	
	///////////////////////////////
	//	Parole Menu				 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuParole;
	  GameObject  paroleMenu;
	  UILabel paroleMenuMessage;
	
	
	///////////////////////////////
	//	Hire Menu				 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuHire;
	  GameObject  hireMenu;
	  UILabel hireMenuPrisonersAvailable;
	  UILabel hireMenuGuardsAvailable;
	  UIButton viewGuardsButton;
	
	
	///////////////////////////////
	//	Event Menu				 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuEvent;
	  bool menuEventComplete;
	  GameObject  eventMenu;
	  UILabel eventMenuMessageBody;
	  GameObject  eventMenuReward;
	  UILabel eventMenuRewardMessage;
	  GameObject  eventMenuButtonAcceptDecline;
	  GameObject  eventMenuButtonOKAccept;
	  GameObject  eventMenuButtonOK;
	  string eventMenuRewardString;
	  GameObject  eventMenuRewardStar;
	  Transform  eventMenuPaperUpper;
	  Transform  eventMenuPaperLower;
	
	
	///////////////////////////////
	//	Rap Sheet Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuRapSheet;
	  bool menuParoleComplete;
	  GameObject  rapSheetMenu;
	  string rapSheetMenuTitle;
	  UILabel rapSheetName;
	  UILabel rapSheetTime;
	  UILabel rapSheetFights;
	  UILabel rapSheetMurders;
	  UILabel rapSheetCrime;
	  UILabel rapSheetRemarks;
	  GameObject  rapSheetParoleButtons;
	  UISprite rapSheetPrisoner;
	
	
	///////////////////////////////
	//	Profile Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuProfile;
	  GameObject  profileContent;
	  GameObject  profileButtons;
	  GameObject  profilePrisoner;
	  GameObject  profileGuard;
	  
	  GameObject  profileEnergy;
	  GameObject  profileStrength;
	  GameObject  profileConduct;
	  GameObject  profileHealth;
	  GameObject  profileSpeed;
	
	  UILabel profileGuardName;
	  UILabel profileGuardNotes;
	  UILabel profileGuardTime;
	  UILabel profileGuardSalary;
	  UISprite profileGuardImage;
	
	// Character Profile
	  Transform  profileConductBarFull;
	  Transform  profileConductBarEmpty;
	  GameObject  profileConductBarMaxFull;
	  GameObject  profileConductBarMaxEmpty;
	  Transform  profileEnergyBarFull;
	  Transform  profileEnergyBarEmpty;
	  GameObject  profileEnergyBarMaxFull;
	  GameObject  profileEnergyBarMaxEmpty;
	  Transform  profileStrengthBarFull;
	  Transform  profileStrengthBarEmpty;
	  GameObject  profileStrengthBarMaxFull;
	  GameObject  profileStrengthBarMaxEmpty;
	  GameObject  profileStrengthBarMin;
	  Transform  profileHealthBarFull;
	  Transform  profileHealthBarEmpty;
	  Transform  profileSpeedBarFull;
	  Transform  profileSpeedBarEmpty;
	
	// Index to each the particular prisoner/guard being seeen in menu
	  int profileIndex;
	  
	
	///////////////////////////////
	//	View Guard Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuViewGuard;
	  GameObject  viewGuardMenu;
	  UILabel viewGuardName;
	  UILabel viewGuardNotes;
	  UILabel viewGuardSalary;
	  Transform  viewGuardStrengthBarFull;
	  Transform  viewGuardHealthBarFull;
	  Transform  viewGuardSpeedBarFull;
	  GameObject  viewGuardContent;
	  UILabel viewGuardMessage;
	  
	// Index to each the particular prisoner being seeen in menu
	  int viewGuardIndex;
	
	  
	///////////////////////////////
	//	Upgrade Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuUpgrade;
	  GameObject  upgradeMenu;
	  string upgradeMenuStockString;
	  string upgradeMenuRemoveString;
	  string upgradeMenuAddString;
	  string upgradeMenuNoInventoryString;
	  string upgradeMenuEatString;
	  string upgradeMenuDrinkString;
	
	// Upgrade Choice
	  int upgradeIndex;

	
	///////////////////////////////
	//	Purchase Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuPurchase;
	  GameObject  purchaseMenu;
	  Transform purchaseMenuContent; // Vertical grouping for Base Object and Upgrades carried over from Shop Build

	// Upgrade Choice
	  bool canPurchaseMenuItem;
	
	
	///////////////////////////////
	//	Floor Menu				 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuFloor;
	  GameObject  floorMenu;
	  GameObject floorOptionContent; // Vertical grouping for Base Object and Upgrades carried over from Shop Build
	
	// Wardens Quarters Offer
	  UILabel wardensQuartersPrice;
	  int wardensQuartersMessageSize;
	
	// Offer Wardens Quarters floor
	  GameObject  floorOption4_moneyIcon;
	
	
	///////////////////////////////
	//	Move Floor Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuMoveFloor;
	  GameObject  moveFloorMenu;
	
	
	///////////////////////////////
	//	Confirm Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuConfirm;
	  GameObject  confirmMenu;
	  UILabel confirmMenuMessage;
	
	
	///////////////////////////////
	//	Rate this Game Menu		 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuRateGame;
	  GameObject  rateGameMenu;
	
	
	///////////////////////////////
	//	Facebook Menu		 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuFacebook;
	  GameObject  facebookMenu;
	  bool showFacebookPrompt;
	  
	
	///////////////////////////////
	//	Dead Warden Menu 		 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuDeadWarden;
	  GameObject  deadWardenMenu;
	  UILabel deadWardenMessage;
	
	
	///////////////////////////////
	//	Game Menu				 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuGame;
	  GameObject  gameMenu;
	  GameObject  gameMenuCancelButton;
	  UISlider musicVolumeSlider;
	  UISprite gameMenuGiftizButtonImage;
	  GameObject  gameMenuGiftizButton;
	  GameObject  musicVolume;
	  bool usingGiftizButton;
	  GameObject  gameMenuMusicVolumeDefault;
	  GameObject  gameMenuMusicVolumeGiftiz;
	  
	
	///////////////////////////////
	//	Debug Menu		  		 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuDebug;
	  GameObject  debugMenu;
	
	
	///////////////////////////////
	//	Milestone Menu			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuMilestone;
	  GameObject  milestoneMenu;
	  Transform  milestoneMenuBase;
	  UILabel milestoneMenu_prisoners;
	  UILabel milestoneMenu_prisonerBudget;
	  UILabel milestoneMenu_guards;
	  UILabel milestoneMenu_guardPayroll;
	  UILabel milestoneMenu_licensePlates;
	  UILabel milestoneMenu_shopIncome;
	  UILabel milestoneMenu_billableSeconds;
	  UILabel milestoneMenu_medicalCosts;
	  UILabel milestoneMenu_deaths;
	  UILabel milestoneMenu_funeralCosts;
	  UILabel milestoneMenu_numContraband;
	  UILabel milestoneMenu_contrabandEarnings;
	  UILabel milestoneMenu_netRevenue;
	  UILabel milestoneMenu_label_netRevenue;
	  GameObject  milestoneMenuSuperMax;
	  Transform  milestoneMenu_superMaxFull;
	  UILabel milestoneMenu_superMaxPercent; // "All Systems Nominal"
	  UILabel milestoneMenu_superMax_deaths;
	  UILabel milestoneMenu_superMax_fights;
	  UILabel milestoneMenu_superMax_income;
	  string menuPrisonersString;
	  string menuGainedString;
	  string menuLostString;
	  string menuForString;
	
	
	///////////////////////////////
	//	Message Menu 		 	 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuMessage;
	  GameObject  messageMenu;
	  UILabel messageMenuMessageBody;
	  Transform  messageMenuOKButton;
	public bool floorLevelingUnlocked;
	  Transform  messageMenuPaperUpper;
	  Transform  messageMenuPaperLower;
	  float paperOffset;

	
	///////////////////////////////
	//	Short Message Menu 		 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuShortMessage;
	  GameObject  shortMessageMenu;
	  UILabel shortMessageMenuMessage;
	
	
	///////////////////////////////
	//	Get Stars Menu 		 	 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuGetStars;
	  GameObject  getStarsMenu;
	
	
	///////////////////////////////
	//	Upgrade Floor Menu 		 //
	///////////////////////////////
	
	
	// Menu Behaviors
	  bool menuUpgradeFloor;
	  GameObject  upgradeFloorMenu;
	  UILabel upgradeFloorMenu_upgradeCost;
	  UILabel upgradeFloorMenu_floorLevel;
	  UILabel upgradeFloorMenu_floorLevelLabel;
	  Transform  upgradeFloorMenu_label_money;
	  UILabel upgradeFloorMenu_label_help;
	  GameObject  upgradeFloorMenu_buttonUpgrade;
	  GameObject  upgradeFloorMenu_moneyLabel;
	  GameObject  upgradeFloorMenu_maxUpgradeLabel;
	  string upgradeFloorMenu_LevelLabel;
	
	
	///////////////////////////////
	//	Loading Screen	 		 //
	///////////////////////////////
	
	  GameObject  loadingScreenBackground;
	  UILabel loadingScreenLabel;
	  UILabel adSpaceLabel;

	
	///////////////////////////////
	//	Chat Bubble	 			 //
	///////////////////////////////
	public bool menuChatBubble;
	  GameObject  chatBubbleMenu;
	public UILabel chatBubbleMenuMessage;
	
	///////////////////////////////
	//	Google Play	 			 //
	///////////////////////////////
	  bool menuGooglePlay;
	  GameObject  googlePlayMenu;
	
	
	///////////////////////////////
	//	Tutorial	 			 //
	///////////////////////////////
	
	  bool menuTutorial;

	  GameObject  tutorialMenu;
	  Transform  tutorialMenuBackground;
	  UILabel tutorialMenuMessage;
	  GameObject  tutorialMenuButtonSkip;
	  GameObject  tutorialMenuButtonNext;
	  UILabel tutorialMenuButtonNextLabel;
	  GameObject  tutorialMenuNoRoutineIcon;
	  
	  GameObject  tutorialHighlightMenu;
	  GameObject  tutorialHighlightHire;
	  GameObject  tutorialHighlightInspector;
	  GameObject  tutorialHighlightShop;
	  GameObject  tutorialHighlightUpgrade;
	  
	  GameObject  tutorialMenuAffinityContent;
	  GameObject  tutorialMenu_symbol_checkmark;
	  GameObject  tutorialMenu_symbol_heart;
	  GameObject  tutorialMenu_symbol_hostile;
	  UISprite tutorialMenu_character2; // this is being used in a clever way by the tutorial
	
	public bool tutorialDisabled;
	public bool introTutorialComplete;
	public bool custodyTutorialComplete;
	public bool starsTutorialComplete;
	public bool moveFloorTutorialComplete;
	public bool electricChairTutorialComplete;
	public bool searchTutorialComplete;
	public bool prisonerAffinityTutorialComplete;
	public bool leaderTutorialComplete;
	public bool mainTutorialComplete;
	
	
	///////////////////////////////
	//	Search Menu  			 //
	///////////////////////////////

	  bool menuSearchPrompt;
	  GameObject  searchPromptMenu;
	  UILabel searchPromptMessage1;
	  UILabel searchPromptMessage2;
	  Transform  searchPromptMoneyLabel;
	  float defaultSearchPromptMoneyLabelPosition;
	  GameObject  searchPromptMenuContent;
	  GameObject  searchPromptMenuInProgress;
	  
	

	///////////////////////////////
	//	Search Menu  			 //
	///////////////////////////////
	
	// Menu Behaviors
	  bool menuSearch;
	  GameObject  searchMenu;
	  UILabel searchMenuTotal;
	  GameObject  searchMenuLabelNone;
	  Transform  searchMenuTotalMoneyLabel;
	
	///////////////////////////////
	//	Score			  		 //
	///////////////////////////////
	
	// Formatted string to be Labels.for GUI
	  float money;
	  string  moneyText;
	  int bux;
	  string  buxText;
	
	public int payroll;
	
	///////////////////////////////
	//	Costs			  		 //
	///////////////////////////////
	
	// Cost to move floor: floor in different location -> new HQ
	public int deathCost;
	public int electricChairCost;
	public int healCost;
	
	///////////////////////////////
	//	Bonuses/Rewards	  		 //
	///////////////////////////////

	// Prisoners who used the shop/gym since last milestone get a daily bonus
	  int prisonerBonus; // How much to add to a prisoner's bonus based off of number of floors.
	
	///////////////////////////////
	//	Floor Counts	  		 //
	///////////////////////////////
	
	  int numCellFloors;
	  int numShopFloors;
	  int numGymFloors;
	  int numInfirmaryFloors;
	  bool haveWardensQuarters;
	
	
	///////////////////////////////
	//	Milestone						 //
	///////////////////////////////
	
	
	  float netRevenueThisMilestone;
	  int bonusesThisMilestone;
	public int numPlatesMadeThisMilestone;
	public float licensePlateIncomeThisMilestone;
	  /// <summary>
	  /// Without the ThisMilestone suffix, this count is not tied to the current milestone the way
	  /// the counters that follow are.
	  /// </summary>
	  int numDeaths;
	public int numDeathsThisMilestone;
	public int numElectricChairDeathsThisMilestone;
	public int numHostileThisMilestone;
	public int numDamageThisMilestone;
	public int numHealsThisMilestone;
	public int numCelebrityDamageThisMilestone;
	public int numInstigationsThisMilestone;
	  int numContrabandFoundThisMilestone;
	  int contrabandEarningsThisMilestone;

	// Celebrities and Superstars. Affect cost for Cop and + revenue for moving up floors.
	public Prisoner celebrityPrisoner;
	
	///////////////////////////////
	//	Upkeep			  		 //
	///////////////////////////////
	
	// Periodically takes bite of income to represent utilities and other cost of keeping prison running.
	  int upkeep;
	  
	///////////////////////////////
	//	General Use				 //
	///////////////////////////////
	
	// Time played since first floor purchased.
	public int totalGameTime;
	
	// Bonuses per milestone for prisoners who used the gym or shop.
	  int prisonerBonusesThisMilestone;
	
	// Salaries of all guards for current milestone
	  int guardWagesThisMilestone;
	
	///////////////////////////////
	//	Events			  		 //
	///////////////////////////////
	public EventClass activeEvent;
	  string activeEventText;
	  bool activeEventPlayerOption;
	  bool activeEventComplete;
	public bool  activeEventInProgress;
	  int numEventsSinceInspection;
	  int numEventsSinceExecution;

	///////////////////////////////
	//	Floor Leveling	  		 //
	///////////////////////////////
	
	  int floorUpgradeCost;

	///////////////////////////////
	//	Achievements	  		 //
	///////////////////////////////
	
	// Track total number of floor upgrades for achievements
	public int totalNumFloorUpgrades;
	
	// Track total number of corrections applied for achievements
	  int numTotalUpgrades;
	
	// Track total number of parole requests granted correctly
	  int numCorrectParoleGranted;
	
	// Track total number of license plates made
	  int numTotalLicensePlatesMade;
	
	// Track total number of cake consumed
	public int numChocolateCakesConsumed;

	// Track total number of energy drinks consumed
	public int numEnergyDrinksConsumed;
	
	// Track total number of successful execution events
	  int numSuccessfulExecutionEvents;

	// Track total number of times player saved a celebrity from death
	  int numCelebritiesKeptSafe;
	
	// Track total number of inspections
	  int numTotalInspections;

	// Track best milestone net revenue
	  float bestMilestoneRevenue;

	// Achievement status: 0 - not started, 1 - started but not complete, 2 - complete
	  int achievement008increments; // track the Doc Holliday achievement progress
	  int numRareContrabandFound;
	
	// Strings for complete time display
	public String hoursString;
	public String minutesString;
	

	///////////////////////////////
	//	Audio	  				 //
	///////////////////////////////
	  AudioSource music;
	
	// Used by other scripts for playing one shots
	  AudioClip clickSound;
	  AudioClip cashSound;
	  AudioClip newHireSound;
	  AudioClip newSaleSound;
	  AudioClip newParoleSound;
	  AudioClip doorbellSound;
	  /// <summary>
	  /// A float time, compared against the current time to decide whether the doorbell may play
	  /// again.
	  /// </summary>
	  float doorbellPlayTime; // don't play sound if has been played within this amount of time attempting to play a new iteration
	  AudioClip deniedSound;
	  AudioClip constructionSound;
	  AudioClip metalDetectorSound;
	  AudioClip chatBubbleSound;
	  AudioClip escapeSound;
	  AudioClip newMessageSound;
	  AudioClip cellDoorSound;
	  AudioClip metalClickSound;
	
	///////////////////////////////
	//	VFX		  				 //
	///////////////////////////////
	
	// Blood
	public GameObject bloodPuddlePrefab;  
	/// <summary>
	/// Points to the next pool slot to reuse. Wrapping it back to 0 at the pool length keeps it
	/// inside both arrays.
	/// </summary>
	public int bloodPuddleIndex;
	
	// Money
	  GameObject  moneyBagTextPrefab;
	  int moneyBagTextIndex;
	
	///////////////////////////////
	//	chat bubble		  		 //
	///////////////////////////////
	  GameObject  chatBubblePrefab;
	public Transform  chatBubble; // to hold the specific chat bubble instance
	  GameObject  chatBubbleWarning;
	  
	public Prisoner chatBubblePrisoner;
	public int numStoriesComplete; // used to punch up dialogue
	
	///////////////////////////////
	//	in-app purchase  		 //
	///////////////////////////////
	
	// true after we've loaded the initial data
	  bool haveProductData = false;
	  bool purchasedWardensQuarters = false;

	  /// <summary>
	  /// Set while a store purchase is pending, so that a second request is not started before the
	  /// first result comes back.
	  /// </summary>
	  bool waitingForPurchaseResult = false;

	// Google play
	  bool shouldBeSignedInWithGooglePlay;
	  String androidKey; // ** Android public key ** //
	
	// Amazon / Google play can't true for undefined until check on startup
	  bool billingSupported = false;
	
	// Game Center stuff
	  bool seenFailedGameCenterMessage;
	
	///////////////////////////////
	//	Tutorial Stuff	  		 //
	///////////////////////////////
	public bool tutorialActive;
	public int tutorialStep;

	  bool doneLoading;
	  bool loadSuccessful;
	
	/////////////////////
	// SAVE DATA
	/////////////////////
	
	  bool saveOnQuit;
	
	// Data saved for file writing.
	  String saveDateTime;

}
