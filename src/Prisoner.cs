using UnityEngine;
using System.Collections;

[System.Serializable]
public class Prisoner : MonoBehaviour
{
	private GameManager gameManager;	        //Reference to the GameManager script.
	private InputManager inputManager;          //Reference to the InputManager script.
	private Data data;					        //Reference to the Data script.
	
	public Transform myTransform;				//Reference to prisoner's transform.
	private Transform cameraTransform;          //Reference to the camera transform.
	private Transform target;			        //The prisoner's current target.
	private Guard targetGuard;			        //Reference to a target Guard script.
	private Prisoner targetPrisoner;            //Reference to a target prisoner script.
	private Inspector targetInspector;          //Reference to a target inspector script.
	public Vector3 targetPosition;				//The prisoner's world destination.
	private Vector3 lastTargetPosition;         //The prisoner's last target destination.
	public Location currentLocation;			//The prisoner's floor and stairs location.
	public Location targetLocation;				//The prisoner's destination floor and stairs location.
	private bool usingWaypoint;					//Bool to toggle whether we are using a waypoint.
	private Waypoints waypoints;                //Reference to the Waypoints script.
	private Location nextLocation;				//The prisoner's next location on the waypoint route.
	private Transform selectionOutline;         //Reference to the selectionOutline object.
	private Transform destinationIndicator;     //Reference to destination indicator gameObject.
	private bool reachedDestination = true;		//Has the prisoner reached its destination.
	
	//Station placeholders
	private Transform selectedStation;			//Reference to the selected station the prisoner is moving to.
	public Transform cell;
	public Cell cellScript;
	public Transform workBench;
	public WorkBench workBenchScript;
	public Transform weightBench;
	public WeightBench weightBenchScript;
	public Transform infirmaryBed;
	public InfirmaryBed infirmaryBedScript;
	private float zPosition = -10;				//Default z position for prisoner.
	private float zPositionStairs = -90;		    //Alternate z position for prisoner on stairs.
	private Vector3 targetWorldPositionOnExit;	//Variable used to set UpdateTargetPosition when prisoner exits a station.
	private Transform targetStationOnExit;	    //Variable used to set StationSelected when prisoner exits a station.
	
	//Prison Stats
	public string inmateName;					//The prisoner's name.
	public float maxHealth;						//The prisoner's maximum health points.
	public float health;						//The prisoner's health points.
	public HealthBar healthBar;					//Reference to the HealthBar script.
	public float maxEnergy = 20;				//The prisoner's maximum energy points.
	public float energy = 20;					//The prisoner's energy level.
	public float maxStrength;					//The prisoner's maximum strength level.
	public float minStrength;					//The prisoner's minimum strength level.
	public float minStrengthPercent = 0.25f;	//The prisoner's minimum strength level percent.
	public float strength;						//The prisoner's current strength level.
	public float maxConduct;					//The prisoner's maximum conduct level.
	public float conduct;						//The prisoner's conduct level.
	
	private float energyTimer;					//Timer for consuming energy.
	private float maxMoveSpeed;					//The standard maximum movespeed.
	public float moveSpeed;						//The prisoner's movespeed in world units per second.
	
	private WeaponType[] weapons = new WeaponType[2];   //Weapon placeholders.
	public float prisonTime;					//Time, measured in minutes, prisoner has spent in prison.
	public RapSheet rapSheet;					//Reference to RapSheet class.
	public int ID;								//Prisoner ID number.
	public PrisonerType prisonerType;			//Prisoner's base PrisonerType.
	public PrisonerColor prisonerColor;			//Prisoner's PrisonerColor.
	public Material myMaterial;					//Reference to Material.
	private string prisonerTypeString;			//string for prisonerType.
	
	//Player interaction variables
	public string[] chatBubbleMessage = new string[5];	//Prisoner's message.
	public int chatBubbleMessageIndex = 0;		//The current message index.
	public float leadership;					//The prisoner's leadership level.
	public bool isLeader;						//Bool to toggle whether prisoner has leadership position.
	public int prisonerNumber = 1;				//The prisoner's number.
	public bool activeSelection;				//Bool to toggle whether this is the active selection.
	public bool isHostile;						//Bool that toggles whether prisoner has gone hostile.
	public bool subdued;			    		//Bool to toggle whether prisoner is subdued.
	private float subduedTimer;					//Timer for how long prisoner remains subdued.
	private int damageToSubdue;					//The amount of damage necessary to subdue prisoner.
	private float hostileTimer = 20;			//Timer tracking the next time we check to see if the prisoner should go hostile.
	private float hostileChance;				//The chance the prisoner will go hostile.
	private float cellHostileModifier;			//The modifier for the prisoner's hostile chance when in a cell.
	public bool inCustody;						//Bool to tell whether prisoner is under Guard custody.
	public bool atStation;						//Bool to tell whether prisoner is at a station.
	private bool movingToStation;				//Bool to tell whether prisoner is moving to a station.
	public bool inCell;							//Bool to tell whether the prisoner is currently located in a cell.
	public bool atWorkBench;					//Bool to tell whether prisoner is at a licensePlateWorkBench.
	public bool atWeightBench;					//Bool to tell whether prisoner is at a Weight Bench.
	public bool atInfirmaryBed;					//Bool to tell whether prisoner is at the Infirmary.
	public bool exitingStation;					//Bool to tell whether prisoner is exiting a station.
	
	private Vector3 cellWaypoint;   			//Location prisoner is walking to in cell.
	private float cellTimer;					//Timer for walking to next cell waypoint.
	public WeaponType activeWeapon = WeaponType.Fist;   //Prisoner's default weapon.
	private bool attacking;						//Bool to tell whether prisoner is attacking.
	private float attackTimer;					//Timer to track next animation event time.
	
	//Routine variables
	public bool haveRoutine;					//Bool to tell whether prisoner has a routine to follow.
	public bool usingRoutine;					//Bool to tell whether prisoner is using their routine.
	private float routineDelay;					//The current delay while executing a new routine.
	private float startingRoutineDelay = 8f;	//The initial delay when executing a new routine.
	
	//Celebrity achievement stuff
	public bool isCelebrity;					//Bool that toggles whether prisoner is a special celebrity prisoner.
	public bool usedGymThisMilestone;			//Bool that toggles whether prisoner used the gym for the current milestone.
	public bool usedShopThisMilestone;			//Bool that toggles whether prisoner used the shop for the current milestone.
	
	//Prisoner time tracking variables
	private float prisonTimer = 60;				//Timer controlling how fast prisonTime accumulates.
	private int prisonTimeHours;				//Prisoner's hours spent in prison.
	private int prisonTimeMinutes;				//Prisoner's minutes spent in prison.
	public string prisonTimeText;				//Text for displaying Prisoner's prisonTime.
	
	//Electric chair and parole variables
	public bool atElectricChair;				//Bool that toggles whether prisoner is at the electric chair.
	private bool paroled;						//Bool that toggles whether the prisoner has been paroled.
	public bool onParoleRequestList;			//Bool that toggles whether the prisoner is on the parole request list.
	public bool onParoleRequestHistoryList;		//Bool that toggles whether the prisoner has been on the parole request list.
	private float energyLevelMultiplier = 1;	//Multiplier that affects workbench energy gain based on difference between prisoner floor and workbench floor.
	
	//Infirmary variables
	private float healthGain;					//Adjusted health gain based on healthGainMultiplier.
	private float healthGainMultiplier = 1;	    //Multiplier that decides how much health a prisoner gains in the infirmary.
	private float infirmaryBedEnergyGain;		//Amount of energy gained each second for using the infirmary bed based off of healthGainMultiplier.
	
	//Escape event variables.
	private GameObject escapeDummy;				//Reference to Escape Dummy gameObject.
	private bool attemptingEscape;				//Bool that toggles whether the prisoner is attempting to escape.
	public bool dead;							//Tells whether prisoner is dead.
	private bool releasedFromCustody;			//Bool used to tell whether to go hostile when at ElectricChair station.
	
	//Kinship variables
	private float kinModifier = 1;				//Float that modifies prisoners consumption of energy based on other prisoners on their floor.
	private float kinModifierTimer = 10;		//Timer for updating kinModifier.
	private float stationAudioTimer = -10;		//Timer set when prisoner goes to station, avoids triggering audio at game start.
	
	//Prisoner sprite
	private tk2dSprite sprite;					//Reference to tk2dSprite component.
	private tk2dSpriteAnimator anim;			//Reference to tk2dSpriteAnimator component.
	
	//Selection outline sprite
	private tk2dSprite selectionOutlineSprite;  //Reference to the selectionOutline tk2dSprite component.
	private tk2dSpriteAnimator selectionOutlineAnim; //Reference to the selectionOutline tk2dSpriteAnimator component.
	private SelectionOutline selectionOutlineScript; //Reference to the SelectionOutline script.
	private Transform routineCellOutline;		//Reference to the Routine Cell Outline gameObject.
	private Transform routineWorkBenchOutline;  //Reference to the Routine WorkBench Outline gameObject.
	private tk2dSpriteAnimator routineCellOutlineAnim; //Reference to the tk2dSpriteAnimator component for the routine cell outline.
	private tk2dSpriteAnimator routineWorkBenchOutlineAnim; //Reference to the tk2dSpriteAnimator component for the routine work bench outline.
	
	//Prisoner blood splatter
	private Transform blood;					//Reference to the Blood Splatter gameObject.
	private tk2dSprite bloodSprite;				//Reference to the blood tk2dSprite component.
	private tk2dSpriteAnimator bloodAnim;		//Reference to the blood tk2dSpriteAnimator component.
	private bool bloodSplatterAnimPlaying;		//Bool to toggle whether bloodSplatter animation is playing.
	private bool needNewBloodPuddle;			//Bool to define whether a new blood puddle sprite needs to be dropped in.
	private int activeBloodPuddleIndex;			//Integer that defines the current bloodPuddle index.
	
	//Animation strings
	private string animDeath;					//Anim used for Death.
	private string animIdle;					//Anim used for Idle.
	private string animIdleCustody;				//Anim used for Idle, in Custody.
	private string animIdleLook;				//Anim used for Idle with Look Around.
	private string animIdleSleep;				//Anim used for Sleep.
	private string animPunch;					//Anim used for Fist Attack.
	private string animShiv;					//Anim used for Shiv Attack.
	private string animWalk;					//Anim used for Walking.
	private string animWalkNormal;				//Anim used for Walking, normal variant.
	private string animWalkCustody;				//Anim used for Walking, in Custody.
	
	private string animInfirmaryMount;			//Anim used for mounting the infirmary bed.
	private string animInfirmaryIdle;			//Anim used for idling in the infirmary bed.
	private string animInfirmaryDismount;		//Anim used for dismounting the infirmary bed.
	private string animElectricChair;			//Anim used at the electric chair.
	
	//Floaty particle effects
	private float floatyTimer;					//Timer for controlling floaties.
	private float floatyTimerInterval = 1.2f;	//Timer for controlling floaties.
	private int nextFloaty;						//Next index in floaty array to instantiate.
	
	//Sleep effect variables
	public GameObject snoozePrefab;				//GameObject prefab for Snooze Icon.
	private Transform[] snoozePool = new Transform[5];  //Array to hold gameObject instances of snooze icon.
	private Floaty[] snoozeScriptPool = new Floaty[5];  //Array to hold Floaty scripts.
	private int nextSnooze;						//Index for instantiating snoozePool gameObject instance.
	
	//Prisoner icons
	private Transform hostileIcon;				//Reference to the Hostile Icon gameObject.
	private GameObject routineIcon;				//Reference to the Routine Icon gameObject.
	private GameObject leaderIcon;				//Reference to the Leader Icon gameObject.
	private int nextMoneyBag;					//Integer to track moneyBagPool index that needs instantiating.

	//Aspect ratio differences.
	private int hostileIconUpperBound = 384;		//The y position upperbound where the icon does not adjust.
	private int hostileIconUpperPlacement = 668;	//The y placement of the icon when the camera is at the upperbound.
	private int hostileIconLowerBound = -1101;		//The y position lowerbound where the icon does not adjust.
	private int hostileIconLowerPlacement = -811;   //The y placement of the icon when the camera is at the lowerbound.
	private int unitDiff;						//Temporary variable for Unity aspect floats.
	
	//Type Color Icons
	private string currentIconPosition;			//String to track current position of routine/leader icons.
	private tk2dSprite typeColorIcon;			//Reference to the TypeColor Icon tk2dsprite component.
	
	//Prisoner sounds
	private AudioClip hostileSound;				//AudioClip played when a prisoner goes hostile.
	private AudioClip voltageSound;				//AudioClip played when a prisoner is at the electric chair.
	private AudioClip punch1Sound;				//AudioClip played when a prisoner Punch animation event occurs.
	private AudioClip punch2Sound;				//AudioClip played when a prisoner Punch animation event occurs.
	private AudioClip pain1Sound;				//AudioClip played when a prisoner takes damage.
	private AudioClip pain2Sound;				//AudioClip played when a prisoner takes damage.
	private AudioClip pain3Sound;				//AudioClip played when a prisoner takes damage.
	private AudioClip death1Sound;				//AudioClip played when a prisoner dies.
	private AudioClip death2Sound;				//AudioClip played when a prisoner dies.
	private AudioClip shiv1Sound;				//AudioClip played when a prisoner Shiv animation event occurs.
	private AudioClip shiv2Sound;				//AudioClip played when a prisoner Shiv animation event occurs.
	private AudioClip shiv3Sound;				//AudioClip played when a prisoner Shiv animation event occurs.
	private int shivSoundIndex;					//Index for alternating shiv sounds getting played.
	private AudioClip shop1_1Sound;				//AudioClip played when a prisoner Shop1Sound animation event occurs.
	private AudioClip shop1_2Sound;				//AudioClip played when a prisoner Shop1Sound animation event occurs.
	private AudioClip shop2_1Sound;				//AudioClip played when a prisoner Shop2Sound animation event occurs.
	private AudioClip shop3_1Sound;				//AudioClip played when a prisoner Shop3Sound animation event occurs.
	private AudioClip gym1Sound;				//AudioClip played when a prisoner Gym1Sound animation event occurs.
	private AudioClip gym2Sound;				//AudioClip played when a prisoner Gym2Sound animation event occurs.
	private AudioClip gym3Sound;				//AudioClip played when a prisoner Gym3Sound animation event occurs.
	
	// Use this for initialization
	public virtual IEnumerator Start()
	{
		gameManager = GameObject.Find("GameManager").GetComponent("GameManager") as GameManager;
		data = gameManager.gameObject.GetComponent("Data") as Data;
		inputManager = GameObject.Find("Main Camera").GetComponent("InputManager") as InputManager;
		waypoints = GameObject.Find("Waypoint Container").GetComponent("Waypoints") as Waypoints;
		selectionOutline = GameObject.Find("Selection Outline").transform;
		destinationIndicator = GameObject.Find("DestinationIndicator").transform;
		routineCellOutline = GameObject.Find("Routine Cell Outline").transform;
		routineWorkBenchOutline = GameObject.Find("Routine WorkBench Outline").transform;
		escapeDummy = GameObject.Find("Escape Dummy");
		healthBar = GetComponent("HealthBar") as HealthBar;
		
		hostileSound = Resources.Load("Audio/buzzer3_x") as AudioClip;
		voltageSound = Resources.Load("Audio/Voltage") as AudioClip;
		punch1Sound = Resources.Load("Audio/punch1") as AudioClip;
		punch2Sound = Resources.Load("Audio/punch2") as AudioClip;
		pain1Sound = Resources.Load("Audio/monster_pain1") as AudioClip;
		pain2Sound = Resources.Load("Audio/monster_pain2") as AudioClip;
		pain3Sound = Resources.Load("Audio/monster_pain3") as AudioClip;
		death1Sound = Resources.Load("Audio/monster_death1") as AudioClip;
		death2Sound = Resources.Load("Audio/monster_death2") as AudioClip;
		shiv1Sound = Resources.Load("Audio/shiv1") as AudioClip;
		shiv2Sound = Resources.Load("Audio/shiv2") as AudioClip;
		shiv3Sound = Resources.Load("Audio/shiv3") as AudioClip;
		shop1_1Sound = Resources.Load("Audio/shop1_1") as AudioClip;
		shop1_2Sound = Resources.Load("Audio/shop1_2") as AudioClip;
		shop2_1Sound = Resources.Load("Audio/shop2_1") as AudioClip;
		shop3_1Sound = Resources.Load("Audio/shop3_1") as AudioClip;
		gym1Sound = Resources.Load("Audio/gym1") as AudioClip;
		gym2Sound = Resources.Load("Audio/gym2") as AudioClip;
		gym3Sound = Resources.Load("Audio/gym3") as AudioClip;

		myTransform = transform;
		cameraTransform = Camera.main.transform;
		
		foreach(Transform thisTransform in myTransform)
		{
			if(thisTransform.name == "Hostile Icon")
			{
				hostileIcon = thisTransform;
			}
			else if(thisTransform.name == "Routine Icon")
			{
				routineIcon = thisTransform.gameObject;
			}
			else if(thisTransform.name == "TypeColor Icon")
			{
				typeColorIcon = thisTransform.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
			}
			else if(thisTransform.name == "Leader Icon")
			{
				leaderIcon = thisTransform.gameObject;
			}
		}
		
		routineIcon.SetActive(true);
		currentIconPosition = "Standing";
		
		// Screen height in reference units for a 640-wide screen, minus a base of 960. A 640x1136
		// screen gives heightDiff 176 and unitDiff round(176 * 1.19318) = 210; a 640x960 screen
		// gives 0, so the icon bounds keep their defaults.
		float heightDiff = (float)Screen.height / Screen.width * 640f - 960f;
		unitDiff = (int)(Mathf.Round(heightDiff * 1.19318f));
		// The upper bound moves up by unitDiff and the lower bound moves down by it, so taller
		// screens get a wider band in which the hostile icon follows the prisoner.
		hostileIconUpperBound += unitDiff;
		// The placement always sits 287 above its bound. Keep this offset in step with
		// LowerHostileIconUpperBound, which recomputes both values.
		hostileIconUpperPlacement = hostileIconUpperBound + 287;
		hostileIconLowerBound -= unitDiff;
		hostileIconLowerPlacement = hostileIconLowerBound + 287;
		
		currentLocation.floor = 1;
		currentLocation.stairs = 0;
		targetLocation = currentLocation;		
		
		//Instantiate blood splatter
		GameObject bloodInstance = Instantiate(Resources.Load("Prefabs/Blood Splatter"), new Vector3(0, 0, 0), myTransform.rotation) as GameObject;
		blood = bloodInstance.transform;
		
		sprite = GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		anim = GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
		selectionOutlineSprite = selectionOutline.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		selectionOutlineAnim = selectionOutline.gameObject.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
		selectionOutlineScript = selectionOutline.gameObject.GetComponent(typeof(SelectionOutline)) as SelectionOutline;
		routineCellOutlineAnim = routineCellOutline.gameObject.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
		routineWorkBenchOutlineAnim = routineWorkBenchOutline.gameObject.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
		bloodSprite = blood.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		bloodAnim = blood.gameObject.GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
		
		// The attack and station sound events reach AnimationEventHandler through this delegate.
		// Without it, punches and shivs never deal damage.
		anim.AnimationEventTriggered = AnimationEventHandler;
	
		// Fills the animation name strings with defaults so PlayAnim has valid clips before
		// InitializeProperties or Load sets the real type.
		InitializePrisonerType(PrisonerType.Tough);
	
		targetPosition = myTransform.position;
		// Spawns at a random x between -1500 and -1100, inside the -1050 limit that the movement
		// code treats as the prison edge.
		targetPosition.x = -1300 + Random.Range(-200, 200);
		
		//Instantiate Snooze particle effect pool
		for(int i = 0; i < snoozePool.Length; i++)
		{
			GameObject instance = Instantiate(snoozePrefab, new Vector3(0, 0, 0), myTransform.rotation) as GameObject;
			snoozePool[i] = instance.transform;
			snoozeScriptPool[i] = snoozePool[i].gameObject.GetComponent(typeof(Floaty)) as Floaty;
		}
		
		// Time.time based. The first hostile roll happens no earlier than 20 seconds after spawn.
		hostileTimer = Time.time + 20f;
		
		UpdatePrisonTime();
		
		// Audio stays muted for the first 3 seconds, so spawning and loading make no sounds.
		yield return new WaitForSeconds(3f);
		
		audio.mute = false;
		
		// Applied after the wait so inputManager.adBannerYSize has a chance to be set before the
		// upper bound is lowered.
		LowerHostileIconUpperBound(true);
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if(!dead)
		{
			//Prisoner time tracking
			if(Time.time >= prisonTimer)
			{
				prisonTime += 1;
				UpdatePrisonTime();
				// One prisonTime unit is added per 60 real seconds. The HUD treats that unit as a
				// minute.
				prisonTimer = Time.time + 60;
				gameManager.UpdatePrisonerTimeForFloor(currentLocation.floor, 1);
			}
			
			if(isHostile)
			{
				// Pins the hostile icon to the screen edge when the prisoner is above or below the
				// visible band, so it stays visible while off-screen.
				if((myTransform.position.y - cameraTransform.position.y) > hostileIconUpperBound)
				{
					Vector3 hostilePosition = hostileIcon.position;
					hostilePosition.y = cameraTransform.position.y + hostileIconUpperPlacement;
					hostileIcon.position = hostilePosition;
				}
				else if((myTransform.position.y - cameraTransform.position.y) < hostileIconLowerBound)
				{
					Vector3 hostilePosition = hostileIcon.position;
					hostilePosition.y = cameraTransform.position.y + hostileIconLowerPlacement;
					hostileIcon.position = hostilePosition;
				}
				else
				{
					// On screen, the icon floats 280 units above the prisoner.
					Vector3 hostilePosition = hostileIcon.position;
					hostilePosition.y = myTransform.position.y + 280;
					hostileIcon.position = hostilePosition;
				}
			}

			// Energy is only drained outside a cell and the infirmary bed. Those places restore
			// energy through their own code paths.
			if(!inCell && !atInfirmaryBed)
			{
				if(Time.time >= energyTimer)
				{
					//Consume energy
					if(!attacking)
						UpdateEnergy(-0.25f);
					else
						UpdateEnergy(-0.5f);
					
					// The drain interval is randomized so prisoners do not all tick on the same
					// frame. This works out to roughly 0.1 to 0.17 energy per second, doubled
					// while attacking.
					energyTimer = Time.time + Random.Range(1.5f, 2.5f);
					
					// Falls asleep at 0 energy, or with a 40% chance per tick below one fifteenth
					// of maxEnergy. For example, with maxEnergy 20 the threshold is 1.33.
					if(energy == 0 || ((energy < (maxEnergy / 15)) && Random.value < 0.4f))
					{
						//Sleep effect
						snoozePool[nextSnooze].position = new Vector3(myTransform.position.x, myTransform.position.y + 157, myTransform.position.z - 5);
						// Snooze icons come from a fixed pool of 5 that wraps around, so up to 5
						// icons can be visible at once.
						StartCoroutine(snoozeScriptPool[nextSnooze].FloatUp());
						if (!inCustody)
							animIdle = animIdleSleep;
						nextSnooze++;
						if(nextSnooze == snoozePool.Length)
							nextSnooze = 0;
					}
				}
			}
			
			if(subdued)
			{
				if(Time.time >= subduedTimer)
				{
					// The idle clip only switches back from sleep if energy is above 0. A prisoner
					// with no energy keeps sleeping.
					subdued = false;
					if(energy > 0)
					{
						if(!inCustody)
							animIdle = animIdleLook;
						else
							animIdle = animIdleCustody;
					}
				}
			}
			
			//Metal Detector prototype code
			//Code that checks whether the metal detector beam is this prisoner
			if(gameManager.metalDetectorUnlocked)
			{
				//Checks whether on the First floor
				if(currentLocation.floor == 1)
				{
					//Checks whether it has a shiv
					if(activeWeapon == WeaponType.Shiv)
					{
						//Checks if it has reached the metal detector beam
						if(myTransform.position.x > -1350)
						{
							// The detector beam spans x from -1350 to -1215 on floor 1. Passing
							// through it with a shiv refreshes the 4-second timer.
							if(myTransform.position.x < -1215)
							{
								gameManager.metalDetectorTimer = 4;
							}
						}
					}
				}
			}
			
			//Update the kinship modifier from nearby prisoners of the same or a different type/color.
			//It also updates prisoner leadership based on their conditions.
			if(Time.time >= kinModifierTimer)
			{
				// Recomputed from scratch every 5 seconds. Each neighbor of the same type and
				// color subtracts 0.15, and each neighbor that differs in both adds 0.15. Mixed
				// matches change nothing.
				kinModifier = 1;
				
				for(int i = 0; i < gameManager.prisonerList.Count; i++)
				{
					if(gameManager.prisonerList[i].currentLocation.floor == currentLocation.floor && gameManager.prisonerList[i] != this)
					{
						// Only neighbors in the same space count: both outside cells, or both in
						// the same cell.
						if((!gameManager.prisonerList[i].inCell && !inCell) || (gameManager.prisonerList[i].inCell && inCell && gameManager.prisonerList[i].cell == cell))
						{
							if(gameManager.prisonerList[i].prisonerType == prisonerType && gameManager.prisonerList[i].prisonerColor == prisonerColor)
								kinModifier -= 0.15f;
							else if(gameManager.prisonerList[i].prisonerType != prisonerType && gameManager.prisonerList[i].prisonerColor != prisonerColor)
								kinModifier += 0.15f;
						}
					}
				}
				
				// Clamped to 0.55..1.45, which means at most 3 net neighbors in either direction
				// have an effect.
				if(kinModifier > 1.45f)
					kinModifier = 1.45f;
				else if(kinModifier < 0.55f)
					kinModifier = 0.55f;
				
				// A neutral mix still costs 2 leadership per tick, so leadership only grows when
				// kin outnumber strangers.
				if(kinModifier == 1)
					leadership -= 2;
				
				// Each net kin neighbor gives +3 leadership and each net stranger gives -3. For
				// example, kinModifier 0.7 gives -(-0.3 / 0.15 * 3) = +6.
				leadership -= (kinModifier - 1)  / 0.15f * 3;
				
				if(leadership > 100)
					leadership = 100;
				else if(leadership < 0)
					leadership = 0;
				
				// Losing all leadership removes leader status. This code never sets isLeader to
				// true here.
				if(isLeader && leadership == 0)
				{
					MakeLeader(false);
				}
				
				kinModifierTimer = Time.time + 5;
			}
			
			//UpdateRoutine
			if(paroled && routineDelay <= 0 && myTransform.position == targetPosition)
			{
				StartCoroutine(ParolePrisoner());
				routineDelay = startingRoutineDelay;
			}
			else if(usingRoutine && !isHostile && !inCustody && routineDelay <= 0)
			{
				// Leaves the work or weight bench at 0 energy, or heads to the cell when wandering
				// below half energy.
				if((atWorkBench || atWeightBench) && energy <= 0 || (!atStation && energy < (maxEnergy / 2)))
				{
					// The release only happens once the prisoner has stopped moving, so it does
					// not interrupt a walk in progress.
					if(myTransform.position == targetPosition && !gameManager.tutorialActive)
					{
						//We are already at station, release prisoner
						if(atWorkBench)
							ReleasePrisonerFromWorkBench(new Vector3(0, 0, 0), cell);
						else if(atWeightBench)
							ReleasePrisonerFromWeightBench(new Vector3(0, 0, 0), cell);
						else if(!exitingStation)
						{
							// Cells are routed directly instead of through StationSelected, which
							// skips that method's 0.1 second delay.
							selectedStation = cell;
							movingToStation = true;
							// Floor from station y: floors are 375 units tall, and the -17 offset
							// keeps a station near a floor line on the floor below it. For
							// example, y 410 gives floor(393 / 375) + 1 = 2.
							targetLocation.floor = (int)(Mathf.Floor((selectedStation.position.y - 17) / 375) + 1);
							targetLocation.stairs = 0;
							targetPosition.x = selectedStation.position.x;
							// Walking height for a floor: 90 on floor 1, 465 on floor 2, and so
							// on.
							targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);
							GetWaypoint();
						}
					}
				}
				else if((inCell && energy == maxEnergy) || (atInfirmaryBed && energy == maxEnergy && health == maxHealth) || (!atStation && energy >= (maxEnergy / 2)) && myTransform.position == targetPosition)
				{
					// The own bench counts as free if it is empty or its occupant is more than 150
					// units away. That lets a prisoner who is already standing at its bench go
					// back to it.
					if(workBenchScript.isEmpty || (!workBenchScript.isEmpty && (Mathf.Abs(workBench.position.x - myTransform.position.x) > 150 || Mathf.Abs(workBench.position.y - myTransform.position.y) > 150)))
					{
						if(inCell)
						{
							// A leader in isolation is never released by the routine.
							if(!isLeader || !cellScript.isIsolation)
								ReleasePrisonerFromCell(new Vector3(0, 0, 0), workBench);
						}
						else if(atInfirmaryBed)
							ReleasePrisonerFromInfirmaryBed(new Vector3(0, 0, 0), workBench);
						else if(!exitingStation)
						{
							selectedStation = workBench;
							movingToStation = true;
							targetLocation.floor = (int)(Mathf.Floor((selectedStation.position.y - 17) / 375) + 1);
							targetLocation.stairs = 0;
							targetPosition.x = selectedStation.position.x;
							targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);
							GetWaypoint();
						}
					}
					//If prisoner's workBench is occupied locate another work bench
					else
					{
						// StationSelected runs for every free bench on the floor. Each call starts
						// a coroutine, and the last one to run decides the target.
						for(int i = 0; i < gameManager.workBenches.Count; i++)
						{
							if(gameManager.workBenches[i].floor == currentLocation.floor && gameManager.workBenches[i].isEmpty)
								StationSelected(gameManager.workBenches[i].gameObject.transform);
						}
					}
				}
				
				// Routine decisions are throttled to one every startingRoutineDelay seconds (8 by
				// default).
				routineDelay = startingRoutineDelay;
			}
			else if(routineDelay > 0)
				routineDelay -= Time.deltaTime;
			else if(atInfirmaryBed && energy == maxEnergy && health == maxHealth && !exitingStation)
				ReleasePrisonerFromInfirmaryBed();
			
			//Update random hostile behavior
			if(Time.time >= hostileTimer)
			{
				if(!isHostile)
				{
					//Prisoner is less likely to go hostile in a cell.
					if(inCell)
						cellHostileModifier = 0.3f;
					else
						cellHostileModifier = 1f;
					
					//Prisoner can only go hostile when not in the infirmary or in custody
					if(!atInfirmaryBed && !inCustody)
					{
						// Chance doubles for every 3 prisoners on the floor (integer division) and
						// halves for each guard. It is then scaled by 0.3 in a cell, by
						// kinModifier, and by 3 for leaders. For example, hostileChance 0.05 with
						// 6 prisoners and 1 guard gives 0.05 * 4 / 2 = 0.1.
						if(Random.value < ((hostileChance * Mathf.Pow(2, (gameManager.floor[currentLocation.floor].numPrisoners / 3))) / Mathf.Pow(2, gameManager.floor[currentLocation.floor].numGuards)) * cellHostileModifier * kinModifier * ((!isLeader) ? 1f : 3f) && !subdued)
						{
							GoHostile(true);
							if(!gameManager.tutorialActive)
							{
								rapSheet.numInstigations += 1;
								gameManager.numInstigationsThisMilestone += 1;
							}
						}
					}
					//Otherwise conduct slowly drops
					else
					{
						// Where the roll cannot happen (infirmary or custody), conduct drops by
						// 0.2 to 0.4 per check.
						UpdateConduct(Random.Range(-0.4f, -0.2f));
					}
				}
				//Prisoner is already hostile
				else
				{
					//Keep a minimum amount of damage needed to subdue
					if(damageToSubdue < 6)
						damageToSubdue = 6;
					
					// A lone hostile prisoner in a cell has nobody to fight, so it is subdued
					// right away.
					if(inCell && cellScript.prisoners.Count == 1)
						GoHostile(false);
					else
						StartCoroutine(AlertGuards());
				}
				
				// The hostile check repeats every 5 to 6 seconds after the first one.
				hostileTimer = Time.time + 5 + Random.Range(0f, 1f);
			}
			
			//Update hostile target if we have a target
			if(isHostile && !exitingStation)
			{
				//Find target if we dont have one or targetPrisoner is in a cell but we are not currently located in a cell.
				if(!target || (targetPrisoner && (!inCell && targetPrisoner.inCell)))
				{
					if(attacking)
					{
						PlayAnim(animIdle);
						attacking = false;
					}
					
					target = FindTarget();
					
					if(target)
					{
						if(target.tag == "Prisoner")
						{
							targetPrisoner = target.gameObject.GetComponent(typeof(Prisoner)) as Prisoner;
							targetGuard = null;
							targetInspector = null;
						}
						else if(target.tag == "Guard")
						{
							targetGuard = target.gameObject.GetComponent(typeof(Guard)) as Guard;
							targetPrisoner = null;
							targetInspector = null;
						}
						else if(target.tag == "Inspector")
						{
							targetInspector = target.gameObject.GetComponent(typeof(Inspector)) as Inspector;
							targetGuard = null;
							targetPrisoner = null;
						}
						else
						{
							targetGuard = null;
							targetPrisoner = null;
							targetInspector = null;
						}
						
						// Reset so the first hit on a new target always triggers a new blood
						// puddle.
						lastTargetPosition = new Vector3(0, 0, 0);
					}
					else
					{
						targetGuard = null;
						targetPrisoner = null;
						targetInspector = null;
					}
				}
				//Update chase location to the target's current location
				else
				{
					if(target.tag == "Prisoner")
					{
						targetLocation.floor = targetPrisoner.currentLocation.floor;
						targetLocation.stairs = targetPrisoner.currentLocation.stairs;
						targetPosition.x = target.position.x;
						
						// Targets on the floor walkway are chased at the floor's walking height.
						// Targets on stairs or in a cell are chased at their actual y.
						if(targetPrisoner.currentLocation.stairs == 0 && !targetPrisoner.inCell)
							targetPosition.y = 90 + ((targetPrisoner.currentLocation.floor - 1) * 375);
						else
							targetPosition.y = target.position.y;						
					}
					else if(target.tag == "Guard")
					{
						targetLocation.floor = targetGuard.currentLocation.floor;
						targetLocation.stairs = targetGuard.currentLocation.stairs;
						targetPosition.x = target.position.x;
						
						if(targetGuard.currentLocation.stairs == 0)
							targetPosition.y = 90 + ((targetGuard.currentLocation.floor - 1) * 375);
						else
							targetPosition.y = target.position.y;
					}
					else if(target.tag == "Inspector")
					{
						targetLocation.floor = targetInspector.currentLocation.floor;
						targetLocation.stairs = targetInspector.currentLocation.stairs;
						targetPosition.x = target.position.x;
						
						if(targetInspector.currentLocation.stairs == 0)
							targetPosition.y = 90 + ((targetInspector.currentLocation.floor - 1) * 375);
						else
							targetPosition.y = target.position.y;
					}
					else
					{
						//if target is something not in floor level hierarchy
						targetLocation.floor = 1;
						targetLocation.stairs = 0;
						targetPosition = target.position;
					}
					
					if(!exitingStation)
						GetWaypoint(); //Find new waypoint
					//Attack target if on same floor
					if(currentLocation.floor == targetLocation.floor && currentLocation.stairs == targetLocation.stairs)
					{
						// Attack range is 140 units horizontally, and both must be on the same
						// floor and stairs segment.
						if(Mathf.Abs(myTransform.position.x - targetPosition.x) <= 140)
						{
							if(!attacking)
							{
								if (activeWeapon == WeaponType.Fist)
								{
									PlayAnim(animPunch);
								}
								else
								{
									PlayAnim(animShiv);
								}
								attacking = true;
								Debug.Log("Attacking...");
							}
						}
						else
						{
							if(attacking)
							{
								PlayAnim(animIdle);
								attacking = false;
							}
						}
					}
					else
					{
						if(attacking)
						{
							PlayAnim(animIdle);
							attacking = false;
						}
					}
					
					//Drop the target if it left the prison.
					if(target && targetPosition.x > -1050 && !attemptingEscape)
					{
						target = null;
						targetPrisoner = null;
						targetGuard = null;
						targetInspector = null;
						Debug.Log("Prisoner target left the prison. Target set to null.");
					}
				}
			}
			else if(!isHostile && attacking)
			{
				PlayAnim(animIdle);
				attacking = false;
			}
			
			//follow guard who has this prisoner in custody
			if(inCustody)
			{
				if(targetGuard)
				{
					targetLocation.floor = targetGuard.currentLocation.floor;
					targetLocation.stairs = targetGuard.currentLocation.stairs;
					// Reads target, not targetGuard, for position. TakeIntoCustody sets both to
					// the same guard.
					targetPosition.x = target.position.x;
					targetPosition.y = target.position.y;
					if(targetLocation.stairs == 1 || targetLocation.stairs == 2)
						targetPosition.z = zPositionStairs;
					else
						targetPosition.z = zPosition;
					
					// Catches up at guard speed plus 20 when more than 150 units behind.
					if(Mathf.Abs(myTransform.position.x - targetPosition.x) > 150)
						moveSpeed = targetGuard.moveSpeed + 20f;
					else
						moveSpeed = targetGuard.moveSpeed;
					
					GetWaypoint(); //Find new waypoint
				}
				else
					ReleaseFromCustody();
			}
			
			//moving to new cell or new station
			if(movingToStation)
			{
				if(currentLocation.floor == targetLocation.floor)
				{
					// Stations count as reached within 3 units on x. The y value is not checked.
					if(Mathf.Abs(myTransform.position.x - targetPosition.x) <= 3)
					{
						if(!reachedDestination)
						{
							destinationIndicator.position = new Vector3(0, destinationIndicator.position.y, destinationIndicator.position.z);
							reachedDestination = true;
						}
						
						if(selectedStation.tag == "Cell")
							DropPrisonerOffAtCell(selectedStation);
						else if(selectedStation.tag == "WorkBench")
							DropPrisonerOffAtWorkBench(selectedStation);
						else if(selectedStation.tag == "WeightBench")
							DropPrisonerOffAtWeightBench(selectedStation);
						else if(selectedStation.tag == "InfirmaryBed")
							DropPrisonerOffAtInfirmaryBed(selectedStation);
						else if (selectedStation.tag == "ElectricChair")
						{
							// Walking to the electric chair on one's own makes the prisoner
							// hostile. Only a guard drop-off (releasedFromCustody) seats the
							// prisoner.
							if(!releasedFromCustody)
							{
								GoHostile(true);
								rapSheet.numInstigations += 1;
								gameManager.numInstigationsThisMilestone += 1;
							}
							else
								DropPrisonerOffAtElectricChair(selectedStation);
						}
						
						movingToStation = false;
						releasedFromCustody = false;
					}
				}
			}
			//Wandering inside the cell
			else if(inCell && !isHostile)
			{
				//Flip prisoner animation and outline to face targetPosition
				if(myTransform.position.x < cellWaypoint.x && !sprite.FlipX)
				{
					sprite.FlipX = true;
					if(activeSelection) selectionOutlineSprite.FlipX = true;
				}
				else if(myTransform.position.x > cellWaypoint.x && sprite.FlipX)
				{
					sprite.FlipX = false;
					if(activeSelection) selectionOutlineSprite.FlipX = false;
				}
				
				//Move towards new Cell waypoint and play animation
				if(myTransform.position != cellWaypoint && !subdued)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, cellWaypoint, moveSpeed * Time.deltaTime);
					
					if (!attacking && anim.CurrentClip != anim.GetClipByName(animWalk))
						PlayAnim(animWalk);
				}
				else if (!attacking)
					PlayAnim(animIdle);
				
				//If we need to move and Cell waypoint timer has elapsed generate a new location
				if(myTransform.position == cellWaypoint)
				{
					cellTimer -= Time.deltaTime;
					
					if(cellTimer <= 0)
					{
						// Pauses at each cell waypoint for 2 to 5 seconds, using the int
						// Random.Range with an exclusive max.
						cellTimer = Random.Range(2, 6);
						
						// Cell energy and conduct gains are applied once per waypoint change, not
						// every frame.
						UpdateEnergy(cellScript.energyGain);
						UpdateConduct(cellScript.conductGain);
						
						if(cellScript.isIsolation)
							leadership -= 5;
						
						if(!cellScript.isIsolation)
						{
							// Picks a point on the other side of the cell center so pacing
							// alternates. Normal cells span about ±110 units, isolation about ±45.
							if(myTransform.position.x < cell.position.x - 35)
								cellWaypoint.x = cell.position.x + Random.Range(-15, 110);
							else if(myTransform.position.x > cell.position.x + 35)
								cellWaypoint.x = cell.position.x + Random.Range(-110, 15);
						    else if(myTransform.position.x < cell.position.x)
								cellWaypoint.x = cell.position.x + Random.Range(15, 110);
							else
								cellWaypoint.x = cell.position.x + Random.Range(-110, -15);
						}
						else
						{
							if(myTransform.position.x < cell.position.x - 15)
								cellWaypoint.x = cell.position.x + Random.Range(-5, 45);
							else if(myTransform.position.x > cell.position.x + 15)
								cellWaypoint.x = cell.position.x + Random.Range(-45, 5);
						    else if(myTransform.position.x < cell.position.x)
								cellWaypoint.x = cell.position.x + Random.Range(10, 45);
							else
								cellWaypoint.x = cell.position.x + Random.Range(-45, -10);
						}
						
						// 2.5% chance per cell waypoint that a prisoner with a shiv adds graffiti.
						if(activeWeapon == WeaponType.Shiv && Random.value > 0.975f)
							cellScript.AddGraffiti();
					}
				}
			}
			//At work bench
			else if(atWorkBench && !exitingStation)
			{
				//Performing license plate machine operation
				if(Time.time >= floatyTimer && myTransform.position == targetPosition)
				{
					if(energy > 0)
					{
						if(anim.CurrentClip != anim.GetClipByName(prisonerTypeString + workBenchScript.animShopUse))
						{
							PlayAnim(prisonerTypeString + workBenchScript.animShopUse);
							sprite.FlipX = false;
							// The bench sprite is hidden because the prisoner's work animation
							// includes the bench.
							workBench.renderer.enabled = false;
							if(workBench.gameObject == gameManager.activeSelection)
								ToggleActiveSelection(true);
						}
						
						workBenchScript.dollarFloatyPool[nextFloaty].position = new Vector3(myTransform.position.x, myTransform.position.y + 157, -110);
						StartCoroutine(workBenchScript.dollarFloatyScriptPool[nextFloaty].FloatUp());
						gameManager.UpdateMoney(workBenchScript.licensePlateValue);
						gameManager.numPlatesMadeThisMilestone += 1;
						gameManager.licensePlateIncomeThisMilestone += workBenchScript.licensePlateValue;
						
						if(!usedShopThisMilestone)
							usedShopThisMilestone = true;
						
						// Energy cost per plate grows with floatyTimerInterval and with
						// energyLevelMultiplier, the floor penalty.
						UpdateEnergy(-(floatyTimerInterval * energyLevelMultiplier) / 1.33f);
						if (gameManager.numFloors > 3)
						{
							// Money bag chance per plate is 0.5% minus 0.01% per floor, only with
							// more than 3 floors. For example, 5 floors gives 0.45%.
							if (Random.value < (0.005f - (gameManager.numFloors * 0.0001f)) && !gameManager.tutorialActive)
							{
								nextMoneyBag = workBenchScript.GetNextMoneyBag();

								Debug.Log("nextMoneyBag is " + nextMoneyBag);
								
								// GetNextMoneyBag returns -1 when no pooled bag is available.
								if(nextMoneyBag != -1)
								{
									workBenchScript.moneyBagPool[nextMoneyBag].position = new Vector3(workBench.position.x, workBench.position.y - 10, -40);
									// Bag value is round(plateValue * maxStrength / 500) * 15 * a
									// random 5..24. For example, value 10 and strength 100 give 2
									// * 15 * 10 = 300.
									workBenchScript.moneyBagScriptPool[nextMoneyBag].PopOut((int)(Mathf.Round(workBenchScript.licensePlateValue * (maxStrength / 500)) * 15 * Random.Range (5, 25)));
								}
							}
						}
						
						nextFloaty++;
						if(nextFloaty == workBenchScript.dollarFloatyPool.Length)
							nextFloaty = 0;
					}
					else
					{
						if(anim.CurrentClip != anim.GetClipByName(prisonerTypeString + workBenchScript.animShopIdle))
						{
							PlayAnim(prisonerTypeString + workBenchScript.animShopIdle);
							sprite.FlipX = false;
							workBench.renderer.enabled = false;
						}
					}
					
					// Higher strength works faster and kin crowding works faster. For example,
					// strength 100 and kin 1 give 2 to 2.5 seconds; strength 50 doubles it.
					// Strength is never below minStrength, so this has no divide by zero unless
					// maxStrength is 0.
					floatyTimerInterval = Random.Range(2f, 2.5f) / strength * 100 * kinModifier;
					floatyTimer = Time.time + floatyTimerInterval;
					// Conduct drops by one seventh of the interval for each plate cycle.
					UpdateConduct(-floatyTimerInterval / 7);
				}
			}
			//At Weight Bench
			else if(atWeightBench && !exitingStation)
			{
				//Display floaty
				if(Time.time >= floatyTimer)
				{
					if(energy > 0)
					{
						if(anim.CurrentClip != anim.GetClipByName(prisonerTypeString + weightBenchScript.animGymPump))
							PlayAnim(prisonerTypeString + weightBenchScript.animGymPump);
						
						weightBenchScript.strengthFloatyPool[nextFloaty].position = new Vector3(myTransform.position.x, myTransform.position.y + 157, -110);
						StartCoroutine(weightBenchScript.strengthFloatyScriptPool[nextFloaty].FloatUp());
						// Energy cost is the previous interval, so the cost matches the time just
						// spent.
						UpdateEnergy(-floatyTimerInterval);
						UpdateConduct(weightBenchScript.conductGain);
						UpdateMaxStrength(weightBenchScript.strengthGain);
						
						if(!usedGymThisMilestone)
							usedGymThisMilestone = true;
						
						floatyTimerInterval = Random.Range(1.5f, 2f);
						floatyTimer = Time.time + floatyTimerInterval;
						
						nextFloaty++;
						if(nextFloaty == weightBenchScript.strengthFloatyPool.Length)
							nextFloaty = 0;
					}
					//Not enough energy, switch to idle after machine operation
					else if(anim.CurrentClip != anim.GetClipByName(prisonerTypeString + weightBenchScript.animGymIdle))
						PlayAnim(prisonerTypeString + weightBenchScript.animGymIdle);
				}
			}
			//At Infirmary
			else if(atInfirmaryBed && !exitingStation)
			{
				//Display floaties
				if(Time.time >= floatyTimer)
				{
					Debug.Log("nextFloaty is " + nextFloaty);
					
					// nextFloaty is reset to 0 on mounting. Other stations' pools may have
					// different lengths.
					infirmaryBedScript.heartPool[nextFloaty].position = new Vector3(myTransform.position.x + 30, myTransform.position.y + 160, -110);
					StartCoroutine(infirmaryBedScript.heartScriptPool[nextFloaty].FloatUp());
					UpdateEnergy(infirmaryBedEnergyGain);
					UpdateHealth(healthGain);
					
					Debug.Log("Prisoner gained " + infirmaryBedEnergyGain + " energy and " + healthGain + " health");
					
					// Each heal tick costs healCost, and it is charged every 2 seconds while the
					// prisoner is in the bed.
					gameManager.UpdateMoney(-gameManager.healCost);
					gameManager.numHealsThisMilestone += 1;
					
					floatyTimer = Time.time + 2.0f;
					
					nextFloaty++;
					if(nextFloaty == infirmaryBedScript.heartPool.Length)
						nextFloaty = 0;
				}
			}
			//Electric chair
			else if(atElectricChair)
			{
				if(Time.time >= floatyTimer && health > 0)
				{
					// Deals 5 damage every 0.3 seconds. Generic damage plays no pain sound.
					TakeDamage(5, WeaponType.Generic);
					
					if(!audio.isPlaying)
					{
						audio.clip = voltageSound;
						audio.loop = true;
						audio.Play();
					}
					
					floatyTimer = Time.time + 0.3f;
				}
				else if(health <= 0)
				{
					audio.Stop();
					audio.volume = 0;
				}
			}
			
			//Checks for prisoner change in position when using waypoints.
			if(usingWaypoint)
			{
				//Flip prisoner animation and outline to face next waypoint
				if(myTransform.position.x < nextLocation.waypoint.x && !sprite.FlipX)
				{
					sprite.FlipX = true;
					if(activeSelection) selectionOutlineSprite.FlipX = true;
				}
				else if(myTransform.position.x > nextLocation.waypoint.x && sprite.FlipX)
				{
					sprite.FlipX = false;
					if(activeSelection) selectionOutlineSprite.FlipX = false;
				}
				
				if(myTransform.position != nextLocation.waypoint)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, nextLocation.waypoint, moveSpeed * Time.deltaTime);
					
					//Animation
					if (!attacking && anim.CurrentClip != anim.GetClipByName(animWalk))
						PlayAnim(animWalk);
						
				}
				else if (!attacking)
					PlayAnim(animIdle);
				
				// Stepping onto a waypoint commits the new location. The z position then switches
				// to the stairs layer (-90) or the floor layer (-10).
				if(myTransform.position == nextLocation.waypoint)
				{
					// The floor tallies are updated before currentLocation changes, so the old
					// floor gets decremented.
					gameManager.UpdatePrisonerPosition(currentLocation.floor, nextLocation.floor);
					
					currentLocation = nextLocation;
					
					if (currentLocation.stairs == 1 || currentLocation.stairs == 2)
						myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, zPositionStairs);
					else
						myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, zPosition);
					
					if(exitingStation)
						exitingStation = false;
					
					// Chains to the next waypoint, or clears usingWaypoint once the location
					// matches the target.
					GetWaypoint(); //return new target location
				}
			}
			//travel directly to target if not a neighbor
			else if(!inCell || (inCell && isHostile))
			{
				//Flip prisoner animation and outline to face targetPosition
				if(myTransform.position.x < targetPosition.x && !sprite.FlipX)
				{
					sprite.FlipX = true;
					if(activeSelection) selectionOutlineSprite.FlipX = true;
				}
				else if(myTransform.position.x > targetPosition.x && sprite.FlipX)
				{
					sprite.FlipX = false;
					if(activeSelection) selectionOutlineSprite.FlipX = false;
				}
				
				// Non-escaping prisoners have targets past x -1050 clamped back inside.
				if(targetPosition.x > -1050)
				{
					if(attemptingEscape && !paroled)
					{
						if(myTransform.position.x > -1050)
						{
							paroled = true;
							StartCoroutine(gameManager.PrisonerEscaped());
						}
					}
				
					// Escaping or paroled prisoners that get past x -650 are removed through 1000
					// damage, which sends them through Dead.
					if(!paroled && !attemptingEscape)
						targetPosition.x = -1050;
					else if(myTransform.position.x > -650)
						TakeDamage(1000, WeaponType.Generic);
				}
				
				if(isHostile || inCustody)
				{
					if(target)
					{
						// Holds a striking band: it closes in when farther than 135 units and
						// backs off when closer than 110 (only on the floor walkway and only when
						// hostile).
						if(Mathf.Abs(myTransform.position.x - targetPosition.x) > 135)
						{
							myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
							
							if (!attacking && anim.CurrentClip != anim.GetClipByName(animWalk))
								PlayAnim(animWalk);
						}
						//Too close to the target, back away from it
						else if(Mathf.Abs(myTransform.position.x - targetPosition.x) < 110 && currentLocation.stairs == 0 && isHostile)
						{
							if(myTransform.position.x < targetPosition.x)
								myTransform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
							else
								myTransform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
							
							// Below the top floor, backing away stops at -2130 so it does not walk
							// under the stairs.
							if(currentLocation.floor < gameManager.numFloors)
							{
								if(myTransform.position.x < -2130)
									myTransform.position = new Vector3(-2130, myTransform.position.y, myTransform.position.z);
							}
							
							if (!attacking && anim.CurrentClip != anim.GetClipByName(animWalk))
								PlayAnim(animWalk);
						}
						else if (!attacking)
							PlayAnim(animIdle);
						
						//prevent prisoners from wandering illegally
						if(myTransform.position.x > -1050 && !attemptingEscape && !paroled)
							myTransform.position = new Vector3(-1050, myTransform.position.y, myTransform.position.z);
						else if(myTransform.position.x < -2330)
							myTransform.position = new Vector3(-2330, myTransform.position.y, myTransform.position.z);
					}
					else if(myTransform.position != targetPosition)
					{
						myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
						
						if (anim.CurrentClip != anim.GetClipByName(animWalk))
							PlayAnim(animWalk);
					}
					else
					{
						if(!atWorkBench && !atWeightBench && !atInfirmaryBed && !atElectricChair)
							PlayAnim(animIdle);
						
						if(!reachedDestination)
						{
							destinationIndicator.position = new Vector3(0, destinationIndicator.position.y, destinationIndicator.position.z);
							reachedDestination = true;
						}
					}
				}
				else if(myTransform.position != targetPosition)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
					
					//Animation
					if (anim.CurrentClip != anim.GetClipByName(animWalk))
						PlayAnim(animWalk);
						
				}
				else
				{
					if(!atWorkBench && !atWeightBench && !atInfirmaryBed && !atElectricChair)
						PlayAnim(animIdle);
				    
					if(!reachedDestination)
					{
						destinationIndicator.position = new Vector3(0, destinationIndicator.position.y, destinationIndicator.position.z);
						reachedDestination = true;
					}
				}
			}
		}
	}
	
	public virtual void PlayAnim(string thisAnim)
	{
		PlayAnim(thisAnim, -1, false);
	}
	
	public virtual void PlayAnim(string thisAnim, int frameIndex)
	{
		PlayAnim(thisAnim, frameIndex, false);
	}
	
	public virtual void PlayAnim(string thisAnim, int frameIndex, bool forcePlay)
	{
		// A clip that is already playing is not restarted, unless forcePlay is set. The selection
		// toggle uses forcePlay to resync the outline.
		if(anim.CurrentClip != anim.GetClipByName(thisAnim) || forcePlay)
		{
			// By default the clip starts on a random frame from 0 to 9 so prisoners do not animate
			// in lockstep. This assumes clips have at least 10 frames.
			if(frameIndex == -1)
				frameIndex = Random.Range(0, 10);
			
			if(thisAnim != animWalk)
			{
				anim.ClipFps = tk2dSpriteAnimator.DefaultFps;
				if(activeSelection) selectionOutlineAnim.ClipFps = tk2dSpriteAnimator.DefaultFps;
			}
			else
			{
				// Walk speed drives walk fps: 0.05 fps per unit of speed, so speed 200 plays at 10
				// fps.
				anim.ClipFps = moveSpeed * 0.05f;
				if(activeSelection) selectionOutlineAnim.ClipFps = moveSpeed * 0.05f;
			}
			
			anim.PlayFromFrame(thisAnim, frameIndex);
			if(activeSelection) selectionOutlineAnim.PlayFromFrame(anim.GetClipByName(thisAnim), frameIndex);
		}
	}
	
	public virtual void AnimationEventHandler(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int frameNum)
	{
		string eventName = clip.GetFrame(frameNum).eventInfo;
		if(eventName == "Punch" || eventName == "Shiv")
		{
			if(target)
			{
				StartCoroutine(SplatterBlood(target));
				
				if (target.tag == "Prisoner")
				{
					// TakeDamage returns false once the target's health reaches 0, which counts as
					// a murder and clears the target.
					if (!targetPrisoner.TakeDamage(Damage(), activeWeapon))
					{
						rapSheet.numMurders += 1;
						target = null;
						targetPrisoner = null;
					}
					else if(!targetPrisoner.isHostile)
						targetPrisoner.GoHostile(true);
				}
				else if(target.tag == "Guard")
				{
					if (!targetGuard.TakeDamage(Damage(), activeWeapon))
					{
						rapSheet.numMurders += 1;
						target = null;
						targetGuard = null;
					}
					else
						targetGuard.AttackNotify(this);
				}
				else if(target.tag == "Inspector")
				{
					if(!targetInspector.TakeDamage(Damage(), activeWeapon))
					{
						rapSheet.numMurders += 1;
						target = null;
						targetInspector = null;
					}
					else
						StartCoroutine(targetInspector.HostileNotify());
				}
				
				// A new puddle only starts once the target has moved more than about 5.5 units
				// since the last puddle (squared distance 30).
				if(Mathf.Abs((targetPosition - lastTargetPosition).sqrMagnitude) > 30)
				{
					lastTargetPosition = targetPosition;
					needNewBloodPuddle = true;
				}
			}
		}
		else if(eventName == "Shop1Sound")
		{
			// Station sounds only play for the selected prisoner, or within 5 seconds of arriving
			// at the station.
			if(activeSelection || stationAudioTimer > Time.time - 5)
			{
				if(Random.value < 0.65f)
					audio.PlayOneShot(shop1_1Sound, 0.1f);
				else
					audio.PlayOneShot(shop1_2Sound, 0.1f);
			}
		}
		else if(eventName == "Shop2Sound")
		{
			if(activeSelection || stationAudioTimer > Time.time - 5)
				audio.PlayOneShot(shop2_1Sound, 0.3f);
		}
		else if(eventName == "Shop3Sound")
		{
			if(activeSelection || stationAudioTimer > Time.time - 5)
				audio.PlayOneShot(shop3_1Sound, 0.2f);
		}
		else if(eventName == "Gym1Sound")
		{
			if(activeSelection || stationAudioTimer > Time.time - 5)
				audio.PlayOneShot(gym1Sound, 0.6f);
		}
		else if(eventName == "Gym2Sound")
		{
			if(activeSelection || stationAudioTimer > Time.time - 5)
				audio.PlayOneShot(gym2Sound, 0.6f);
		}
		else if(eventName == "Gym3Sound")
		{
			if(activeSelection || stationAudioTimer > Time.time - 5)
				audio.PlayOneShot(gym3Sound, 0.6f);
		}
	}
	
	//Calculate damage based on active weapon
	public virtual float Damage()
	{
		return Damage(activeWeapon);
	}

	public virtual float Damage(WeaponType weapon)
	{
		// The WeaponType enum value is the base damage.
		int damage = (int)weapon;
		
		// Strength scales melee damage: +1x base per 77 strength. For example, base 5 and strength
		// 154 give 5 + 10 = 15. Gun damage ignores strength.
		if(weapon != WeaponType.Gun)
			damage += (int)(damage * (strength / 77));
		
		//Damage sounds
		if(weapon == WeaponType.Fist)
		{
			if(Random.value > 0.5f)
				audio.PlayOneShot(punch1Sound, 0.6f);
			else
				audio.PlayOneShot(punch2Sound, 0.6f);
		}
		else
		{
			// Non-fist weapons cycle through three shiv sounds in turn.
			switch (shivSoundIndex)
			{
				case 0:
					audio.PlayOneShot(shiv1Sound);
					break;
				case 1:
					audio.PlayOneShot(shiv2Sound);
					break;
				case 2:
					audio.PlayOneShot(shiv3Sound);
					break;
			}
			
			shivSoundIndex += 1;
			if(shivSoundIndex > 2)
				shivSoundIndex = 0;
		}
		
		return damage;
	}
	
	//Take damage based on attacker's weapon type
	public virtual bool TakeDamage(float damage, WeaponType weapon)
	{
		if(weapon != WeaponType.Generic)
		{
			// The second Random.value is a fresh roll, so the odds are about 33%, 33% and 33%, not
			// 33/50.
			if(Random.value < 0.33f)
				audio.PlayOneShot(pain1Sound, 0.8f);
			else if(Random.value < 0.5f)
				audio.PlayOneShot(pain2Sound, 0.8f);
			else
				audio.PlayOneShot(pain3Sound, 0.8f);
		}
		
		UpdateHealth(-damage);
		
		// Subdue damage is counted separately from health. A hostile prisoner is subdued once it
		// has taken damageToSubdue in total.
		damageToSubdue = (int)(damageToSubdue - damage);
		
		gameManager.numDamageThisMilestone += 1;
		if(isCelebrity)
			gameManager.numCelebrityDamageThisMilestone += (int)damage;
		
		//Interrupt prisoner station or condition that requires a routine.
		if(!exitingStation)
		{
			if(atWorkBench)
				ReleasePrisonerFromWorkBench();
			else if(atWeightBench)
				ReleasePrisonerFromWeightBench();
			else if(atInfirmaryBed)
				ReleasePrisonerFromInfirmaryBed();
		}
		
		// Getting hit pushes the routine back so it does not send the prisoner away mid-fight. The
		// delay is only reset when 3 seconds or less remain.
		if(routineDelay <= 3)
			DelayRoutine(startingRoutineDelay);
		
		//Restore hostile prisoner to normal because it has been subdued.
		if(isHostile && damageToSubdue <= 0)
		{
			GoHostile(false);
			
			// Being subdued raises conduct: by a quarter of max when conduct is below a third of
			// max, otherwise by a sixth. The int Random.Range max is exclusive, so the divisors
			// are 4 and 6 or 7.
			if(conduct < (maxConduct / 3))
				UpdateConduct(maxConduct / Random.Range(4, 5));
			else
				UpdateConduct(maxConduct / Random.Range(6, 8));
		}
		
		// The Dead coroutine is started only once. Later hits on a dying prisoner still return
		// false.
		if(health <= 0)
		{
			if(!dead)
				StartCoroutine(Dead());
			
			return false;
		}
		
		return true;
	}
	
	public virtual IEnumerator Dead()
	{
		// Set first so the Update loop and later TakeDamage calls stop treating this prisoner as
		// alive.
		dead = true;
		GetComponent<BoxCollider>().enabled = false;  //disable collider to prevent hostile neighbors hitting dead prisoners.
		
		if(activeSelection)
		{
			ToggleActiveSelection(false);
			inputManager.ClearActiveSelection();
		}
		if(isHostile)
			GoHostile(false);
		
		if(inCustody)
			ReleaseFromCustody();
		
		// Leaves any station and stops movement before the death animation plays.
		ComeToRest();
		
		gameManager.prisonerList.Remove(this);
		
		// An index below the message count means the prisoner was still in prisonersWithMessages.
		if(chatBubbleMessageIndex < chatBubbleMessage.Length)
			gameManager.prisonersWithMessages.Remove(this);
		
		foreach(Transform child in myTransform)
		{
			// The chat bubble is detached so it survives Destroy(gameObject) and can be reused.
			if(child.tag == "ChatBubble")
			{
				child.parent = null;
				NGUITools.SetActive(child.gameObject, false);
				Debug.Log("Detached chat bubble from dead prisoner...");
			}
		}
		
		if(routineIcon.activeSelf)
			NGUITools.SetActive(routineIcon, false);
		
		if(leaderIcon.activeSelf)
			NGUITools.SetActive(leaderIcon, false);
		
		//Special case for prisoners that die at the electric chair.
		if(atElectricChair)
		{
			Debug.Log("Prisoner died at electric chair.");
			int newYpos;
			// The chair seats the prisoner higher up, so the body drops to the floor's walking
			// height before the death animation.
			newYpos = 90 + ((currentLocation.floor - 1) * 375);
			myTransform.position = new Vector3(myTransform.position.x, newYpos, myTransform.position.z);
			targetPosition.y = myTransform.position.y;
			gameManager.electricChairOccupied = false;
			gameManager.UpdateMoney(-gameManager.electricChairCost);
		}
		
		//Death sounds
		if(myTransform.position.x < -950)
		{
			if(Random.value > 0.5f)
				audio.PlayOneShot(death1Sound);
			else
				audio.PlayOneShot(death2Sound);
		}
		
		PlayAnim(animDeath, 0);
		
		// Everything after this wait runs 3.5 seconds after death, while the object still exists.
		yield return new WaitForSeconds(3.5f);  //wait for animation to complete, enough time to show the end of the animation
		
		renderer.enabled = false;
		
		// The shared outline has to be detached, or it would be destroyed along with this object.
		if(selectionOutline.gameObject.transform.parent == myTransform)
		{
			Debug.Log("SelectionOutline was parented to non-active selection for prisoner " + inmateName);
			selectionOutline.parent = null;
		}
		
		//Despawn snooze particle effect
		for(int i = 0; i < snoozePool.Length; i++)
			snoozeScriptPool[i].FadeOut(0);
		
		Destroy((blood.gameObject));
		Destroy((healthBar.healthBarObject));
		// Paroled or escaped prisoners leave no skeleton and cost no death penalty.
		if(!paroled)
			gameManager.CreateSkeleton(prisonerType);
		audio.Stop();
		
		gameManager.numPrisoners -= 1;
		// Decrements the floor's prisoner count. This must happen before Destroy.
		gameManager.UpdatePrisonerPosition(currentLocation.floor);
		
		// Frees the cell slot so the capacity check in DropPrisonerOffAtCell sees room.
		if(inCell)
			cellScript.RemovePrisoner(gameObject);
		
		if(!paroled)
		{
			gameManager.numDeathsThisMilestone += 1;
			gameManager.UpdateMoney(-gameManager.deathCost);
			gameManager.ShowDollarAmount(-gameManager.deathCost, new Vector3(myTransform.position.x, myTransform.position.y + 120, -40));
		}
		
		if(atElectricChair)
		{
			Debug.Log("Tallied electric chair death.");
			//Achievement Stuff
			gameManager.numElectricChairDeathsThisMilestone += 1;
		}
		
		if(isCelebrity)
			gameManager.numCelebrityDamageThisMilestone += 1;
		
		//Execution event.
		if(gameManager.activeEventInProgress && gameManager.activeEvent.eventType == EnumEventType.Execution && this == gameManager.prisonerToExecute)
		{
			if(!gameManager.superExecutionEventUnlocked)
			{
				// The execution event only counts as successful if the prisoner dies on a floor
				// whose floorType is "Floor Wardens Quarters". Either way the event completes 3
				// seconds later.
				if(gameManager.floor[currentLocation.floor].floorType == "Floor Wardens Quarters")
				{
					gameManager.executionEventSuccessful = true;
					gameManager.completeEventTimer = Time.time + 3.0f;
				}
				else
					gameManager.completeEventTimer = Time.time + 3.0f;
			}
			else if(gameManager.governor)
			{
				if(gameManager.floor[gameManager.governor.currentLocation.floor].floorType == "Floor Wardens Quarters" && gameManager.floor[currentLocation.floor].floorType == "Floor Wardens Quarters")
				{
					gameManager.executionEventSuccessful = true;
					gameManager.governor.govWaitTime = Time.time + 3.0f;
				}
				else
					gameManager.governor.govWaitTime = Time.time + 3.0f;
			}
		}
		
		StartCoroutine(gameManager.CheckForAchievement014());
		
		Debug.Log("Destroying gameobject for prisoner " + inmateName);
		Destroy(gameObject);
	}
	
	//Play a blood splatter and drop or grow a blood puddle
	public virtual IEnumerator SplatterBlood(Transform thisTarget)
	{
		Vector3 bloodSplatterPosition = thisTarget.position;
		bool validPuddlePosition = false;
		
		// Puddles are only dropped on the floor walkway, and never under a prisoner who is at or
		// leaving a station.
		if(targetLocation.stairs == 0)
			if(targetGuard || targetInspector || (targetPrisoner && (!targetPrisoner.exitingStation && !targetPrisoner.atStation)))
				validPuddlePosition = true;
		
		//Animation is not yet playing, so start it.
		if(!bloodSplatterAnimPlaying)
		{
			bloodSplatterAnimPlaying = true;

			//Flip sprite if needed and position bloodAnim above sprite
			if(bloodSplatterPosition.x >= myTransform.position.x)
			{
				if(bloodSprite.FlipX)
					bloodSprite.FlipX = false;
				blood.position = new Vector3(bloodSplatterPosition.x + 80, bloodSplatterPosition.y + 150, -105);
			}
			else
			{
				if(!bloodSprite.FlipX)
					bloodSprite.FlipX = true;
				blood.position = new Vector3(bloodSplatterPosition.x - 80, bloodSplatterPosition.y + 150, -105);
			}
			
			//Play animation, not looping
			bloodSprite.color = new Color(1,1,1,1);
			bloodAnim.Play("bloodSplatter");
			yield return new WaitForSeconds(0.7f);
			bloodSprite.color = new Color(1,1,1,0);
			
			//Generate a new blood puddle
			if(validPuddlePosition)
			{
				//Need a new blood puddle
				if(needNewBloodPuddle)
				{
					needNewBloodPuddle = false;
					//Change puddle size
					Vector3 puddleScale = gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].scale;
					// New puddles are 150 to 199 wide and are placed 130 units on the side away
					// from the attacker.
					puddleScale.x = Random.Range(150,200);
					gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].scale = puddleScale;
					
					//Flip puddle sprite if necessary
					if(bloodSplatterPosition.x >= myTransform.position.x)
					{
						if(gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX)
							gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX = false;
						gameManager.bloodPuddlePool[gameManager.bloodPuddleIndex].position = new Vector3(bloodSplatterPosition.x + 130, bloodSplatterPosition.y, -105);
					}
					else
					{
						if(!gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX)
							gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX = true;
						gameManager.bloodPuddlePool[gameManager.bloodPuddleIndex].position = new Vector3(bloodSplatterPosition.x - 130, bloodSplatterPosition.y, -105);
					}
					
					//Record active puddle index
					activeBloodPuddleIndex = gameManager.bloodPuddleIndex;
					
					//Increment blood puddle sprite index
					gameManager.bloodPuddleIndex += 1;
					// Puddles are a shared ring buffer in gameManager, so the oldest puddle gets
					// reused.
					if(gameManager.bloodPuddleIndex >= gameManager.bloodPuddlePool.Length)
						gameManager.bloodPuddleIndex = 0;
				}
				//We have a new blood puddle that we need to grow in size, max size 500
				else if(Mathf.Abs(gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale.x) < 500)
				{
					Vector3 activePuddleScale = gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale;
					// Repeat hits grow the active puddle by 1.5x until its width passes 500. For
					// example, 160, 240, 360, then 540 and it stops.
					activePuddleScale.x *= 1.5f;
					gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale = activePuddleScale;
				}
			}
			
			yield return new WaitForSeconds(0.3f);
			
			bloodSplatterAnimPlaying = false;
		}
	}

	//Set TargetPosition for moving prisoner.
	public virtual void UpdateTargetPosition(Vector3 touchPosition)
	{
		// Prisoners in custody or at a station ignore tap destinations. Stations are left through
		// the Release methods, which call this after exiting.
		if(!inCustody && !atStation)
		{
			ToggleActiveSelection(false);
			movingToStation = false;
			atStation = false;
			releasedFromCustody = false;
			DelayRoutine(startingRoutineDelay);
			
			// Taps are only accepted within the building's height: above 15 and below the top
			// floor plus 100.
			if(touchPosition.y < gameManager.numFloors * 375 + 100 && touchPosition.y > 15)
			{
				// currentLocation is recomputed from the actual position because a tap can
				// interrupt movement partway through.
				currentLocation.floor = (int)(Mathf.Floor((myTransform.position.y - 90) / 375) + 1);
				if(gameManager.numFloors == currentLocation.floor)
					currentLocation.stairs = 0;
				else
				{
					// Stairs zone: x between -2330 and -2130 is a stair ramp. Stairs 1 is the
					// lower half of the floor, 3 is the upper half, and 2 is the landing at x <=
					// -2330. The top floor has no stairs.
					if(myTransform.position.x > -2330 && myTransform.position.x < -2130)
					{
						if(myTransform.position.y < (currentLocation.floor - 1) * 375 + 237.5f)
							currentLocation.stairs = 1;
						else
							currentLocation.stairs = 3;
					}
					else
					{
						if(myTransform.position.x <= -2330)
							currentLocation.stairs = 2;
						else
							currentLocation.stairs = 0;
					}	
				}
				
				// The tap floor uses an offset of 15, not the 90 used for positions. For example,
				// y 400 is floor 1 and y 390 is floor 1.
				targetLocation.floor = (int)(Mathf.Floor((touchPosition.y - 15) / 375) + 1);
				if(targetLocation.floor > gameManager.numFloors)
					targetLocation.floor = gameManager.numFloors;
				
				if(gameManager.numFloors != targetLocation.floor)
				{
					if(touchPosition.x > -2330 && touchPosition.x < -2130)
					{
						// Ramp split uses 267.5 for taps but 237.5 for positions, so taps near the
						// middle resolve upward more readily.
						if(touchPosition.y < (targetLocation.floor - 1) * 375 + 267.5f)
							targetLocation.stairs = 1;
						else
							targetLocation.stairs = 3;
					}
					else
					{
						if(touchPosition.x <= -2330)
							targetLocation.stairs = 2;
						else
							targetLocation.stairs = 0;
					}
				}
				else
					targetLocation.stairs = 0;
				
				Debug.Log("For " + gameObject + " Target Floor: " + targetLocation.floor + " Target Stairs: " + targetLocation.stairs);
				
				if(!exitingStation)
					GetWaypoint(); //Find new waypoint
				
				// A tap within 30 units on the current segment does nothing. Any other tap on the
				// same segment still updates the target below.
				if(!targetLocation.Equals(currentLocation) || Mathf.Abs(touchPosition.x - myTransform.position.x) <= 30)
				{
					if(targetLocation.Equals(currentLocation))
						return;
				}
				
				targetPosition.x = touchPosition.x;
				switch (targetLocation.stairs)
				{
					case 0:
						targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);
						break;
					case 1:
						// Ramp 1 rises 187.5 over 250 units of x, measured from x -2090. Ramp 3
						// works the same from -2340, starting at the 237.5 landing height.
						targetPosition.y = 90 + ((targetLocation.floor - 1) * 375) + (Mathf.Abs(targetPosition.x + 2090) * 187.5f / 250);
						break;
					case 2:
						targetPosition.y = 237.5f + ((targetLocation.floor - 1) * 375);
						break;
					case 3:
						targetPosition.y = 237.5f + ((targetLocation.floor - 1) * 375) + (Mathf.Abs(targetPosition.x + 2340) * 187.5f / 250);
						break;
				}
				
				// Ramps 1 and 2 are drawn on the stairs depth layer. Everything else uses the
				// floor layer.
				if(targetLocation.stairs == 1 || targetLocation.stairs == 2)
					targetPosition.z = zPositionStairs;
				else
					targetPosition.z = zPosition;

				destinationIndicator.position = new Vector3(targetPosition.x, targetPosition.y, destinationIndicator.position.z);
				reachedDestination = false;
			}
		}
	}
	
	public virtual void SetDestinationIndicatorAtStation(Transform thisStation)
	{
		destinationIndicator.position = new Vector3(thisStation.position.x, thisStation.position.y, destinationIndicator.position.z);
		if(thisStation.gameObject.tag == "Cell")
			destinationIndicator.position = new Vector3(destinationIndicator.position.x, destinationIndicator.position.y + 15, destinationIndicator.position.z);
		reachedDestination = false;
	}
	
	public virtual void Touched()
	{
		Debug.Log("TOUCHED..");
		
		if(!activeSelection)
		{
			// Only one character is selected at a time, so all others are cleared first.
			for(int i = 0; i < gameManager.guardList.Count; i++)
				gameManager.guardList[i].ToggleActiveSelection(false);
			
			for(int i = 0; i < gameManager.prisonerList.Count; i++)
				gameManager.prisonerList[i].ToggleActiveSelection(false);
			
			ToggleActiveSelection(true);
		}
		else
			ToggleActiveSelection(false);
	}
	
	//Prisoner becomes hostile.
	public virtual void GoHostile(bool hostile)
	{
		if(hostile)
		{
			// Never turns hostile with nobody to fight, while subdued, at the chair, or during the
			// tutorial. In a cell it needs a cellmate.
			if(!isHostile 
				&& !subdued
				&& !atElectricChair
				&& !gameManager.tutorialActive
				&& ((!inCell && gameManager.prisonerList.Count + gameManager.guardList.Count > 1) 
				|| (inCell && cellScript.prisoners.Count > 1)))
			{
				//Interrupt prisoner station or condition that requires a routine.
				if(!exitingStation)
				{
					if(atWorkBench)
						ReleasePrisonerFromWorkBench();
					else if(atWeightBench)
						ReleasePrisonerFromWeightBench();
					else if(atInfirmaryBed)
						ReleasePrisonerFromInfirmaryBed();
				}
				
				isHostile = true;
				movingToStation = false;
				
				//Free prisoner from guard custody.
				if(inCustody)
				{
					// The guard has to be notified before custody is cleared, because
					// ReleaseFromCustody nulls targetGuard.
					targetGuard.PrisonerInCustodyWentHostile();
					ReleaseFromCustody();
				}
				
				//Setup icons
				hostileIcon.gameObject.SetActive(true);
				if(routineIcon.activeSelf)
					routineIcon.SetActive(false);
				if(leaderIcon.activeSelf)
					leaderIcon.SetActive(false);
				
				//Deselect selection if it's hostile.
				if(activeSelection)
				{
					ToggleActiveSelection(false);
					inputManager.ClearActiveSelection();
				}
					
				//Require more damage to reset
				damageToSubdue = (int)(maxHealth / 5);
				
				//Alert nearby guards
				StartCoroutine(AlertGuards());
				
				//Clear targets
				target = null;
				targetGuard = null;
				targetPrisoner = null;
				targetInspector = null;
				
				Debug.Log("Prisoner " + inmateName + " is hostile!");
				
				audio.PlayOneShot(hostileSound, 1);
				if(inCell)
					cellScript.numHostilePrisoners += 1;
				
				gameManager.numHostileThisMilestone += 1;
				
				//Detach ChatBubble gameObject if it exists
				foreach(Transform child in myTransform)
				{
					if(child.tag == "ChatBubble")
					{
						child.parent = null;
						NGUITools.SetActive(child.gameObject, false);
					}
				}
				
				//If this prisoner is a leader, prisoners of the same type and color on its floor go hostile too.
				if(isLeader)
				{
					for(int i = 0; i < gameManager.prisonerList.Count; i++)
					{
						// Leaders spread hostility to matching kin on their floor. Each of those
						// recurses, but calls on already hostile prisoners are rejected.
						if(gameManager.prisonerList[i].currentLocation.floor == currentLocation.floor && gameManager.prisonerList[i] != this
							&& gameManager.prisonerList[i].prisonerType == prisonerType && gameManager.prisonerList[i].prisonerColor == prisonerColor)
						{
							gameManager.prisonerList[i].GoHostile(true);
						}
					}
				}
			}
		}
		else
		{
			isHostile = false;
			subdued = true;
			// A subdued prisoner sleeps for 7 seconds, then wakes to the normal idle in Update.
			animIdle = animIdleSleep;
			usingWaypoint = false;
			attemptingEscape = false;
			// Stops all pursuit where it stands. attemptingEscape is cleared, so an escape run
			// ends too.
			targetPosition = myTransform.position;
			subduedTimer = Time.time + 7;
			
			hostileIcon.gameObject.SetActive(false);
			if(!usingRoutine)
				routineIcon.SetActive(true);
			if(isLeader)
				leaderIcon.SetActive(true);
			UpdateRoutineIconPosition(currentIconPosition);
			
			target = null;
			targetGuard = null;
			targetPrisoner = null;
			
			if(inCell)
				cellScript.numHostilePrisoners -= 1;
			
			if(paroled)
				StartCoroutine(ParolePrisoner());
		}
	}
	
	//return a target based on threat level
	//for prisoner - check guards, then current location, then all other locations
	public virtual Transform FindTarget()
	{
		GameObject target = null;
		int deltaFloor = 999;
		int thisDeltaFloor;
		float deltaPosition = Mathf.Infinity;
		float position;
		int prisonerPriority = 1;
		int prisonerPriorityTemp;
		
		// Reset on every search. It is only set again if the escape branch below is taken.
		attemptingEscape = false;
		
		//Target the Inspector
		if(!inCell)
		{
			// The inspector or governor on this floor inside the prison always wins, ahead of any
			// prisoner or guard.
			if(gameManager.inspector.state != State.Inactive && !gameManager.inspector.dead && gameManager.inspector.currentLocation.floor == currentLocation.floor)
			{
				if(gameManager.inspector.transform.position.x < -1050)
					return gameManager.inspectorObject.transform;
			}
			
			if(gameManager.haveGovernor && gameManager.governor && !gameManager.governor.dead && gameManager.governor.governorState != GovernorState.Inactive && gameManager.governor.currentLocation.floor == currentLocation.floor)
			{
				if(gameManager.governor.transform.position.x < -1050)
					return gameManager.governor.gameObject.transform;
			}
		
			for(int i = 0; i < gameManager.prisonerList.Count; i++)
			{
				if(gameManager.prisonerList[i] != this)
				{
					//Only match target if the prisoner is not in a cell and they are not at an electric chair
					if(!gameManager.prisonerList[i].inCell && !gameManager.prisonerList[i].atElectricChair)
					{
						// Prisoners past x -1050 (outside the prison) are never targeted.
						if(gameManager.prisonerList[i].transform.position.x < -1050)
						{
							thisDeltaFloor = Mathf.Abs(gameManager.prisonerList[i].currentLocation.floor - currentLocation.floor);
							//check if this prisoner is closer than current target
							if(thisDeltaFloor < deltaFloor)
							{
								target = gameManager.prisonerList[i].gameObject;
								deltaFloor = thisDeltaFloor;
								
								//always set floor priority difference if floor difference is different
								if(thisDeltaFloor == 0)
									deltaPosition = Mathf.Abs(gameManager.prisonerList[i].transform.position.x - myTransform.position.x);
								else
									deltaPosition = gameManager.prisonerList[i].transform.position.x;
							}
							//check prisoner type/color if prisoner location is equidistant
							else if(thisDeltaFloor == deltaFloor)
							{
								//set position priority difference position based on whether floor difference is zero.
								if(thisDeltaFloor == 0)
									position = Mathf.Abs(gameManager.prisonerList[i].transform.position.x - myTransform.position.x);
								else
									position = gameManager.prisonerList[i].transform.position.x;
								
								//set prisoner type priority for next check based on how similar prisoner type and color are
								if(gameManager.prisonerList[i].prisonerType == prisonerType && gameManager.prisonerList[i].prisonerColor == prisonerColor)
									prisonerPriorityTemp = 1;
								else if(gameManager.prisonerList[i].prisonerType != prisonerType && gameManager.prisonerList[i].prisonerColor != prisonerColor)
									prisonerPriorityTemp = -1;
								else
									prisonerPriorityTemp = 0;
								
								//check prisoner location (position) if position is equidistant, then check prisoner type priority
								if((position < deltaPosition && prisonerPriorityTemp <= prisonerPriority) ||  prisonerPriorityTemp < prisonerPriority)
								{
									target = gameManager.prisonerList[i].gameObject;
									
									//update closest prisoner position, floor and type priority
									deltaFloor = thisDeltaFloor;
									deltaPosition = position;
									prisonerPriority = prisonerPriorityTemp;
								}
							}
						}
					}
				}
			}
			
			//check guards
			for(int i = 0; i < gameManager.guardList.Count; i++)
			{
				//Dont target the governor
				if(!gameManager.guardList[i].isGovernor)
				{
					thisDeltaFloor = Mathf.Abs(gameManager.guardList[i].currentLocation.floor - currentLocation.floor);
					//check if this guard is closer than current target
					if(thisDeltaFloor < deltaFloor)
					{
						target = gameManager.guardList[i].gameObject;
						deltaFloor = thisDeltaFloor;
						//always set floor priority difference if floor difference is different
						if(thisDeltaFloor == 0)
							deltaPosition = Mathf.Abs(gameManager.guardList[i].transform.position.x - myTransform.position.x);
						else
							deltaPosition = gameManager.guardList[i].transform.position.x;
					}
					//if guard location is equidistant, then check guard position based on floor difference (whether it's zero)
					else if(thisDeltaFloor == deltaFloor)
					{
						//set position priority difference position based on whether floor difference is zero.
						if(thisDeltaFloor == 0)
							position = Mathf.Abs(gameManager.guardList[i].transform.position.x - myTransform.position.x);
						else
							position = gameManager.guardList[i].transform.position.x;
						//check guard position
						if(position < deltaPosition)
						{
							target = gameManager.guardList[i].gameObject;
							//update closest guard position and floor
							deltaFloor = thisDeltaFloor;
							deltaPosition = position;
						}
					}
				}
			}
			
			//Attempt an escape if the closest target is more than one floor away, or at random if it is not on this floor or we are on stairs
			if(deltaFloor > 1 || ((deltaFloor > 0 || currentLocation.stairs > 0) && Random.value > 0.65f))
			{
				target = escapeDummy;
				attemptingEscape = true;
			}
		}
		else
		{
			//In a cell, only target cellmates
			for(int i = 0; i < gameManager.prisonerList.Count; i++)
			{
				if(gameManager.prisonerList[i] != this && gameManager.prisonerList[i].inCell && gameManager.prisonerList[i].cell == cell)
				{
					position = Mathf.Abs(gameManager.prisonerList[i].transform.position.x - myTransform.position.x);
					//check if this prisoner is closer than current target
					if(position < deltaPosition)
					{
						target = gameManager.prisonerList[i].gameObject;
						deltaPosition = position;
					}
				}
			}
		}
		
		return (target) ? target.transform : null;
	}
	
	//notfiy guards to attack
	public virtual IEnumerator AlertGuards()
	{
		// A 1 second delay before the alert, which also gives GoHostile time to finish.
		yield return new WaitForSeconds(1);
		
		for(int i = 0; i < gameManager.guardList.Count; i++)
		{
			if(gameManager.guardList[i].currentLocation.floor == currentLocation.floor)
				gameManager.guardList[i].AttackNotify(this);
		}
		
		if(gameManager.inspector.currentLocation.floor == currentLocation.floor)
			StartCoroutine(gameManager.inspector.HostileNotify());
	}
	
	//Clears calculated router path and place prisoner in cell.
	public virtual void DropPrisonerOffAtCell(Transform thisCell)
	{
		// A full cell rejects the prisoner, who is nudged 200 to 249 units right and released from
		// custody.
		if(thisCell.gameObject.GetComponent<Cell>().prisoners.Count < thisCell.gameObject.GetComponent<Cell>().maxPrisoners)
		{
			cell = thisCell;
			cellScript = thisCell.gameObject.GetComponent(typeof(Cell)) as Cell;
			
			// The collider is off while at a station, so taps hit the station instead of the
			// prisoner.
			GetComponent<BoxCollider>().enabled = false;
			
			if(activeSelection)
			{
				ToggleActiveSelection(false);
				inputManager.ClearActiveSelection();
			}
			
			atStation = true;
			inCell = true;
			if(inCustody) 	ReleaseFromCustody();
				
			// Slow pacing speed inside the cell. Release restores maxMoveSpeed.
			moveSpeed = 50f;
			
			cellScript.AddPrisoner(gameObject);
			
			//Set prisoner spawn point and first waypoint
			cellWaypoint = new Vector3(cell.position.x, myTransform.position.y, 20);
			
			// The first time a prisoner has both a cell and a workbench, its routine turns on
			// automatically.
			if(!haveRoutine && cell && workBench)
			{
				haveRoutine = true;
				EnableRoutine(true);
			}
			
			//Idle animation
			animIdle = animIdleLook;
			
			routineDelay = startingRoutineDelay;
			
			//Check if this prisoner is the active selection if it's in isolation
			if(thisCell.gameObject == gameManager.activeSelection)
				if(cellScript.isIsolation)
					ToggleActiveSelection(true);
			
			//Advance tutorial if tutorialStep is 6.
			if(gameManager.tutorialActive && gameManager.tutorialStep == 6)
				StartCoroutine(gameManager.AdvanceTutorial());
		}
		else
		{
			if(inCustody)
				ReleaseFromCustody();
			
			targetPosition.x += (200 + Random.Range(0, 50));
		}
	}
	
	//Clears calculated router path and place prisoner at Licence Plate machine.
	public virtual void DropPrisonerOffAtWorkBench(Transform thisBench)
	{
		// An occupied bench sends the prisoner to the first free bench on its floor. If there is
		// none, the prisoner is nudged 130 to 169 units right.
		if((thisBench.GetComponent(typeof(WorkBench)) as WorkBench).isEmpty)
		{
			workBench = thisBench;
			workBenchScript = thisBench.gameObject.GetComponent(typeof(WorkBench)) as WorkBench;
			
			GetComponent<BoxCollider>().enabled = false;
			
			if(activeSelection)
			{
				ToggleActiveSelection(false);
				inputManager.ClearActiveSelection();
			}
			
			// The bench is claimed before anything else so another prisoner arriving the same
			// frame sees it as taken.
			workBenchScript.isEmpty = false;
			
			atStation = true;
			if(inCustody) 	ReleaseFromCustody();
			
			atWorkBench = true;
			moveSpeed = 50f;
			
			workBenchScript.prisoner = gameObject;

			UpdateRoutineIconPosition("WorkBench");
			targetPosition.x = workBench.position.x;
			targetPosition.z = 20;
			
			// The floor penalty has to be computed after workBench and workBenchScript are
			// assigned.
			UpdateEnergyLevelMultiplier();
			
			nextFloaty = 0;
			
			floatyTimer = Time.time + 0.5f;
			// Before 10 seconds of game time, the audio window is not opened, so loading a save
			// stays quiet.
			if(!(Time.time <= 10))
				stationAudioTimer = Time.time; //block station workbench audio in first 10 seconds.
			
			//set routine if prisoner doesn't have one
			if(!haveRoutine && cell && workBench)
			{
				haveRoutine = true;
				EnableRoutine(true);
			}
			
			routineDelay = startingRoutineDelay;
			
			//Advance tutorial if tutorialStep is 7.
			if(gameManager.tutorialActive && gameManager.tutorialStep == 7)
				StartCoroutine(gameManager.AdvanceTutorial());
		}
		else
		{
			if(inCustody)
				ReleaseFromCustody();
			
			//checks if there's another free work bench and sends prisoner to it if there is.
			for(int i = 0; i < gameManager.workBenches.Count; i++)
			{
				if(gameManager.workBenches[i].floor == currentLocation.floor && gameManager.workBenches[i].isEmpty)
				{
					StationSelected(gameManager.workBenches[i].gameObject.transform);
					return;
				}
			}
			
			//if there is not, then move the prisoner a little.
			targetPosition.x += (130 + Random.Range(0, 40));
		}
	}
	
	//Applies penalty when using workbench or weightbench energy if the station is on a higher or lower floor level than the prisoner's routine.
	public virtual void UpdateEnergyLevelMultiplier()
	{
		//If prisoner is using a cell and their worksation
		if(cell && workBench)
			energyLevelMultiplier = 1/Mathf.Pow(2,gameManager.floor[cellScript.floor].floorLevel - gameManager.floor[workBenchScript.floor].floorLevel);
		//If prisoner is just using their workbench stationed
		else if(workBench)
			energyLevelMultiplier = 1/Mathf.Pow(2, 1 - gameManager.floor[workBenchScript.floor].floorLevel);
	}
	
	//Clears calculated router path and place prisoner at Weight Bench.
	public virtual void DropPrisonerOffAtWeightBench(Transform thisBench)
	{
		if((thisBench.GetComponent(typeof(WeightBench)) as WeightBench).isEmpty)
		{
			weightBench = thisBench;
			weightBenchScript = thisBench.gameObject.GetComponent(typeof(WeightBench)) as WeightBench;
			
			GetComponent<BoxCollider>().enabled = false;
			
			if(activeSelection)
			{
				ToggleActiveSelection(false);
				inputManager.ClearActiveSelection();
			}
			
			weightBenchScript.isEmpty = false;
		
			atStation = true;
			if(inCustody) 	ReleaseFromCustody();
			
			atWeightBench = true;
			moveSpeed = 50f;
			
			weightBenchScript.prisoner = gameObject;
			
			gameManager.activeSelectionTimer = 0;
			
			//Position prisoner for Bro-Flex mount animation, if bench has bro-flex upgrade
			if(!weightBenchScript.hasBroFlex1)
			{
				myTransform.position = new Vector3(weightBench.position.x, myTransform.position.y, myTransform.position.z);
				myTransform.position = new Vector3(myTransform.position.x, weightBench.position.y + 68, myTransform.position.z);
			}
			else if(weightBenchScript.hasBroFlex2)
				myTransform.position = new Vector3(weightBench.position.x - 56.5f, myTransform.position.y, myTransform.position.z);
			else
				myTransform.position = new Vector3(weightBench.position.x - 113.5f, myTransform.position.y, myTransform.position.z);
			
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 20);
			targetPosition = myTransform.position;
			
			//Fix for prisoners with other prisoners on top of them about to use a station
			if(this == gameManager.chatBubblePrisoner)
			{
				//Detach chatBubble from this prisoner, it will be changed to new prisoner.
				gameManager.chatBubble.parent = null;
				gameManager.UpdateChatBubblePosition();
			}
			
			routineDelay = startingRoutineDelay;
			
			sprite.FlipX = false;
			weightBench.renderer.enabled = false;
			
			//Start Gym Mount Animation sequence
			PlayAnim(prisonerTypeString + weightBenchScript.animGymMount, 0);
			
			//Tell animator to trigger GymMountAnimComplete when complete
			anim.AnimationCompleted = GymMountAnimComplete;
			
			//Check if this prisoner is the active selection if it's at a weight bench
			if(thisBench.gameObject == gameManager.activeSelection)
				ToggleActiveSelection(true);
			
			nextFloaty = 0;
			
			//Display floaties
			floatyTimer = Time.time + 2.0f;
			
			if(!(Time.time <= 10))
				stationAudioTimer = Time.time; //block gym station audio in first 10 seconds.
		}
		else
		{
			if(inCustody)
				ReleaseFromCustody();
			
			targetPosition.x += (130 + Random.Range(0, 40));
		}
	}
	
	//After Gym Mount Animation goes to Gym Idle
	public virtual void GymMountAnimComplete(tk2dSpriteAnimator thisSprite, tk2dSpriteAnimationClip thisClip)
	{
		//Start idle gym animation
		PlayAnim(prisonerTypeString + weightBenchScript.animGymIdle);
		
		//Adjust healthbar position to compensate for sprite
		healthBar.UpdateHealthBarPosition(weightBenchScript.gymPosition);
		
		//Adjust Routine Icon position to compensate for sprite
		UpdateRoutineIconPosition(weightBenchScript.gymPosition);
	}
	
	//Clears calculated router path and place prisoner at infirmary bed.
	public virtual void DropPrisonerOffAtInfirmaryBed(Transform thisBed)
	{
		if((thisBed.GetComponent(typeof(InfirmaryBed)) as InfirmaryBed).isEmpty)
		{
			infirmaryBed = thisBed;
			infirmaryBedScript = thisBed.GetComponent(typeof(InfirmaryBed)) as InfirmaryBed;
			
			GetComponent<BoxCollider>().enabled = false;
			
			if(activeSelection)
			{
				ToggleActiveSelection(false);
				inputManager.ClearActiveSelection();
			}
			
			infirmaryBedScript.isEmpty = false;
			
			atStation = true;
			if(inCustody) 	ReleaseFromCustody();
			
			atInfirmaryBed = true;
			moveSpeed = 50f;
			
			infirmaryBedScript.prisoner = gameObject;
			
			gameManager.activeSelectionTimer = 0;
			
			myTransform.position = new Vector3(infirmaryBed.position.x - 28, myTransform.position.y, myTransform.position.z);
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
			targetPosition = myTransform.position;
			
			//Fix for prisoners with other prisoners on top of them about to use a station
			if(this == gameManager.chatBubblePrisoner)
			{
				//Detach chatBubble from this prisoner, it will be changed to new prisoner.
				gameManager.chatBubble.parent = null;
				gameManager.UpdateChatBubblePosition();
			}
			
			//Update health gain variables based on infirmaryBed floor level
			UpdateHealthGainMultiplier();
			
			nextFloaty = 0;
			
			//health medkit
			floatyTimer = Time.time + 2f;
			
			animIdle = animIdleLook;
			
			routineDelay = startingRoutineDelay;
			
			sprite.FlipX = false;
			infirmaryBed.renderer.enabled = false;
			
			//Start Infirmary Mount Animation sequence
			PlayAnim(animInfirmaryMount, 0);
			
			//Tell animator to trigger InfirmaryMountAnimComplete when complete
			anim.AnimationCompleted = InfirmaryMountAnimComplete;
			
			//Check if this prisoner is the active selection if it's at an infirmary bed
			if(thisBed.gameObject == gameManager.activeSelection)
				ToggleActiveSelection(true);
		}
		else
		{
			if(inCustody)
				ReleaseFromCustody();
			
			targetPosition.x += (130 + Random.Range(0, 40));
		}
	}
	
	//After Infirmary Mount Animation goes to Infirmary Idle
	public virtual void InfirmaryMountAnimComplete(tk2dSpriteAnimator thisSprite, tk2dSpriteAnimationClip thisClip)
	{
		//Start idle infirmary animation
		PlayAnim(animInfirmaryIdle);
		
		//Adjust healthbar position to compensate for sprite
		healthBar.UpdateHealthBarPosition("Infirmary");
		
		//Adjust Routine Icon position to compensate for sprite
		UpdateRoutineIconPosition("Infirmary");
	}
	
	//Calculates highest floor between infirmary and cell and creates a healthGainMultiplier if cell floor level is lower than infirmary floor level.
	public virtual void UpdateHealthGainMultiplier()
	{
		if(cell && infirmaryBed)
			healthGainMultiplier = Mathf.Pow(2, gameManager.floor[infirmaryBedScript.floor].floorLevel - gameManager.floor[cellScript.floor].floorLevel);
		else if(infirmaryBed)
			healthGainMultiplier = Mathf.Pow(2, gameManager.floor[infirmaryBedScript.floor].floorLevel - 1);
		
		healthGain = infirmaryBedScript.healthGain * healthGainMultiplier;
		
		infirmaryBedEnergyGain = 4.5f * healthGainMultiplier;
	}
	
	//Place prisoner at the electric chair.
	public virtual void DropPrisonerOffAtElectricChair(Transform electricChair)
	{
		// Only one prisoner can be in the chair at a time. Others are nudged 120 to 159 units
		// right.
		if(!gameManager.electricChairOccupied)
		{
			GetComponent<BoxCollider>().enabled = false;
			
			if(activeSelection)
			{
				Debug.Log("Electric chair prisoner no longer active selection.");
				ToggleActiveSelection(false);
				inputManager.ClearActiveSelection();
			}
			
			gameManager.electricChairOccupied = true;
			
			atElectricChair = true;
			if(inCustody) 	ReleaseFromCustody();
			atStation = true;
			
			moveSpeed = 100f;
			
			// The chair seats the prisoner 110 units above the chair and 50 to its left, at z 0 in
			// front of it.
			myTransform.position = new Vector3(myTransform.position.x, electricChair.position.y + 110, myTransform.position.z);
			myTransform.position = new Vector3(electricChair.position.x - 50, myTransform.position.y, myTransform.position.z);
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0f);
			targetPosition = myTransform.position;
			
			floatyTimer = Time.time + 0.3f;
			routineDelay = startingRoutineDelay;
			
			//Hide the chat bubble.
			foreach(Transform child in myTransform)
			{
				if(child.tag == "ChatBubble")
				{
					child.parent = null;
					NGUITools.SetActive(child.gameObject, false);
				}
			}

			PlayAnim(animElectricChair, 0);
		}
		else
		{
			if(inCustody)
				ReleaseFromCustody();
			
			targetPosition.x += (120 + Random.Range(0, 40));
		}
	}
	
	public virtual void ReleasePrisonerFromCell()
	{
		// A zero vector means no destination. That convention is why the release paths test
		// against (0,0,0).
		ReleasePrisonerFromCell(new Vector3(0, 0, 0), null);
	}
	
	public virtual void ReleasePrisonerFromCell(Vector3 worldPosition, Transform targetStation)
	{
		GetComponent<BoxCollider>().enabled = true;
		
		atStation = false;
		inCell = false;
		moveSpeed = maxMoveSpeed;
		
		// The prisoner is removed from the cell before any retarget, so StationSelected and
		// UpdateTargetPosition see it outside the cell.
		cellScript.RemovePrisoner(gameObject);
		if(worldPosition != new Vector3(0,0,0))
		{
			UpdateTargetPosition(worldPosition);
		}
		else if(targetStation != null)
		{
			StationSelected(targetStation);
			targetPosition.z = zPosition;
		}
		else
		{
			targetPosition.x = myTransform.position.x;
			targetPosition.z = zPosition;
			ToggleActiveSelection(false);
		}
		
		// Walks out through a waypoint at the current spot. Reaching it clears exitingStation in
		// Update.
		usingWaypoint = true;
		exitingStation = true;
		
		nextLocation = currentLocation;
		nextLocation.waypoint.x = myTransform.position.x;
		nextLocation.waypoint.y = myTransform.position.y;
		nextLocation.waypoint.z = zPosition;
		
        routineDelay = startingRoutineDelay;
	}
	
	public virtual void ReleasePrisonerFromWorkBench()
	{
		ReleasePrisonerFromWorkBench(new Vector3(0, 0, 0), null);
	}
	
	public virtual void ReleasePrisonerFromWorkBench(Vector3 worldPosition, Transform targetStation)
	{
		GetComponent<BoxCollider>().enabled = true;
		
		// The bench is freed at once. Workbenches have no dismount animation.
		workBenchScript.isEmpty = true;
		
		atStation = false;
		atWorkBench = false;
		moveSpeed = maxMoveSpeed;
		
		if (worldPosition != new Vector3(0,0,0))
		{
			UpdateTargetPosition(worldPosition);
		}
		else if( targetStation != null)
		{
			StationSelected(targetStation);
			targetPosition.z = zPosition;
		}
		else
		{
			targetPosition.x = workBench.position.x;
			targetPosition.z = zPosition;
		}
		
		exitingStation = true;
		
		usingWaypoint = true;
		
		nextLocation = currentLocation;
		nextLocation.waypoint.x = workBench.position.x;
		nextLocation.waypoint.y = myTransform.position.y;
		nextLocation.waypoint.z = zPosition;
		
		ToggleActiveSelection(false);
		
		workBench.renderer.enabled = true;
		
		routineDelay = startingRoutineDelay;
		
		UpdateRoutineIconPosition("Standing");
	}
	
	public virtual void ReleasePrisonerFromWeightBench()
	{
		ReleasePrisonerFromWeightBench(new Vector3(0, 0, 0), null);
	}
	
	public virtual void ReleasePrisonerFromWeightBench(Vector3 worldPosition, Transform targetStation)
	{
		//Save target position and station for Anim Complete...	
		targetWorldPositionOnExit = worldPosition;
		// The destination is stored for the dismount callback, because the prisoner stays seated
		// until the animation finishes.
		targetStationOnExit = targetStation;

		exitingStation = true;
		// Holds off the next station tick while the dismount plays.
		floatyTimer = Time.time + 2.0f;
		
		//Start Gym Dismount Animation, on complete, resume walking
		PlayAnim(prisonerTypeString + weightBenchScript.animGymDismount, 0);
		
		//Tell animator to trigger GymDismountAnimComplete when complete
		anim.AnimationCompleted = GymDismountAnimComplete;
		
		if(activeSelection)
		{
			ToggleActiveSelection(false);
			inputManager.ClearActiveSelection();
		}
	}
	
	public virtual void GymDismountAnimComplete(tk2dSpriteAnimator thisSprite, tk2dSpriteAnimationClip thisClip)
	{
		anim.AnimationCompleted = null;
		
		// The gym is only freed and the stats reset here, once the animation has finished.
		weightBenchScript.isEmpty = true;
		
		atStation = false;
		atWeightBench = false;
		exitingStation = false;
		moveSpeed = maxMoveSpeed;
		
		//Reposition prisoner on weightbench
		if(!weightBenchScript.hasBroFlex1)
		{
			// With Bro-Flex, the prisoner steps off 150 units left, which matches the approach
			// point in StationSelected.
			myTransform.position = new Vector3(weightBench.position.x, myTransform.position.y, myTransform.position.z);
		}
		else
		{
			myTransform.position = new Vector3(weightBench.position.x - 150, myTransform.position.y, myTransform.position.z);
		}
		
		myTransform.position = new Vector3(myTransform.position.x, weightBench.position.y, myTransform.position.z);
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, zPosition);
		targetPosition = myTransform.position;
		
		//Fix for prisoners with other prisoners on top of them about to use a station
		if(this == gameManager.chatBubblePrisoner)
		{
			//Detach chatBubble from this prisoner, it will be changed to new prisoner.
			gameManager.chatBubble.parent = null;
			gameManager.UpdateChatBubblePosition();
		}
		
		//If we went to another station or a position indicated by player
		if(targetWorldPositionOnExit != new Vector3(0, 0, 0))
		{
			UpdateTargetPosition(targetWorldPositionOnExit);
		}
		else if(targetStationOnExit != null)
		{
			StationSelected(targetStationOnExit);
			targetPosition.z = zPosition;
		}
		
		ToggleActiveSelection(false);
		
		routineDelay = startingRoutineDelay;
		
		weightBench.renderer.enabled = true;
		
		//reset idle animation
		PlayAnim(animIdle);
		
		//Adjust healthbar position to compensate for sprite
		healthBar.UpdateHealthBarPosition("Standing");
		
		//Adjust Routine Icon position to compensate for sprite
		UpdateRoutineIconPosition("Standing");
		
		//Check for achievement 014
		StartCoroutine(gameManager.CheckForAchievement014());
		
		// The collider is re-enabled last, so the prisoner cannot be tapped mid-exit.
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public virtual void ReleasePrisonerFromInfirmaryBed()
	{
		ReleasePrisonerFromInfirmaryBed(new Vector3(0, 0, 0), null);
	}

	public virtual void ReleasePrisonerFromInfirmaryBed(Vector3 worldPosition, Transform targetStation)
	{
		//Save target position and station for Anim Complete...	
		targetWorldPositionOnExit = worldPosition;
		targetStationOnExit = targetStation;

		exitingStation = true;
		floatyTimer = Time.time + 2.0f;
		
		//Start Infirmary Dismount Animation
		PlayAnim(animInfirmaryDismount, 0);
		
		//Tell animator to trigger InfirmaryDismountAnimComplete when complete
		anim.AnimationCompleted = InfirmaryDismountAnimComplete;
		
		if(activeSelection)
			ToggleActiveSelection(false);
	}
	
	public virtual void InfirmaryDismountAnimComplete(tk2dSpriteAnimator thisSprite, tk2dSpriteAnimationClip thisClip)
	{
		anim.AnimationCompleted = null;
		infirmaryBedScript.isEmpty = true;
		
		atStation = false;
		atInfirmaryBed = false;
		exitingStation = false;
		moveSpeed = maxMoveSpeed;
		
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, zPosition);
		targetPosition = myTransform.position;
		
		//Adjust healthbar position to compensate for sprite
		healthBar.UpdateHealthBarPosition("Standing");
		
		//Fix for prisoners with other prisoners on top of them about to use a station
		if(this == gameManager.chatBubblePrisoner)
		{
			//Detach chatBubble from this prisoner, it will be changed to new prisoner.
			gameManager.chatBubble.parent = null;
			gameManager.UpdateChatBubblePosition();
		}
		
		//If we went to another station or a position indicated by player
		if(targetWorldPositionOnExit != new Vector3(0, 0, 0))
		{
			UpdateTargetPosition(targetWorldPositionOnExit);
		}
		else if(targetStationOnExit != null)
		{
			StationSelected(targetStationOnExit);
			targetPosition.z = zPosition;
		}
		
		ToggleActiveSelection(false);
		
		routineDelay = startingRoutineDelay;
		
		infirmaryBed.renderer.enabled = true;
		
		//reset idle animation
		PlayAnim(animIdle);
		
		//Adjust healthbar position to compensate for sprite
		healthBar.UpdateHealthBarPosition("Standing");
		
		//Adjust Routine Icon position to compensate for sprite
		UpdateRoutineIconPosition("Standing");
		
		GetComponent<BoxCollider>().enabled = true;
	}
	
	//Called when a station is selected and has no prisoners at it already.
	public virtual void StationSelected(Transform station)
	{
		StartCoroutine(StationSelected(station, false));
	}
	
	//Called when a station is selected and has no prisoners at it already.
	public virtual IEnumerator StationSelected(Transform station, bool droppedOff)
	{
		//Need slight delay, coming to a rest was being refreshed after targetStation was set.
		yield return new WaitForSeconds(0.1f);
		
		if(droppedOff)
			releasedFromCustody = true;
		
		// Hostile, custody or seated prisoners ignore the selection. The dropped-off flag still
		// takes effect, though.
		if(!atStation && !isHostile && !inCustody)
		{
			selectedStation = station;
			movingToStation = true;
			
			//Do not deselect if the station is an electric chair
			if(station.tag != "ElectricChair")
				ToggleActiveSelection(false);
			
			targetLocation.floor = (int)(Mathf.Floor((selectedStation.position.y - 17) / 375) + 1);
			targetLocation.stairs = 0;
			
			//Updates prisonerlocation based on station type
			if(station.tag == "WeightBench" && !atWeightBench)
			{
				//Walk to the bench itself if it does not have a bro flex upgrade
				if(!((station.gameObject.GetComponent(typeof(WeightBench)) as WeightBench)).hasBroFlex1)
				{
					targetPosition.x = selectedStation.position.x;
				}
				else
				{
					//Targets position for prisoner to walk to for Bro-Flex upgrade
					targetPosition.x = selectedStation.position.x - 150;
				}
			}
			else if(station.tag == "InfirmaryBed" && !atInfirmaryBed)
			{
				// Approach offsets match the seating offsets: 28 units left for the bed, 50 left
				// for the chair, 150 left for a Bro-Flex bench.
				targetPosition.x = selectedStation.position.x - 28;
			}
			else if(station.tag == "ElectricChair")
			{
				targetPosition.x = selectedStation.position.x - 50;
			}
			else
				targetPosition.x = selectedStation.position.x;
				
			targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);	
			
			if(!exitingStation)
				GetWaypoint(); //Find new waypoint
			
			routineDelay = startingRoutineDelay;
			
			Debug.Log("Selected Station...");
		}
	}
	
	//Guard Controls....
	
	//Puts this prisoner into the custody of a guard.
	public virtual void TakeIntoCustody(Guard guard)
	{
		targetGuard = guard;
		target = guard.gameObject.transform;
		
		inCustody = true;
		
		movingToStation = false;
		usingWaypoint = false;
		
		// The prisoner never outruns the escorting guard. Update later raises the speed to catch
		// up.
		if(moveSpeed > guard.moveSpeed)
			moveSpeed = guard.moveSpeed;
		
		//Update animation for in-custody behavior.
		animIdle = animIdleCustody;
		animWalk = animWalkCustody;
		
		// Custody tutorial
		if(!gameManager.custodyTutorialComplete && !gameManager.tutorialDisabled && !gameManager.tutorialActive)
		{
			inputManager.SetActiveSelection(targetGuard.gameObject);  // In case they deselected it when the guard moved them
			gameManager.CustodyTutorial();
		}
	}
	
	//Removes this prisoner from the custody of the guard.
	public virtual void ReleaseFromCustody()
	{
		targetGuard = null;
		
		inCustody = false;
		usingWaypoint = false;
		targetPosition = myTransform.position;
		moveSpeed = maxMoveSpeed;
		
		//Restore normal idle and walk animations.
		animIdle = animIdleLook;
		animWalk = animWalkNormal;
	}
	
	//Parole Request accepted
	public virtual IEnumerator ParolePrisoner()
	{
		paroled = true;
		
		if(atStation)
		{
			if(atWorkBench)
				ReleasePrisonerFromWorkBench();
			else if(atWeightBench)
				ReleasePrisonerFromWeightBench();
			else if(inCell)
				ReleasePrisonerFromCell();
			else if(atInfirmaryBed)
				ReleasePrisonerFromInfirmaryBed();
			
			GetComponent<BoxCollider>().enabled = false;
			
			// Gives the dismount animations time to run before the parole walk starts.
			yield return new WaitForSeconds(2.0f);	//Wait for delay with station delay to complete
		}
		else
			GetComponent<BoxCollider>().enabled = false;
		
		if(isHostile)
			GoHostile(false);
		
		if(inCustody)
			targetGuard.DetachPrisoner();
		
		movingToStation = false;
		
		ToggleActiveSelection(false);
		inputManager.ClearActiveSelection();
		
		subdued = true;
		// An infinite subdue time keeps the prisoner asleep and non-hostile for the rest of its
		// life.
		subduedTimer = Mathf.Infinity;
		
		// Walks out past the -650 line on floor 1, where Update removes the prisoner through Dead
		// without a death penalty.
		targetPosition = new Vector3(-600, 90, zPosition);
		targetLocation.floor = 1;
		targetLocation.stairs = 0;
		GetWaypoint();
		
		Debug.Log("Prisoner was paroled...");
	}
	
	public virtual void UpdateRoutineIconPosition(string position)
	{
		currentIconPosition = position;
		switch (position)
		{
			case "Standing":
				routineIcon.transform.position = new Vector3(transform.position.x, transform.position.y + 250, transform.position.z);
				leaderIcon.transform.position = new Vector3(transform.position.x, transform.position.y + 255, transform.position.z);
				break;
			case "Infirmary":
				routineIcon.transform.position = new Vector3(transform.position.x + 140, transform.position.y + 220, transform.position.z - 3);
				leaderIcon.transform.position = new Vector3(transform.position.x + 140, transform.position.y + 225, transform.position.z - 3);
				break;
			case "Gym1":
				routineIcon.transform.position = new Vector3(transform.position.x, transform.position.y + 210, transform.position.z - 3);
				leaderIcon.transform.position = new Vector3(transform.position.x, transform.position.y + 215, transform.position.z - 3);
				break;
			case "Gym2":
				routineIcon.transform.position = new Vector3(transform.position.x + 258, transform.position.y + 170, transform.position.z - 3);
				leaderIcon.transform.position = new Vector3(transform.position.x + 258, transform.position.y + 175, transform.position.z - 3);
				break;
			case "Gym3":
				routineIcon.transform.position = new Vector3(transform.position.x + 80, transform.position.y + 290, transform.position.z - 3);
				leaderIcon.transform.position = new Vector3(transform.position.x + 80, transform.position.y + 295, transform.position.z - 3);
				break;
			case "WorkBench":
				routineIcon.transform.position = new Vector3(transform.position.x + 23, transform.position.y + 250, transform.position.z);
				leaderIcon.transform.position = new Vector3(transform.position.x + 23, transform.position.y + 255, transform.position.z);
				break;
		}
		
		//Offset both icons if not using routine to avoid stacking
		if(!usingRoutine && isLeader)
		{
			routineIcon.transform.position = new Vector3(routineIcon.transform.position.x + 10, routineIcon.transform.position.y, routineIcon.transform.position.z);
			leaderIcon.transform.position = new Vector3(leaderIcon.transform.position.x - 10, leaderIcon.transform.position.y, leaderIcon.transform.position.z);
			Debug.Log("Offset prisoner icons...");
		}
	}
	
	//Move prisoner out from under the stairway.
	public virtual void MoveOutFromUnderStairs(int thisFloor)
	{
		Debug.Log("Prisoner found.");
		if(currentLocation.floor == thisFloor)
		{
			// x at or below -2130 is under the stairway on floors with stairs. The prisoner is
			// moved to -2120..-2021 and its location set to the floor walkway.
			if(myTransform.position.x <= -2130)
			{
				Debug.Log("Prisoner standing under stairs.");
				if(isHostile)
					GoHostile(false);
				ComeToRest();
				int newPosition = Random.Range(-2120, -2020);
				myTransform.position = new Vector3(newPosition, myTransform.position.y, myTransform.position.z);
				currentLocation.stairs = 0;
				targetPosition = myTransform.position;
				return;
			}
		}
		
		if(targetLocation.floor == thisFloor && targetPosition.x <= -2130)
		{
			Debug.Log("Prisoner target location under stairs.");
			if(isHostile)
				GoHostile(false);
			ComeToRest();
		}
	}
	
	//Toggles whether this prisoner is the active selection.
	public virtual void ToggleActiveSelection(bool isActive)
	{
		StartCoroutine(ToggleActiveSelection(isActive, 0));
	}
	
	public virtual IEnumerator ToggleActiveSelection(bool isActive, float toggleDelay)
	{
		//Delayed activesection called, used to prevent bug when selecting/deselecting character in a single frame
		if (toggleDelay > 0)
		{
			GetComponent<BoxCollider>().enabled = false;
			
			while(toggleDelay > 0)
			{
				toggleDelay -= Time.deltaTime;
				yield return null;
			}
			
			GetComponent<BoxCollider>().enabled = true;
		}
		
		if(!selectionOutline)
			Debug.Log("ERROR: SelectionOutline gameObject does not exist!");
		
		if(isActive)
		{
			activeSelection = isActive;
			
			selectionOutlineScript.SetOutlineMaterial("basechar");
			
			Debug.Log("Setting selectionOutline position...");
			
			selectionOutlineSprite.FlipX = sprite.FlipX;
			
			selectionOutline.position = myTransform.position;
			selectionOutline.parent = myTransform;
			
			// Restarts the current clip at the same frame so the outline animation syncs with the
			// sprite.
			PlayAnim(anim.CurrentClip.name, anim.CurrentFrame, true);
			
			Debug.Log("Bringing the selected character forward...");
			//Bring selected character forward
			Vector3 newPosition = myTransform.position;
			newPosition.z = myTransform.position.z - 2.5f;
			myTransform.position = newPosition;
			
			targetPosition.z = targetPosition.z - 2.5f;
			nextLocation.waypoint.z = nextLocation.waypoint.z - 2.5f;
			cellWaypoint.z = cellWaypoint.z - 2.5f;
			zPosition = -12.5f;
			zPositionStairs = -92.5f;
			
			if(haveRoutine)
			{
				//Not in isolation
				if(!cellScript.isIsolation)
				{
					routineCellOutlineAnim.Play("Station_Cell_RoutineOutline");
					routineCellOutline.position = new Vector3(cell.position.x, cell.position.y, cell.position.z - 2.5f);
				}
				//In isolation, position 5 pixels to the side to accomodate outline size
				else
				{
					routineCellOutlineAnim.Play("Station_Isolation_RoutineOutline");
					routineCellOutline.position = new Vector3(cell.position.x + 5, cell.position.y, cell.position.z - 2.5f);
				}
				
				routineWorkBenchOutlineAnim.Play("Station_" + workBenchScript.shopPosition + "_RoutineOutline");
				routineWorkBenchOutline.position = new Vector3(workBench.position.x, workBench.position.y, 20);
			}
		}
		else if(activeSelection)
		{
			activeSelection = isActive;
			
			selectionOutline.parent = null;
			
			selectionOutline.position = new Vector3(0, selectionOutline.position.y, selectionOutline.position.z);
			
			//Bring unselected character backward
			Vector3 newPosition = myTransform.position;
			newPosition.z = myTransform.position.z + 2.5f;
			myTransform.position = newPosition;
			
			targetPosition.z = targetPosition.z + 2.5f;
			nextLocation.waypoint.z = nextLocation.waypoint.z + 2.5f;
			// The cell waypoint goes back to 20 instead of +2.5, which matches the value set on
			// drop-off.
			cellWaypoint.z = 20;
			zPosition = -10;
			zPositionStairs = -90;

			//Move routine outlines away
			routineCellOutline.position = new Vector3(0, routineCellOutline.position.y, routineCellOutline.position.z);
			routineWorkBenchOutline.position = new Vector3(0, routineWorkBenchOutline.position.y, routineWorkBenchOutline.position.z);
		}
	}

	//Toggles whether prisoner is using routine or not.
	public virtual void EnableRoutine(bool enable)
	{
		if(!enable)
			routineIcon.SetActive(true);
		else if(routineIcon)
			routineIcon.SetActive(false);
		usingRoutine = enable;
		
		//Update routine icon position for associated station type.
		UpdateRoutineIconPosition(currentIconPosition);
	}
	
	public virtual void DelayRoutine(float delay)
	{
		// A routine that is running is cancelled outright. A routine already in delay only has its
		// timer reset.
		if(routineDelay <= 0)
		{
			movingToStation = false;
			usingWaypoint = false;
			targetPosition = myTransform.position;
			targetLocation = currentLocation;
		}
		
		routineDelay = delay;
	}
	
	public virtual void GetWaypoint()
	{
		// Routing only happens when the floor or stairs segment differs. Same-segment moves walk
		// straight to targetPosition.
		if(currentLocation.floor != targetLocation.floor || currentLocation.stairs != targetLocation.stairs)
		{
			nextLocation = waypoints.GetNext(currentLocation, targetLocation);
			// Keeps the current depth layer. Update fixes z when the waypoint is reached.
			nextLocation.waypoint.z = myTransform.position.z;
			usingWaypoint = true;
		}
		else
		{
			usingWaypoint = false;
		}
	}
	
	public virtual IEnumerator TouchedChatBubble()
	{
		gameManager.chatBubbleMenuMessage.text = chatBubbleMessage[chatBubbleMessageIndex];
		chatBubbleMessageIndex += 1;	//Increment message counter.
		
		// Once every message has been read, the prisoner is marked complete in all three data
		// tables, and completed stories are counted across them for the achievements.
		if(chatBubbleMessageIndex == chatBubbleMessage.Length)
		{
			int numStoriesComplete = 0;
			//Remove reference to this prisoner.
			gameManager.chatBubblePrisonerName = "null";
			gameManager.chatBubblePrisonerIndex = -1;
			gameManager.prisonersWithMessages.Remove(this);
			
				
			for(int i = 0; i < data.commonPrisoners.Length; i++)
			{
				if(data.commonPrisoners[i].ID == ID)
				{
					data.commonPrisoners[i].chatBubbleIndex = 4;
					Debug.Log("Found prisoner ID and set chat bubble progress as complete.");
				}
				
				if(data.commonPrisoners[i].chatBubbleIndex == 4)
					numStoriesComplete += 1;
			}
			
			//The counter starts at 1 because ID 0 is a dummy value.
			for(int i = 1; i < data.prisoners.Length; i++)
			{
				if(data.prisoners[i].ID == ID)
				{
					data.prisoners[i].chatBubbleIndex = 4;
					Debug.Log("Found prisoner ID and set chat bubble progress as complete.");
				}
				
				if(data.prisoners[i].chatBubbleIndex == 4)
					numStoriesComplete += 1;
			}
			
			for(int i = 0; i < data.badassPrisoners.Length; i++)
			{
				if(data.badassPrisoners[i].ID == ID)
				{
					data.badassPrisoners[i].chatBubbleIndex = 4;
					Debug.Log("Found prisoner ID and set chat bubble progress as complete.");
				}
				
				if(data.badassPrisoners[i].chatBubbleIndex == 4)
					numStoriesComplete += 1;
			}
			
			//Update achievements based on numStoriesComplete
			if(gameManager.numStoriesComplete == 0)
				gameManager.ReportAchievement("015", 100);
			else if(gameManager.numStoriesComplete < 59 && numStoriesComplete > gameManager.numStoriesComplete)
			{
				gameManager.ReportAchievement("016", (int)((numStoriesComplete / 59f) * 100));
				Debug.Log("Reporting achievement 016 at " + ((numStoriesComplete / 59f) * 100) + "%");
			}
			
			gameManager.numStoriesComplete = numStoriesComplete;
		}
		
		gameManager.prisoner = this;
		
		gameManager.ShowInspectorGuard(false);
		gameManager.ShowInspectorPrisoner(true);		
		
		gameManager.EnableMenu("menuChatBubble");
		
		// The chat menu closes on its own after 15 seconds if it is still open.
		yield return new WaitForSeconds(15);
		
		if(gameManager.menuChatBubble)
			gameManager.DisableMenu();
	}
	
	//Lower the upper bound so the icon stays below the ad banner.
	public virtual void LowerHostileIconUpperBound(bool lower)
	{
		if(inputManager)
		{
			if(lower)
			{
				// Lowers the upper bound by 2.5 times the ad banner height, starting from a base
				// of 484 instead of the 384 used in Start.
				hostileIconUpperBound = (int)(484 + unitDiff - inputManager.adBannerYSize * 2.5f);
				hostileIconUpperPlacement = hostileIconUpperBound + 287;
			}
			else
			{
				hostileIconUpperBound = 484 + unitDiff;
				hostileIconUpperPlacement = hostileIconUpperBound + 287;
			}
		}
	}
	
	public virtual IEnumerator InitializeProperties(PrisonerClass thisPrisonerData)
	{
		ID = thisPrisonerData.ID;
		prisonerType = thisPrisonerData.prisonerType;
		inmateName = thisPrisonerData.inmateName;
		// Each stat is its base plus a random spread of ±modifier.
		maxMoveSpeed = thisPrisonerData.moveSpeedBase + Random.Range(-thisPrisonerData.moveSpeedModifier, thisPrisonerData.moveSpeedModifier);
		maxHealth = thisPrisonerData.healthBase + Random.Range(-thisPrisonerData.healthModifier, thisPrisonerData.healthModifier);
		maxEnergy = thisPrisonerData.energyBase + Random.Range(-thisPrisonerData.energyModifier, thisPrisonerData.energyModifier);
		maxStrength = thisPrisonerData.strengthBase + Random.Range(-thisPrisonerData.strengthModifier, thisPrisonerData.strengthModifier);
		maxConduct = thisPrisonerData.conductBase + Random.Range(-thisPrisonerData.conductModifier, thisPrisonerData.conductModifier);
		
		//Add base character properties
		if(ID < 100)
		{
			switch (prisonerType)
			{
				case PrisonerType.Tough:
					maxHealth += 15;
					maxConduct -= 10;
					break;
				case PrisonerType.Wily:
					maxMoveSpeed += 15;
					maxHealth -= 15;
					break;
				case PrisonerType.Dumpy:
					maxConduct += 10;
					maxMoveSpeed -= 15;
					break;
			}
		}
		
		//Minimum move speed for prisoner ID 5
		if(ID == 5 && maxMoveSpeed < 100)
			maxMoveSpeed = 100;
		
		moveSpeed = maxMoveSpeed;
		health = maxHealth;
		energy = maxEnergy / 2;
		strength = maxStrength;
		minStrength = maxStrength * minStrengthPercent;
		conduct = maxConduct;
		
		//Set boolean to true for a celebrity prisoner.
		if(thisPrisonerData.isCelebrity)
			isCelebrity = true;
		
		//Set rapsheet information
		rapSheet.crime = thisPrisonerData.crime;
		rapSheet.paroleRemarkGrant = thisPrisonerData.paroleRemarkGrant;
		rapSheet.paroleRemarkDeny = thisPrisonerData.paroleRemarkDeny;

		//Set player weapon type
		weapons[0] = WeaponType.Fist;
		weapons[1] = WeaponType.None;
		
		activeWeapon = weapons[0];
		
		//Murder counts for specific prisoners
		switch(ID)
		{
			case 209:
				rapSheet.numMurders = 1;
				break;
			case 26:
			case 2:
			case 25:
			case 6:
			case 210:
				rapSheet.numMurders = 1;
				break;
			case 102:
				rapSheet.numMurders = 1;
				break;
			case 108:
				rapSheet.numMurders = 2;
				break;
			case 109:
				rapSheet.numMurders = 3;
				break;
			case 207:
				rapSheet.numMurders = 5;
				break;
			case 208:
				rapSheet.numMurders = 1;
				break;
			case 211:
				rapSheet.numMurders = 3;
				break;
		}
		
		// Waits half a second before the type and color are set.
		yield return new WaitForSeconds(0.5f);
		
		//Set materials and other colors....
		InitializePrisonerType(prisonerType);

		// The int Random.Range max is exclusive, so this gives enum values 0 to 2.
		prisonerColor = (PrisonerColor)Random.Range(0, 3);  //Number of prisoner color types minus one.
		Debug.Log("Prisoner color set to " + prisonerColor);
		InitializePrisonerColor();
		
		//Check for duplicate prisoners and append number if any are found.
		bool conditionsMet = false;
		int thisPrisonerNumber = 0;
		// Finds the smallest number from 1 up that no other prisoner with the same ID uses. Only
		// numbers from 2 up are added to the name.
		while(!conditionsMet)
		{
			thisPrisonerNumber += 1;
			conditionsMet = true;
			
			for(int i = 0; i < gameManager.prisonerList.Count; i++)
			{
				if(ID == gameManager.prisonerList[i].ID) // Same ID (type of prisoner as this one?/)
				{
					if(this != gameManager.prisonerList[i]) // Not checking itself
					{
						if(thisPrisonerNumber == gameManager.prisonerList[i].prisonerNumber) // Some prisoner of this type has a prisoner number equal to our counter
						{
							conditionsMet = false; // keep the loop going till no prisoner of this type has this number
							Debug.Log("Found prisoner with name " + inmateName + " and prisonerNumber " + thisPrisonerNumber);
						}
					}
				}
			}
			
			if(conditionsMet && thisPrisonerNumber > 1)
			{
				prisonerNumber = thisPrisonerNumber;
				inmateName = inmateName + " #" + prisonerNumber;
				Debug.Log("Prisoner name set to " + inmateName);
			}
		}
		
		//First prisoner during tutorial set to slowest prisoner.
		if(gameManager.tutorialActive && gameManager.prisonerList.Count == 0)
		{
			maxMoveSpeed = 140;
			moveSpeed = maxMoveSpeed;
		}
		
		//Chance to get a shiv if game not during tutorial and game lasted more than 10 minutes
		if(thisPrisonerData.extraWeapon == WeaponType.None)
		{
			// About a 16% chance (0 to 15 out of 0..99) of a shiv, but only after 600 seconds of
			// game time.
			if(Random.Range(0, 100) <= 15 && !gameManager.tutorialActive && gameManager.totalGameTime > 600)
			{
				weapons[1] = WeaponType.Shiv;
				activeWeapon = WeaponType.Shiv;
			}
		}
		else
		{
			weapons[1] = thisPrisonerData.extraWeapon;
			activeWeapon = weapons[1];
		}
		
		//Get prisoner's message based off of language.
		for(int i = 0; i < chatBubbleMessage.Length; i++)
			chatBubbleMessage[i] = data.textManager.GetText("PRISONER_" + ID + "_MESSAGE_" + i);
		
		// Every new prisoner starts with unread messages.
		gameManager.prisonersWithMessages.Add(this);
		
		//Initialize health bar
		healthBar.InitHealthBar((int)health, maxHealth);
		
		//Update prisoner conduct and therefore messages
		UpdateConduct(0);
	}
	
	//Set uniform material and colors based on prisoner type.
	public virtual void InitializePrisonerType(PrisonerType thisPrisonerType)
	{
		switch (thisPrisonerType)
		{
			case PrisonerType.Wily:
				prisonerTypeString = "Monster_Wily";
				animDeath = "Monster_Wily_Death";
				animIdleCustody = "Monster_Wily_CustodyIdle";
				animIdleLook = "Monster_Wily_Idle_Look";
				animIdleSleep = "Monster_Wily_Idle_Sleep";
				animIdle = animIdleLook;
				animPunch = "Monster_Wily_Punch";
				animShiv = "Monster_Wily_Shiv";
				animWalkNormal = "Monster_Wily_Walk";
				animWalkCustody = "Monster_Wily_CustodyWalk";
				animWalk = animWalkNormal;
				animInfirmaryMount = "Monster_Wily_Infirmary_Mount";
				animInfirmaryIdle = "Monster_Wily_Infirmary_Idle";
				animInfirmaryDismount = "Monster_Wily_Infirmary_Dismount";
				animElectricChair = "Monster_Wily_ElectricChair";
				break;
			case PrisonerType.Dumpy:
				prisonerTypeString = "Monster_Dumpy";
				animDeath = "Monster_Dumpy_Death";
				animIdleCustody = "Monster_Dumpy_CustodyIdle";
				animIdleLook = "Monster_Dumpy_Idle_Look";
				animIdleSleep = "Monster_Dumpy_Idle_Sleep";
				animIdle = animIdleLook;
				animPunch = "Monster_Dumpy_Punch";
				animShiv = "Monster_Dumpy_Shiv";
				animWalkNormal = "Monster_Dumpy_Walk";
				animWalkCustody = "Monster_Dumpy_CustodyWalk";
				animWalk = animWalkNormal;
				animInfirmaryMount = "Monster_Dumpy_Infirmary_Mount";
				animInfirmaryIdle = "Monster_Dumpy_Infirmary_Idle";
				animInfirmaryDismount = "Monster_Dumpy_Infirmary_Dismount";
				animElectricChair = "Monster_Dumpy_ElectricChair";			
				break;
			case PrisonerType.Tough:
				prisonerTypeString = "Monster_Tough";
				animDeath = "Monster_Tough_Death";
				animIdleCustody = "Monster_Tough_CustodyIdle";
				animIdleLook = "Monster_Tough_Idle_Look";
				animIdleSleep = "Monster_Tough_Idle_Sleep";
				animIdle = animIdleLook;
				animPunch = "Monster_Tough_Punch";
				animShiv = "Monster_Tough_Shiv";
				animWalkNormal = "Monster_Tough_Walk";
				animWalkCustody = "Monster_Tough_CustodyWalk";
				animWalk = animWalkNormal;
				animInfirmaryMount = "Monster_Tough_Infirmary_Mount";
				animInfirmaryIdle = "Monster_Tough_Infirmary_Idle";
				animInfirmaryDismount = "Monster_Tough_Infirmary_Dismount";
				animElectricChair = "Monster_Tough_ElectricChair";
				break;
		}
	}
	
	//Changes color based on prisonerColor enum.
	public virtual void InitializePrisonerColor()
	{
		string typeColor = null;
		
		switch (prisonerColor)
		{
			case PrisonerColor.Green:
				typeColor = "green";
				break;
			case PrisonerColor.Purple:
				typeColor = "purple";
				break;
			case PrisonerColor.Brown:
				typeColor = "brown";
				break;
		}
		
		switch (prisonerType)
		{
			case PrisonerType.Wily:
				typeColor += "triangle";
				break;
			case PrisonerType.Dumpy:
				typeColor += "circle";
				break;
			case PrisonerType.Tough:
				typeColor += "square";
				break;
		}
		
		typeColorIcon.SetSprite(typeColorIcon.GetSpriteIdByName(typeColor));
		// The type and color icon is hidden. Only its sprite is set here.
		NGUITools.SetActive(typeColorIcon.gameObject, false);
		
		Debug.Log("Set prisoner to TypeColor " + typeColor);
		
		//Assign material based on prisoner type and color.
		switch(prisonerType)
		{
			case PrisonerType.Wily:
				// Some type and color pairs have no material here, so myMaterial keeps its
				// previous value.
				switch(prisonerColor)
				{
					case PrisonerColor.Green:
						myMaterial = Resources.Load("Textures/atlas0 material wily green") as Material;
						break;
					case PrisonerColor.Brown:
						myMaterial = Resources.Load("Textures/atlas0 material wily brown") as Material;
						break;
				}
				break;
			case PrisonerType.Dumpy:
				switch(prisonerColor)
				{
					case PrisonerColor.Green:
						myMaterial = Resources.Load("Textures/atlas0 material dumpy green") as Material;
						break;
					case PrisonerColor.Purple:
						myMaterial = Resources.Load("Textures/atlas0 material dumpy purple") as Material;
						break;
				}
				break;
			case PrisonerType.Tough:
				switch(prisonerColor)
				{
					case PrisonerColor.Purple:
						myMaterial = Resources.Load("Textures/atlas0 material tough purple") as Material;
						break;
					case PrisonerColor.Brown:
						myMaterial = Resources.Load("Textures/atlas0 material tough brown") as Material;
						break;
				}
			break;
		}
		
		//Assign to renderer
		if (myMaterial)
			renderer.material = myMaterial;
	}
	
	public virtual void MakeLeader(bool makeLeader)
	{
		if(makeLeader)
		{
			isLeader = true;
			if(!isHostile)
				NGUITools.SetActive(leaderIcon, true);
			
			UpdateRoutineIconPosition(currentIconPosition);
			
			//Show the leader tutorial if it has not been completed.
			if(!gameManager.leaderTutorialComplete && !gameManager.tutorialActive && !gameManager.tutorialDisabled)
				gameManager.LeaderTutorial();
			
			Debug.Log("Prisoner " + inmateName + " is now a leader!");
		}
		else
		{
			isLeader = false;
			if(leaderIcon.activeSelf)
				NGUITools.SetActive(leaderIcon, false);
			
			UpdateRoutineIconPosition(currentIconPosition);
		}
	}
	
	//Removes Shiv from prisoner weapons.
	public virtual void RemoveShiv()
	{
		if(weapons[1] == WeaponType.Shiv)
		{
			weapons[1] = WeaponType.None;
			activeWeapon = weapons[0];
			Debug.Log("Shiv removed from prisoner " + inmateName);
		}
	}
	
	//Update prisoner energy and strength.
	public virtual void UpdateEnergy(float delta)
	{
		energy += delta;
		
		//Limit clamp	
		if(energy < 0)
			energy = 0;
		else if(energy > maxEnergy)
			energy = maxEnergy;
		
		//Calculate the prisoner strength based on their health and energy levels.
		strength = ((((energy / maxEnergy) * 0.5f) + ((health / maxHealth) * 0.25f)) + 0.25f) * maxStrength;

		//Limit the strength to a minimum value
		if(strength < minStrength)
			strength = minStrength;
	}
	
	//Update prisoner conduct level and hostile chance.
	public virtual void UpdateConduct(float delta)
	{
		conduct += delta;
		
		//Limit conduct	
		if(conduct < 0)
			conduct = 0;
		else if(conduct > maxConduct)
			conduct = maxConduct;
		
		//Update hostile chance
		if(gameManager.haveWarden)
			hostileChance = (100 - conduct) / 3000;
		else
			hostileChance = (100 - conduct) / 500;
		
		//Prevent hostile chance from hitting zero
		if(hostileChance <= 0)
			hostileChance = 0.0025f;
	}
	
	//Increases the prisoner's max strength.
	public virtual void UpdateMaxStrength(float delta)
	{
		maxStrength += delta;
		
		//Set an upperbound of the max strength and check for achievement
		if(maxStrength >= 250)
		{
			maxStrength = 250;
			CheckForAchievement017();
		}
		
		//Increase the minimum strength multiplier.
		if(gameManager.floor[weightBenchScript.floor].floorLevel > 1)
		{
			minStrengthPercent += (delta / 300);
			if(minStrengthPercent > 0.25f + ((gameManager.floor[weightBenchScript.floor].floorLevel - 1) * 0.15f))
				minStrengthPercent = 0.25f + ((gameManager.floor[weightBenchScript.floor].floorLevel - 1) * 0.15f);
			//Ensure MinStrength is not greater than max
			if(minStrengthPercent > 1)
				minStrengthPercent = 1;
		}
		
		// minStrength only follows maxStrength once floor leveling is unlocked.
		if(gameManager.floorLevelingUnlocked)
			minStrength = maxStrength * minStrengthPercent;
	}
	
	//Apply damage taken by this prisoner.
	public virtual void UpdateHealth(float delta)
	{
		health += delta;
		
		//Limit health between 0 and max
		if(health >= maxHealth)
			health = maxHealth;
		else if(health < 0)
			health = 0;
			
		//Update healthbar
		healthBar.UpdateHealthBar((int)health, maxHealth);
	}
	
	//Increases the prisoner max energy and sets an upperbound.
	public virtual void GiveEnergyDrink()
	{
		maxEnergy += 15;
		
		//Cap max energy
		if(maxEnergy >= 250)
		{
			maxEnergy = 250;
			CheckForAchievement017();
		}
		
		gameManager.numEnergyDrinksConsumed += 1;
		// Achievements 018 and 019 reach 100% at 20 items, 5% each.
		if(gameManager.numEnergyDrinksConsumed <= 20)
			gameManager.ReportAchievement("019", gameManager.numEnergyDrinksConsumed * 5);
	}
	
	//Increases the prisoner max conduct level and sets an upperbound.
	public virtual void GiveChocolateCake()
	{
		maxConduct += 15;
		
		//Cap max conduct
		if(maxConduct >= 250)
		{
			maxConduct = 250;
			CheckForAchievement017();
		}
		
		gameManager.numChocolateCakesConsumed += 1;
		if(gameManager.numChocolateCakesConsumed <= 20)
			gameManager.ReportAchievement("018", gameManager.numChocolateCakesConsumed * 5);
	}
	
	//Report achievement if condition is met.
	public virtual void CheckForAchievement017()
	{
		if((maxConduct >= 250) && (maxEnergy >= 250) && (maxStrength >= 250))
		{
			gameManager.ReportAchievement("017", 100);
		}
	}
	
	//Update prisoners time spent in prison
	public virtual void UpdatePrisonTime()
	{
		if(data.textManager.language != Language.Japanese)
		{
			prisonTimeHours = Mathf.FloorToInt(prisonTime / 60);
			prisonTimeMinutes = Mathf.FloorToInt(prisonTime - (prisonTimeHours * 60));
			
			// The display caps at 99h 59m, or 5999 minutes in Japanese.
			if(prisonTimeHours > 99)
			{
				prisonTimeHours = 99;
				prisonTimeMinutes = 59;
			}
			
			prisonTimeText = prisonTimeHours + gameManager.hoursString + " " + prisonTimeMinutes + gameManager.minutesString;
			
			if(prisonTimeHours >= 10)
				gameManager.ReportAchievement("011", 100);
		}
		else
		{
			prisonTimeMinutes = (int)(prisonTime);

			if(prisonTimeMinutes > 5999)
				prisonTimeMinutes = 5999;

			prisonTimeText = prisonTimeMinutes + gameManager.minutesString;
			
			if(prisonTimeMinutes >= 600)
				gameManager.ReportAchievement("011", 100);
		}
	}
	
	//Reset floaty timer when new station is built.
	public virtual void UpdateStationUpgrade()
	{
		floatyTimer = 0;
	}
	
	public virtual void ComeToRest()
	{
		// Only a prisoner on the floor walkway is snapped to the walking height. A prisoner on
		// stairs keeps its y.
		if(currentLocation.stairs == 0 && !dead)
		{
			int newYpos = 90 + ((currentLocation.floor - 1) * 375);
			myTransform.position = new Vector3(myTransform.position.x, newYpos, myTransform.position.z);
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, zPosition);
		}
		
		// Clears the saved exit target so the dismount callbacks below do not send the prisoner
		// anywhere.
		targetWorldPositionOnExit = new Vector3(0, 0, 0);
		targetStationOnExit = null;
		
		if(inCell && !dead)
			ReleasePrisonerFromCell();
		else if(atWorkBench)
			ReleasePrisonerFromWorkBench();
		else if(atWeightBench)
			GymDismountAnimComplete(anim, anim.GetClipByName(animIdle));
		else if(atInfirmaryBed)
			InfirmaryDismountAnimComplete(anim, anim.GetClipByName(animIdle));
		
		exitingStation = false;
		usingWaypoint = false;
		targetPosition = myTransform.position;
		targetLocation = currentLocation;
		
		if(inCustody)
			targetGuard.DetachPrisoner();
		
		movingToStation = false;
	}
	
	//Prisoner Save function
	public virtual void Save()
	{
		gameManager.prisonerData_moveSpeed.Add(moveSpeed);
		gameManager.prisonerData_maxMoveSpeed.Add(maxMoveSpeed);
		gameManager.prisonerData_health.Add(health);
		gameManager.prisonerData_maxHealth.Add(maxHealth);
		gameManager.prisonerData_strength.Add(strength);
		gameManager.prisonerData_maxStrength.Add(maxStrength);
		gameManager.prisonerData_energy.Add(energy);
		gameManager.prisonerData_maxEnergy.Add(maxEnergy);
		gameManager.prisonerData_conduct.Add(conduct);
		gameManager.prisonerData_maxConduct.Add(maxConduct);
		gameManager.prisonerData_isCelebrity.Add(isCelebrity);
		gameManager.prisonerData_prisonTime.Add(prisonTime);
		gameManager.prisonerData_numInstigations.Add(rapSheet.numInstigations);
		gameManager.prisonerData_numMurders.Add(rapSheet.numMurders);
		gameManager.prisonerData_minStrengthPercent.Add(minStrengthPercent);
		gameManager.prisonerData_ID.Add(ID);
		gameManager.prisonerData_type.Add((int)prisonerType);
		gameManager.prisonerData_color.Add((int)prisonerColor);
		gameManager.prisonerData_chatBubbleMessageIndex.Add(chatBubbleMessageIndex);
		gameManager.prisonerData_leadership.Add(leadership);
		gameManager.prisonerData_isLeader.Add(isLeader);
		
		gameManager.prisonerData_extraWeapon.Add(weapons[1].ToString());
		
		gameManager.prisonerData_number.Add(prisonerNumber);
		
		gameManager.prisonerData_positionX.Add(myTransform.position.x);
		gameManager.prisonerData_positionY.Add(myTransform.position.y);
		gameManager.prisonerData_positionZ.Add(myTransform.position.z);
		
		gameManager.prisonerData_waypointX.Add(nextLocation.waypoint.x);
		gameManager.prisonerData_waypointY.Add(nextLocation.waypoint.y);
		gameManager.prisonerData_waypointZ.Add(nextLocation.waypoint.z);
		
		gameManager.prisonerData_locationFloor.Add(currentLocation.floor);
		gameManager.prisonerData_locationStairs.Add(currentLocation.stairs);
		
		gameManager.prisonerData_inCustody.Add(inCustody);
		gameManager.prisonerData_atStation.Add(atStation);
		gameManager.prisonerData_inCell.Add(inCell);
		gameManager.prisonerData_atWorkBench.Add(atWorkBench);
		gameManager.prisonerData_atWeightBench.Add(atWeightBench);
		gameManager.prisonerData_atInfirmaryBed.Add(atInfirmaryBed);
		gameManager.prisonerData_atElectricChair.Add(atElectricChair);
		
		gameManager.prisonerData_haveRoutine.Add(haveRoutine);
		gameManager.prisonerData_usingRoutine.Add(usingRoutine);
		
		gameManager.prisonerData_usedGymThisMilestone.Add(usedGymThisMilestone);
		gameManager.prisonerData_usedShopThisMilestone.Add(usedShopThisMilestone);
		
		gameManager.prisonerData_paroled.Add(paroled);
		gameManager.prisonerData_onParoleRequestList.Add(onParoleRequestList);
		gameManager.prisonerData_onParoleRequestHistoryList.Add(onParoleRequestHistoryList);
		
		gameManager.prisonerData_isHostile.Add(isHostile);
		
		//Saving cell and station indexes
		if(cell)
		{
			// A cell that is not in gameManager.cells adds nothing, which would misalign the index
			// of every later prisoner.
			for(int i = 0; i < gameManager.cells.Count; i++)
			{
				if(cellScript == gameManager.cells[i])
				{
					gameManager.prisonerData_cell.Add(i);
					Debug.Log("Saving prisoner cell number " + i);
				}
			}
		}
		else
			gameManager.prisonerData_cell.Add(-1);
		
		if(workBench)
		{
			for(int i = 0; i < gameManager.workBenches.Count; i++)
			{
				if(workBenchScript == gameManager.workBenches[i])
				{
					gameManager.prisonerData_workBench.Add(i);
					Debug.Log("Saving prisoner workbench number " + i);
				}
			}
		}
		else
			gameManager.prisonerData_workBench.Add(-1);
		
		// One shared station list stores the weight bench or infirmary index. Load uses
		// atWeightBench and atInfirmaryBed to tell which it is.
		if(atWeightBench)
		{
			for(int i = 0; i < gameManager.weightBenches.Count; i++)
			{
				if(weightBenchScript == gameManager.weightBenches[i])
					gameManager.prisonerData_station.Add(i);
			}
		}
		else if(atInfirmaryBed)
		{
			for(int i = 0; i < gameManager.infirmaryBeds.Count; i++)
			{
				if(infirmaryBedScript == gameManager.infirmaryBeds[i])
					gameManager.prisonerData_station.Add(i);
			}
		}
		else
			gameManager.prisonerData_station.Add(-1);
	}
	
	//Prisoner Load function
	public virtual void Load(int index)
	{
		ID = gameManager.prisonerData_ID[index];
		
		prisonerType = (PrisonerType)gameManager.prisonerData_type[index];
		prisonerColor = (PrisonerColor)gameManager.prisonerData_color[index];
		InitializePrisonerType(prisonerType);
		InitializePrisonerColor();
		
		// Names and rapsheet texts are reloaded from the text manager in the current language
		// instead of being saved.
		inmateName = data.textManager.GetText("PRISONER_NAME_" + ID);
		prisonerNumber = gameManager.prisonerData_number[index];
		
		if(prisonerNumber > 1)
			inmateName = inmateName + " #" + prisonerNumber;
		Debug.Log("Loading prisoner " + inmateName);
		
		moveSpeed = gameManager.prisonerData_moveSpeed[index];
		maxMoveSpeed = gameManager.prisonerData_maxMoveSpeed[index];
		health = gameManager.prisonerData_health[index];
		maxHealth = gameManager.prisonerData_maxHealth[index];
		healthBar.InitHealthBar((int)health, maxHealth);
		strength = gameManager.prisonerData_strength[index];
		maxStrength = gameManager.prisonerData_maxStrength[index];
		minStrengthPercent = gameManager.prisonerData_minStrengthPercent[index];
		minStrength = maxStrength * minStrengthPercent;
		energy = gameManager.prisonerData_energy[index];
		maxEnergy = gameManager.prisonerData_maxEnergy[index];
		conduct = gameManager.prisonerData_conduct[index];
		maxConduct = gameManager.prisonerData_maxConduct[index];
		isCelebrity = gameManager.prisonerData_isCelebrity[index];
		prisonTime = gameManager.prisonerData_prisonTime[index];
		UpdatePrisonTime();
		
		//Rapsheet
		rapSheet.crime = data.textManager.GetText("PRISONER_CRIME_" + ID);
		rapSheet.paroleRemarkGrant = data.textManager.GetText("PRISONER_PAROLEGRANT_" + ID);
		rapSheet.paroleRemarkDeny = data.textManager.GetText("PRISONER_PAROLEDENY_" + ID);
		rapSheet.numInstigations = gameManager.prisonerData_numInstigations[index];
		rapSheet.numMurders = gameManager.prisonerData_numMurders[index];
		
		chatBubbleMessageIndex = gameManager.prisonerData_chatBubbleMessageIndex[index];
		leadership = gameManager.prisonerData_leadership[index];
		isLeader = gameManager.prisonerData_isLeader[index];
		
		for(int i = 0; i < chatBubbleMessage.Length; i++)
			chatBubbleMessage[i] = data.textManager.GetText("PRISONER_" + ID + "_MESSAGE_" + i);
		
		if(chatBubbleMessageIndex < chatBubbleMessage.Length)
			gameManager.prisonersWithMessages.Add(this);
		
		//Check for prisoner issues.
		if(isCelebrity)
			gameManager.celebrityPrisoner = this;
		if(isLeader)
			MakeLeader(true);
		// Energy below one fifteenth of max is reset to one twentieth of max.
		if(energy < (maxEnergy / 15))
			energy = maxEnergy / 20;
		
		//Set player weapon type
		Debug.Log("Loading weapon: " + gameManager.prisonerData_extraWeapon[index]);
		// Parses the enum name saved by Save. An unknown name throws.
		WeaponType extraWeapon = (WeaponType)System.Enum.Parse(typeof(WeaponType), gameManager.prisonerData_extraWeapon[index]);
		
		weapons[0] = WeaponType.Fist;
		weapons[1] = extraWeapon;
		if(extraWeapon != WeaponType.None)
			activeWeapon = weapons[1];
		else
			activeWeapon = weapons[0];
		
		UpdateConduct(0);
		
		//Update prisoner location and position.
		myTransform.position = new Vector3(gameManager.prisonerData_positionX[index], myTransform.position.y, myTransform.position.z);
		myTransform.position = new Vector3(myTransform.position.x, gameManager.prisonerData_positionY[index], myTransform.position.z);
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, gameManager.prisonerData_positionZ[index]);
		targetPosition = myTransform.position;
		
		nextLocation.waypoint.x = gameManager.prisonerData_waypointX[index];
		nextLocation.waypoint.y = gameManager.prisonerData_waypointY[index];
		nextLocation.waypoint.z = gameManager.prisonerData_waypointZ[index];
		
		currentLocation.floor = gameManager.prisonerData_locationFloor[index];
		currentLocation.stairs = gameManager.prisonerData_locationStairs[index];
		targetLocation = currentLocation;
		
		// Adds the prisoner to its floor tally. Floor 1 is passed as the source floor.
		gameManager.UpdatePrisonerPosition(1, currentLocation.floor);
		
		//Set station booleans from the saved data
		atStation = gameManager.prisonerData_atStation[index];
		inCell = gameManager.prisonerData_inCell[index];
		atWorkBench = gameManager.prisonerData_atWorkBench[index];
		atWeightBench = gameManager.prisonerData_atWeightBench[index];
		atInfirmaryBed = gameManager.prisonerData_atInfirmaryBed[index];
		atElectricChair = gameManager.prisonerData_atElectricChair[index];
		
		// Routine
		haveRoutine = gameManager.prisonerData_haveRoutine[index];
		EnableRoutine(gameManager.prisonerData_usingRoutine[index]);
		
		//Achievement stations
		usedGymThisMilestone = gameManager.prisonerData_usedGymThisMilestone[index];
		usedShopThisMilestone = gameManager.prisonerData_usedShopThisMilestone[index];
		
		//Parole variables
		paroled = gameManager.prisonerData_paroled[index];
		onParoleRequestList = gameManager.prisonerData_onParoleRequestList[index];
		onParoleRequestHistoryList = gameManager.prisonerData_onParoleRequestHistoryList[index];
		
		if(paroled)
			StartCoroutine(ParolePrisoner());
		if(onParoleRequestList)
			gameManager.paroleRequest.Add(this);
		if(onParoleRequestHistoryList)
			gameManager.paroleRequestHistory.Add(this);
		
		//Load cell index
		Debug.Log("Cell index is " + gameManager.prisonerData_cell[index]);
		if(gameManager.prisonerData_cell[index] != -1)
		{
			cellScript = gameManager.cells[gameManager.prisonerData_cell[index]];
			cell = cellScript.gameObject.transform;
		}
		
		//Load work bench
		Debug.Log("Workbench index is " + gameManager.prisonerData_workBench[index]);
		if(gameManager.prisonerData_workBench[index] != -1)
		{
			workBenchScript = gameManager.workBenches[gameManager.prisonerData_workBench[index]];
			workBench = workBenchScript.gameObject.transform;
		}
		
		//Drop prisoner off at proper stations
		if(inCell)
			DropPrisonerOffAtCell(cell);
		else if(atWorkBench)
			DropPrisonerOffAtWorkBench(workBench);
		else if(atWeightBench)
		{
			WeightBench bench = gameManager.weightBenches[gameManager.prisonerData_station[index]];
			Transform benchTransform = bench.gameObject.transform;
			DropPrisonerOffAtWeightBench(benchTransform);
		}
		else if(atInfirmaryBed)
		{
			InfirmaryBed bed = gameManager.infirmaryBeds[gameManager.prisonerData_station[index]];
			Transform bedTransform = bed.gameObject.transform;
			DropPrisonerOffAtInfirmaryBed(bedTransform);
		}
		else if(atElectricChair)
			DropPrisonerOffAtElectricChair(gameManager.electricChair);
		
		if(gameManager.prisonerData_isHostile[index])
			StartCoroutine(StartHostile());
		
		Debug.Log("Done loading properties for prisoner index " + index);
	}
	
	public virtual IEnumerator StartHostile()
	{
		// Hostility is restored 1.5 seconds after loading, once the other prisoners exist so a
		// target can be found.
		yield return new WaitForSeconds(1.5f);
		GoHostile(true);
	}
}
