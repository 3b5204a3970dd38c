/*
 * Drives one guard character in a side-view prison with stacked floors. Each Update picks one job
 * by priority: chase a target prisoner, take the next queued attack report, count down the routine
 * delay, walk back to the last command spot, or leave a healed infirmary bed. It then handles
 * attacking, prisoner drop-off, station arrival, bed healing and floor searches. Last, it moves
 * the transform along waypoints when the floor or stairs differ, or straight along x when they
 * match. Player taps arrive through Touched, UpdateTargetPosition, StationSelected and
 * FollowPrisoner, and other objects call AttackNotify, TakeDamage, FireGuard and
 * MoveOutFromUnderStairs. Save appends fields to parallel GameManager lists and Load reads them
 * back by index in the same order.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;
/// <summary>
/// The guard's behaviour rests on many flags (followingPrisoner, escortingPrisoner,
/// movingToStation, atInfirmaryBed, searching, fired and others) that Update tests in a fixed
/// order. Methods that start one activity clear the flags of the others so that only one wins.
/// </summary>
[Serializable]
public class Guard : MonoBehaviour
{
    private GameManager gameManager;

    private InputManager inputManager;

    private Data data;

    /// <summary>
    /// World point the guard walks toward. When its floor or stairs code differs from
    /// currentLocation, the guard reaches it by way of waypoints rather than directly.
    /// </summary>
    public Vector3 targetPosition;

    /// <summary>
    /// Target position at the last baton hit, used to decide whether the blood puddle should be new
    /// or grown. A zero vector means unset, and every new chase resets it to zero.
    /// </summary>
    private Vector3 lastTargetPosition;

    /// <summary>
    /// Spot the guard walks back to once routineDelay runs out and it stands idle elsewhere. Player
    /// moves, stations, bed drop-offs and chases can all change it.
    /// </summary>
    private Vector3 lastCommandPosition;

    /// <summary>
    /// Floor number starts at 1. The stairs code is 0 on the open floor, 1 or 3 in the lower or
    /// upper part of the stair band, and 2 left of that band (see GetTargetLocation).
    /// </summary>
    public Location currentLocation;

    public Location targetLocation;

    /// <summary>
    /// True while currentLocation and targetLocation differ in floor or stairs, so that Update
    /// steps through nextLocation waypoints.
    /// </summary>
    private bool usingWaypoint;

    private Waypoints waypoints;

    /// <summary>
    /// Next intermediate location from waypoints.GetNext. When the guard reaches its waypoint it
    /// becomes currentLocation.
    /// </summary>
    private Location nextLocation;

    private Transform selectionOutline;

    private Transform destinationIndicator;

    public Transform infirmaryBed;

    public InfirmaryBed infirmaryBedScript;

    /// <summary>
    /// Draw depth on the open floor. ToggleActiveSelection moves it 2.5 closer to the camera while
    /// the guard is selected.
    /// </summary>
    private float zPosition = -15;

    /// <summary>
    /// Draw depth used on stairs codes 1 and 2, shifted by selection in the same way as zPosition.
    /// </summary>
    private float zPositionStairs = -95;

    /// <summary>
    /// Destination stored by ReleaseGuardFromInfirmaryBed and applied once the dismount clip
    /// completes. A zero vector means none.
    /// </summary>
    private Vector3 targetWorldPositionOnExit;

    /// <summary>
    /// Station to go to once the dismount clip completes. Null means none, and a stored world
    /// position takes priority over it.
    /// </summary>
    private Transform targetStationOnExit;

    public string guardName;

    public float salary;

    /// <summary>
    /// Salary scaled for floor upgrades and rounded down to a whole hundred; Dead subtracts it from
    /// the payroll.
    /// </summary>
    public float adjustedSalary;

    public float maxHealth;

    public float health;

    public HealthBar healthBar;

    public float maxStrength;

    public float strength;

    public float maxMoveSpeed;

    public float moveSpeed;

    public bool hasKevlar;

    public bool isWarden;

    public bool isCousin;

    public bool isGovernor;

    /// <summary>
    /// Counter advanced by one every 60 seconds of game time, then split into hours and minutes by
    /// UpdatePrisonTime.
    /// </summary>
    public float prisonTime;

    public int ID;

    public Material myMaterial;

    public Transform myTransform;

    public bool havePrisoner;

    private Prisoner prisonerInCustody;

    /// <summary>
    /// True when the prisoner being followed was non-hostile at the time FollowPrisoner ran. On
    /// reaching the prisoner the guard then takes it into custody instead of just stopping.
    /// </summary>
    private bool targetEligibleForCustody;

    private bool activeSelection;

    /// <summary>
    /// False while the destination indicator marks a pending move. Arrival moves the indicator to x
    /// 0 and sets this back to true.
    /// </summary>
    private bool reachedDestination = true;

    private Prisoner targetPrisoner;

    private Transform target;

    private Transform selectedStation;

    private bool movingToStation;

    public bool atInfirmaryBed;

    private bool followingPrisoner;

    private bool escortingPrisoner;

    private bool attackingPrisoner;

    private float attackTimer;

    /// <summary>
    /// Slot 0 holds Fist, slot 1 holds Baton, and slot 2 holds an optional extra weapon. Save
    /// checks the length to know whether slot 2 exists.
    /// </summary>
    private UnityScript.Lang.Array weapons = new UnityScript.Lang.Array();

    /// <summary>
    /// Its integer value is the base damage that Damage starts from.
    /// </summary>
    private WeaponType activeWeapon = WeaponType.Fist;

    private bool attacking;

    /// <summary>
    /// Damage returns 0 while this is false. Because AnimationEventHandler reads Damage before
    /// setting this to true, the first Baton event of each attack run deals no damage. Leaving
    /// attack range resets it.
    /// </summary>
    private bool allowDamage;

    /// <summary>
    /// Prisoners reported by AttackNotify while the guard was busy. Update takes them from the end,
    /// so the latest report is served first.
    /// </summary>
    private UnityScript.Lang.Array prisonerQueue = new UnityScript.Lang.Array();

    /// <summary>
    /// Number of valid entries in prisonerQueue. It is kept by hand and used as both the push and
    /// pop index.
    /// </summary>
    private int numPrisonersInQueue;

    /// <summary>
    /// Countdown in seconds after a command or a task. While it is above 0 the guard does not walk
    /// back to lastCommandPosition. Queued attacks wait until it falls to startingRoutineDelay - 1,
    /// so at least one second has passed since the reset.
    /// </summary>
    private float routineDelay;

    private float startingRoutineDelay = 6;

    private bool fired;

    /// <summary>
    /// While true, a chase keeps copying targetPosition into lastCommandPosition, so the guard
    /// stays where the chase ends rather than walking back.
    /// </summary>
    private bool updateLastCommandPosition;

    /// <summary>
    /// Set while the cousin flees from an attack. Player commands only deselect it, and the flag is
    /// cleared on a later frame after it arrives.
    /// </summary>
    private bool cousinLarryScared;

    public GovernorState governorState;

    /// <summary>
    /// When true, reaching targetPosition calls ContinueGovernorVisit to move the visit to its next
    /// step.
    /// </summary>
    private bool governorWaitingForCommand;

    public bool dead;

    /// <summary>
    /// Game time at which prisonTime next advances.
    /// </summary>
    private float prisonTimer = 60;

    private int prisonTimeHours;

    private int prisonTimeMinutes;

    public string prisonTimeText;

    public bool searching;

    public bool waitingForSearchResults;

    /// <summary>
    /// Search progress from 0 to 5. Values 1 to 4 each send the guard to the next search x, and 5
    /// is the final pause.
    /// </summary>
    private int searchSpot;

    /// <summary>
    /// Time until which the guard pauses at the current search spot. Also the moment the final
    /// pause ends and CompleteSearch starts.
    /// </summary>
    private float searchTimer;

    /// <summary>
    /// Absolute Time.time at which the governor stops waiting for the execution.
    /// </summary>
    public float govWaitTime;

    private tk2dSprite sprite;

    private tk2dSpriteAnimator anim;

    private tk2dSprite selectionOutlineSprite;

    private tk2dSpriteAnimator selectionOutlineAnim;

    private SelectionOutline selectionOutlineScript;

    private Transform blood;

    private tk2dSprite bloodSprite;

    private tk2dSpriteAnimator bloodAnim;

    /// <summary>
    /// Guards SplatterBlood so only one splatter plays at a time. Hits during the roughly one
    /// second it lasts get no splatter of their own.
    /// </summary>
    private bool bloodSplatterAnimPlaying;

    /// <summary>
    /// Set when an attack starts or the target has moved, so the next valid splatter places a fresh
    /// puddle instead of growing the last one.
    /// </summary>
    private bool needNewBloodPuddle;

    /// <summary>
    /// Index in the GameManager puddle pool of the puddle this guard placed last, grown by later
    /// hits in the same spot.
    /// </summary>
    private int activeBloodPuddleIndex;

    private string animDeath;

    private string animIdle;

    private string animIdleSearch1;

    private string animIdleSearch2;

    private string animAttack;

    /// <summary>
    /// Current walk clip, switched between animWalkNormal and animWalkSearch. PlayAnim compares
    /// against it to scale the frame rate with speed.
    /// </summary>
    private string animWalk;

    private string animWalkNormal;

    private string animWalkSearch;

    private string animInfirmaryMount;

    private string animInfirmaryIdle;

    private string animInfirmaryDismount;

    /// <summary>
    /// Time of the next heart and heal tick while in an infirmary bed.
    /// </summary>
    private float floatyTimer;

    private float floatyTimerInterval = 1.2f;

    /// <summary>
    /// Index of the next heart in the bed's pool. It wraps to 0 at the end of the pool.
    /// </summary>
    private int nextFloaty;

    private GameObject searchIcon;

    private tk2dSprite searchIconSprite;

    private int searchSprite;

    private int searchCompleteSprite;

    private AudioClip pain1Sound;

    private AudioClip pain2Sound;

    private AudioClip pain3Sound;

    private AudioClip baton1Sound;

    private AudioClip baton2Sound;

    private AudioClip baton3Sound;

    /// <summary>
    /// Cycles 0, 1, 2 so that successive hits play the three baton clips in turn.
    /// </summary>
    private int batonSoundIndex;

    private AudioClip death1Sound;

    private AudioClip death2Sound;

    /// <summary>
    /// Runs as a coroutine, so everything before the yield runs on the first frame and only the
    /// unmute waits.
    /// </summary>
    public virtual System.Collections.IEnumerator Start() {
        // Scene objects are found by exact name. If any is missing, Find returns null and the
        // GetComponent call throws, which stops the rest of Start.
        gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
        data = (Data)gameManager.gameObject.GetComponent(typeof(Data));
        inputManager = (InputManager)GameObject.Find("Main Camera").GetComponent(typeof(InputManager));
        waypoints = (Waypoints)GameObject.Find("Waypoint Container").GetComponent(typeof(Waypoints));
        selectionOutline = GameObject.Find("Selection Outline").transform;
        destinationIndicator = GameObject.Find("DestinationIndicator").transform;
        healthBar = (HealthBar)GetComponent(typeof(HealthBar));
        pain1Sound = (AudioClip)Resources.Load("Audio/human_pain1");
        pain2Sound = (AudioClip)Resources.Load("Audio/human_pain2");
        pain3Sound = (AudioClip)Resources.Load("Audio/human_pain3");
        baton1Sound = (AudioClip)Resources.Load("Audio/baton1");
        baton2Sound = (AudioClip)Resources.Load("Audio/baton2");
        baton3Sound = (AudioClip)Resources.Load("Audio/baton3");
        death1Sound = (AudioClip)Resources.Load("Audio/human_death1");
        death2Sound = (AudioClip)Resources.Load("Audio/human_death2");
        myTransform = transform;
        // Every guard begins on floor 1 on the open floor. Load and InitializeProperties may
        // overwrite this later.
        currentLocation.floor = 1;
        currentLocation.stairs = 0;
        targetLocation = currentLocation;
        sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
        anim = (tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator));
        selectionOutlineSprite = (tk2dSprite)selectionOutline.gameObject.GetComponent(typeof(tk2dSprite));
        selectionOutlineAnim = (tk2dSpriteAnimator)selectionOutline.gameObject.GetComponent(typeof(tk2dSpriteAnimator));
        selectionOutlineScript = (SelectionOutline)selectionOutline.gameObject.GetComponent(typeof(SelectionOutline));
        // Each guard owns one splatter object, placed at the origin until a hit moves it. Dead
        // destroys it.
        GameObject bloodObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Blood Splatter"), new Vector3(0, 0, 0), myTransform.rotation);
        blood = bloodObject.transform;
        bloodSprite = (tk2dSprite)blood.gameObject.GetComponent(typeof(tk2dSprite));
        bloodAnim = (tk2dSpriteAnimator)blood.gameObject.GetComponent(typeof(tk2dSpriteAnimator));
        // Frame events in the guard's clips arrive at AnimationEventHandler, where Baton events
        // deal the damage.
        anim.AnimationEventTriggered = AnimationEventHandler;
        // Scans only the direct children for one named Search Icon. With none, searchIcon stays
        // null and the next line throws.
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(myTransform);
        while (enumerator.MoveNext())
        {
            Transform child = (Transform)RuntimeServices.Coerce(
                                  enumerator.Current, typeof(Transform)
                              );
            if (child.name == "Search Icon")
            {
                searchIcon = child.gameObject;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
            }
        }
        searchIconSprite = (tk2dSprite)searchIcon.GetComponent(typeof(tk2dSprite));
        searchSprite = searchIconSprite.GetSpriteIdByName("search");
        searchCompleteSprite = searchIconSprite.GetSpriteIdByName("searchcomplete");
        // Default animation names. InitializeProperties, Load, the role coroutines and GiveKevlar
        // may switch to another set later.
        InitializeGuardType(GuardType.Guard);
        UpdatePrisonTime();
        targetPosition = myTransform.position;
        // Random.Range with ints excludes the upper bound, so the first walk goes to an x from
        // -2000 up to -1801.
        targetPosition.x = -1800 + UnityEngine.Random.Range(-200, 200);
        lastCommandPosition = targetPosition;
        // The audio source is unmuted only after 3 seconds.
        yield return new WaitForSeconds(3);
        audio.mute = false;
    }

    public virtual void Update() {
        // A dead guard does nothing more per frame while its Dead coroutine plays out.
        if (!dead) {
            // Advances prisonTime by one each minute of game time and refreshes the text.
            if (!(Time.time < prisonTimer)) {
                prisonTime++;
                UpdatePrisonTime();
                prisonTimer = Time.time + 60;
            }
            // Chase branch. It copies the prisoner's floor and stairs into the target and follows
            // its x. On the open floor y snaps to the floor base, for example floor 3 gives 90 + 2
            // * 375 = 840. On stairs it uses the prisoner's own y.
            if (followingPrisoner && targetPrisoner) {
                targetLocation.floor = targetPrisoner.currentLocation.floor;
                targetLocation.stairs = targetPrisoner.currentLocation.stairs;
                targetPosition.x = target.position.x;
                if (targetPrisoner.currentLocation.stairs == 0)
                    targetPosition.y = 90 + (
                                           targetPrisoner.currentLocation.floor
                                           - 1) * 375;
                else
                    targetPosition.y = target.position.y;
                if (updateLastCommandPosition)
                    lastCommandPosition = targetPosition;
                // A zero vector means a new chase started, so the first frame takes the current
                // target as the reference for puddle decisions.
                if (lastTargetPosition == new Vector3(0, 0, 0))
                    lastTargetPosition = targetPosition;
                // The route is recomputed every frame because the prisoner may change floor or
                // stairs during the chase.
                GetWaypoint();
                if (targetPrisoner.isHostile)
                    attackingPrisoner = true;
                else
                    attackingPrisoner = false;
                // Close enough to act means the same floor and stairs and at most 140 units apart
                // in x.
                if (currentLocation.floor == targetPrisoner.currentLocation.floor
                        && currentLocation.stairs == targetPrisoner.currentLocation.stairs
                        && !(Mathf.Abs(
                                 myTransform.position.x - targetPosition.x
                             ) > 140)) {
                    // With && binding tighter than ||, the chase stops when any of these holds:
                    // the prisoner is subdued and not custody-eligible, it is calm in a cell, or
                    // it is already in custody.
                    if (targetPrisoner.subdued
                            && !targetEligibleForCustody
                            || (targetPrisoner.inCell && !targetPrisoner.isHostile
                                || targetPrisoner.inCustody)) {
                        followingPrisoner = false;
                        updateLastCommandPosition = false;
                        targetPosition = myTransform.position;
                        // A fresh delay makes the guard wait six seconds before heading back to
                        // its post.
                        routineDelay = startingRoutineDelay;
                    } else if (targetEligibleForCustody && !havePrisoner
                               && !targetPrisoner.isHostile
                               && !targetPrisoner.inCustody
                               && !targetPrisoner.atStation) {
                        havePrisoner = true;
                        targetPrisoner.TakeIntoCustody(this);
                        prisonerInCustody = targetPrisoner;
                        followingPrisoner = false;
                        updateLastCommandPosition = false;
                        targetPosition = myTransform.position;
                        lastCommandPosition = myTransform.position;
                        UnityEngine.Debug.Log(
                            "Guard took prisoner into custody..."
                        );
                        // The guard slows to the prisoner's speed so the escorted prisoner can
                        // keep up. maxMoveSpeed restores it on release.
                        if (!(moveSpeed <= targetPrisoner.moveSpeed))
                            moveSpeed = targetPrisoner.moveSpeed;
                    }
                }
            } else if (!targetPrisoner
                       && followingPrisoner) {
                followingPrisoner = false;
                updateLastCommandPosition = false;
                targetPosition = myTransform.position;
            } else if (numPrisonersInQueue > 0
                       && !(
                           routineDelay > startingRoutineDelay - 1
                       ) && myTransform.position == targetPosition
                       && !atInfirmaryBed) {
                // Peeks at the newest entry. Entries whose prisoner is gone or no longer hostile
                // are popped without starting a chase.
                Prisoner testPrisoner = prisonerQueue[numPrisonersInQueue
                                                      - 1] as Prisoner;
                if (testPrisoner
                        && testPrisoner.isHostile) {
                    object queuedPrisoner = prisonerQueue[numPrisonersInQueue
                                                          - 1];
                    if (!(queuedPrisoner is Prisoner))
                        queuedPrisoner = RuntimeServices.Coerce(
                                             queuedPrisoner, typeof(
                                                 Prisoner
                                             )
                                         );
                    targetPrisoner = (Prisoner)queuedPrisoner;
                    target = targetPrisoner.gameObject.transform;
                    prisonerQueue.RemoveAt(
                        numPrisonersInQueue - 1
                    );
                    // The count is lowered by hand so it stays equal to the array's real length.
                    numPrisonersInQueue--;
                    followingPrisoner = true;
                    // Starts the chase the same way AttackNotify does for an idle guard. Custody
                    // is never eligible for a hostile target.
                    lastTargetPosition = new Vector3(0, 0, 0);
                    targetEligibleForCustody = false;
                } else {
                    prisonerQueue.RemoveAt(
                        numPrisonersInQueue - 1
                    );
                    numPrisonersInQueue--;
                }
            } else if (!(routineDelay <= 0))
                routineDelay -= Time.deltaTime;
            else if (!activeSelection && !atInfirmaryBed && !fired
                     && !searching && myTransform.position == targetPosition
                     && targetPosition != lastCommandPosition) {
                targetPosition = lastCommandPosition;
                // Recomputes both currentLocation and targetLocation from positions so the
                // waypoint route starts from where the guard really is.
                GetTargetLocation(targetPosition);
                GetWaypoint();
            } else if (atInfirmaryBed && health == maxHealth)
                ReleaseGuardFromInfirmaryBed();
            // Attack range is 200 units, wider than the 140 used to stop chasing, so the guard
            // keeps swinging during small gaps. The attack clip starts once per run and asks for a
            // fresh puddle.
            if (attackingPrisoner && targetPrisoner) {
                if (currentLocation.floor == targetPrisoner.currentLocation.floor
                        && currentLocation.stairs == targetPrisoner.currentLocation.stairs
                        && !(Mathf.Abs(
                                 myTransform.position.x - targetPosition.x
                             ) > 200)) {
                    if (!attacking) {
                        PlayAnim(animAttack);
                        attacking = true;
                        needNewBloodPuddle = true;
                    }
                } else if (attacking) {
                    // Out of range or no hostile target means idle and no damage, so the next run
                    // starts again with a zero-damage first hit.
                    PlayAnim(animIdle);
                    attacking = false;
                    allowDamage = false;
                }
            } else if (attacking) {
                PlayAnim(animIdle);
                attacking = false;
                allowDamage = false;
            }
            // Drop-off happens on the target floor within 3 units in x. The prisoner is released
            // and then told to go to selectedStation, and the guard returns to its post at full
            // speed.
            if (havePrisoner && escortingPrisoner && prisonerInCustody) {
                if (currentLocation.floor == targetLocation.floor
                        && !(
                            Mathf.Abs(
                                myTransform.position.x - targetPosition.x
                            ) > 3
                        )) {
                    UnityEngine.Debug.Log(
                        "Dropping off the prisoner..."
                    );
                    havePrisoner = false;
                    escortingPrisoner = false;
                    prisonerInCustody.ReleaseFromCustody();
                    StartCoroutine_Auto(
                        prisonerInCustody.StationSelected(
                            selectedStation, true
                        )
                    );
                    targetPosition = lastCommandPosition;
                    routineDelay = startingRoutineDelay;
                    moveSpeed = maxMoveSpeed;
                }
            } else if (havePrisoner && !prisonerInCustody) {
                havePrisoner = false;
                escortingPrisoner = false;
                moveSpeed = maxMoveSpeed;
            }
            // Arrival at a selected station uses the same 3 unit test. The indicator is hidden,
            // and a bed tag hands the guard to DropGuardOffAtInfirmaryBed.
            if (movingToStation) {
                if (currentLocation.floor == targetLocation.floor
                        && !(
                            Mathf.Abs(
                                myTransform.position.x - targetPosition.x
                            ) > 3
                        )) {
                    movingToStation = false;
                    if (!reachedDestination) {
                        Vector3 indicatorPosition = destinationIndicator.position;
                        indicatorPosition.x = 0;
                        destinationIndicator.position = indicatorPosition;
                        reachedDestination = true;
                    }
                    if (selectedStation.tag == "InfirmaryBed")
                        DropGuardOffAtInfirmaryBed(selectedStation);
                }
            } else if (atInfirmaryBed) {
                // Every 2 seconds in bed one pooled heart appears 30 right and 160 above the guard
                // and floats up. Health rises by the bed's healthGain, healCost is charged, and
                // the heal count goes up.
                if (!(Time.time < floatyTimer)) {
                    infirmaryBedScript.heartPool[nextFloaty].position = new Vector3(
                                                                            myTransform.position.x
                                                                            + 30, myTransform.position.y
                                                                            + 160, -110
                                                                        );
                    StartCoroutine_Auto(
                        infirmaryBedScript.heartScriptPool[nextFloaty].FloatUp()
                    );
                    UpdateHealth(
                        infirmaryBedScript.healthGain
                    );
                    gameManager.UpdateMoney(-gameManager.healCost);
                    gameManager.numHealsThisMilestone = gameManager.numHealsThisMilestone + 1;
                    floatyTimer = Time.time + 2;
                    nextFloaty++;
                    if (nextFloaty == infirmaryBedScript.heartPool.Length)
                        nextFloaty = 0;
                }
            } else if (searching) {
                if (searchSpot < 5) {
                    if (currentLocation.floor == targetLocation.floor
                            && !(
                                Mathf.Abs(
                                    myTransform.position.x - targetPosition.x
                                ) > 3
                            )) {
                        searchSpot++;
                        searchTimer = Time.time + 3;
                        if (searchSpot == 1) {
                            targetPosition.x = -1750;
                            PlayAnim(animIdleSearch1, 0);
                        } else if (searchSpot == 2) {
                            targetPosition.x = -1600;
                            PlayAnim(animIdleSearch1, 0);
                        } else if (searchSpot == 3) {
                            targetPosition.x = -1450;
                            PlayAnim(animIdleSearch2, 0);
                        } else if (searchSpot == 4) {
                            targetPosition.x = -1300;
                            PlayAnim(animIdleSearch1, 0);
                        } else if (searchSpot == 5) {
                            PlayAnim(animIdleSearch2, 0);
                        }
                    }
                } else if (!(Time.time <= searchTimer))
                    StartCoroutine_Auto(CompleteSearch());
            }
            // Waypoint travel. FlipX is true while the waypoint lies to the right and false while
            // it lies to the left, and the outline copies it while the guard is selected.
            if (usingWaypoint) {
                if (!(myTransform.position.x >= nextLocation.waypoint.x)
                        && !sprite.FlipX) {
                    sprite.FlipX = true;
                    if (activeSelection)
                        selectionOutlineSprite.FlipX = true;
                } else if (!(myTransform.position.x <= nextLocation.waypoint.x)
                           && sprite.FlipX) {
                    sprite.FlipX = false;
                    if (activeSelection)
                        selectionOutlineSprite.FlipX = false;
                }
                if (myTransform.position != nextLocation.waypoint) {
                    // Moves at most moveSpeed * deltaTime units toward the waypoint each frame, so
                    // speed is in units per second.
                    myTransform.position = Vector3.MoveTowards(
                                               myTransform.position, nextLocation.waypoint, moveSpeed
                                               * Time.deltaTime
                                           );
                    if (!attacking
                            && !RuntimeServices.EqualityOperator(
                                anim.CurrentClip,
                                anim.GetClipByName(animWalk)
                            ))
                        PlayAnim(animWalk);
                } else if (!attacking)
                    PlayAnim(animIdle);
                // On arrival GameManager hears of the floor change. The waypoint's location
                // becomes current and depth is set by stairs code. The next leg is then requested,
                // and usingWaypoint turns false once the location matches the target.
                if (myTransform.position == nextLocation.waypoint) {
                    gameManager.UpdateGuardPosition(
                        currentLocation.floor,
                        nextLocation.floor
                    );
                    currentLocation = nextLocation;
                    UnityEngine.Debug.Log(
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition(
                                    " Current Floor: ",
                                    currentLocation.floor
                                ), " Current Stairs: "
                            ), currentLocation.stairs
                        )
                    );
                    // Codes 1 and 2 take the stairs depth, while codes 0 and 3 take the floor
                    // depth.
                    if (currentLocation.stairs == 1
                            || currentLocation.stairs == 2) {
                        Vector3 stairsPosition = myTransform.position;
                        stairsPosition.z = zPositionStairs;
                        myTransform.position = stairsPosition;
                    } else {
                        Vector3 floorPosition = myTransform.position;
                        floorPosition.z = zPosition;
                        myTransform.position = floorPosition;
                    }
                    GetWaypoint();
                }
            } else if (!searching || searching && !(Time.time <= searchTimer)) {
                if (!(myTransform.position.x >= targetPosition.x)
                        && !sprite.FlipX) {
                    sprite.FlipX = true;
                    if (activeSelection)
                        selectionOutlineSprite.FlipX = true;
                } else if (!(myTransform.position.x <= targetPosition.x)
                           && sprite.FlipX) {
                    sprite.FlipX = false;
                    if (activeSelection)
                        selectionOutlineSprite.FlipX = false;
                }
                // Targets right of x -1050 are pulled back to -1050 for everyone except the
                // governor. A fired guard is instead allowed to walk on and is killed by a 1000
                // Generic hit once past -650, which ends its exit walk.
                if (!(targetPosition.x <= -1050) && !isGovernor) {
                    if (!fired)
                        targetPosition.x = -1050;
                    else if (!(myTransform.position.x <= -650))
                        TakeDamage(
                            1000,
                            WeaponType.Generic
                        );
                }
                // Following keeps a gap of 110 to 135 units. Beyond 135 the guard closes in. Under
                // 110 on the open floor it steps away, for example with the guard at -1500 and the
                // target at -1450 it moves left until the gap reaches 110.
                if (followingPrisoner) {
                    if (!(
                                Mathf.Abs(
                                    myTransform.position.x - targetPosition.x
                                ) <= 135
                            )) {
                        myTransform.position = Vector3.MoveTowards(
                                                   myTransform.position, targetPosition,
                                                   moveSpeed * Time.deltaTime
                                               );
                        if (!attacking
                                && !RuntimeServices.EqualityOperator(
                                    anim.CurrentClip,
                                    anim.GetClipByName(animWalk)
                                ))
                            PlayAnim(animWalk);
                    } else if (!(
                                   Mathf.Abs(
                                       myTransform.position.x
                                       - targetPosition.x
                                   ) >= 110
                               )
                               && currentLocation.stairs == 0) {
                        if (!(myTransform.position.x >= targetPosition.x))
                            myTransform.Translate(
                                Vector3.left * moveSpeed
                                * Time.deltaTime
                            );
                        else
                            myTransform.Translate(
                                Vector3.right * moveSpeed
                                * Time.deltaTime
                            );
                        // Backing away may not carry the guard left of -2130 on any floor but the
                        // top one, so it does not enter the stair band. The top floor has no
                        // stairs code other than 0.
                        if (currentLocation.floor < gameManager.numFloors)
                            if (!(myTransform.position.x >= -2130)) {
                                Vector3 clampedPosition = myTransform.position;
                                clampedPosition.x = -2130;
                                myTransform.position = clampedPosition;
                            }
                        if (!attacking
                                && !RuntimeServices.EqualityOperator(
                                    anim.CurrentClip,
                                    anim.GetClipByName(animWalk)
                                ))
                            PlayAnim(animWalk);
                    } else if (!attacking)
                        PlayAnim(animIdle);
                    // While following, x is held between -2330 and -1050.
                    if (!(myTransform.position.x <= -1050)) {
                        Vector3 clampedPosition = myTransform.position;
                        clampedPosition.x = -1050;
                        myTransform.position = clampedPosition;
                    } else if (!(myTransform.position.x >= -2330)) {
                        Vector3 clampedPosition = myTransform.position;
                        clampedPosition.x = -2330;
                        myTransform.position = clampedPosition;
                    }
                    // When the guard sits at the right limit and the prisoner is past -1050, the
                    // guard gives up the chase.
                    if (!(myTransform.position.x <= -1045)
                            && targetPrisoner)
                        if (!(
                                    targetPrisoner.transform.position.x
                                    <= -1050
                                )) {
                            followingPrisoner = false;
                            updateLastCommandPosition = false;
                            targetPosition = myTransform.position;
                        }
                } else if (myTransform.position != targetPosition) {
                    myTransform.position = Vector3.MoveTowards(
                                               myTransform.position, targetPosition,
                                               moveSpeed * Time.deltaTime
                                           );
                    if (!RuntimeServices.EqualityOperator(
                                anim.CurrentClip,
                                anim.GetClipByName(animWalk)
                            ))
                        PlayAnim(animWalk);
                } else {
                    // Standing at the target: on the first frame the indicator is hidden. On later
                    // frames the scared flag is cleared, or a waiting governor moves to the next
                    // visit step. Only one of these happens per frame.
                    if (!atInfirmaryBed)
                        PlayAnim(animIdle);
                    if (!reachedDestination) {
                        Vector3 indicatorPosition = destinationIndicator.position;
                        indicatorPosition.x = 0;
                        destinationIndicator.position = indicatorPosition;
                        reachedDestination = true;
                    } else if (cousinLarryScared)
                        cousinLarryScared = false;
                    else if (governorState != GovernorState.Inactive && governorWaitingForCommand) {
                        governorWaitingForCommand = false;
                        ContinueGovernorVisit();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Frame index -1 makes the clip start at a random frame.
    /// </summary>
    public virtual void PlayAnim(string thisAnim) {
        PlayAnim(thisAnim, -1, false);
    }

    public virtual void PlayAnim(string thisAnim, int frameIndex) {
        PlayAnim(thisAnim, frameIndex, false);
    }

    public virtual void PlayAnim(
        string thisAnim,
        int frameIndex,
        bool forcePlay
    ) {
        // The clip restarts only when it differs from the current one or forcePlay is set, so
        // calling this every frame does not reset it.
        if (!RuntimeServices.EqualityOperator(
                    anim.CurrentClip,
                    anim.GetClipByName(thisAnim)
                ) || forcePlay) {
            if (frameIndex == -1)
                frameIndex = UnityEngine.Random.Range(0, 10);
            if (thisAnim != animWalk) {
                anim.ClipFps = tk2dSpriteAnimator.DefaultFps;
                if (activeSelection)
                    selectionOutlineAnim.ClipFps = tk2dSpriteAnimator.DefaultFps;
            } else {
                // The walk frame rate scales with speed, so moveSpeed 100 plays at 5 frames per
                // second.
                anim.ClipFps = moveSpeed * 0.050f;
                if (activeSelection)
                    selectionOutlineAnim.ClipFps = moveSpeed * 0.050f;
            }
            anim.PlayFromFrame(thisAnim, frameIndex);
            // While selected, the outline plays the same clip from the same frame so the two stay
            // matched.
            if (activeSelection)
                selectionOutlineAnim.PlayFromFrame(
                    anim.GetClipByName(thisAnim), frameIndex
                );
        }
    }

    public virtual void AnimationEventHandler(
        tk2dSpriteAnimator anim,
        tk2dSpriteAnimationClip clip,
        int frameNum
    ) {
        // Only frames tagged Baton in a clip do anything here. These are the hit frames of the
        // attack clip.
        string clipEventInfo = clip.GetFrame(frameNum).eventInfo;
        if (clipEventInfo == "Baton") {
            if (target) {
                // When the target has moved more than the square root of 30 units since the last
                // hit, the next splatter lays a new puddle instead of growing the old one.
                if (!(
                            Mathf.Abs(
                                (
                                    targetPosition - lastTargetPosition
                                ).sqrMagnitude
                            ) <= 30
                        )) {
                    lastTargetPosition = targetPosition;
                    needNewBloodPuddle = true;
                }
                StartCoroutine_Auto(SplatterBlood(target));
                // A false result from the prisoner's TakeDamage drops the target. On the next
                // Update the missing-target branch then ends the chase. A surviving calm prisoner
                // is made hostile.
                if (!targetPrisoner.TakeDamage(Damage(), activeWeapon))
                    targetPrisoner = null;
                else if (!targetPrisoner.isHostile)
                    targetPrisoner.GoHostile(true);
            }
            // Set after Damage has been read, so it takes effect from the second hit on.
            allowDamage = true;
        }
    }

    /// <summary>
    /// Handles a tap on open world space. It is ignored in bed, and the governor or a fleeing
    /// cousin only loses its selection.
    /// </summary>
    public virtual void UpdateTargetPosition(Vector3 touchPosition) {
        if (!atInfirmaryBed) {
            if (!isGovernor && !cousinLarryScared) {
                // A new move order cancels chasing, escorting, attacking, station trips and any
                // search, and deselects the guard.
                followingPrisoner = false;
                updateLastCommandPosition = false;
                escortingPrisoner = false;
                attackingPrisoner = false;
                movingToStation = false;
                ToggleActiveSelection(false);
                if (searching)
                    CancelSearch();
                routineDelay = startingRoutineDelay;
                // Taps are accepted only when y lies between 15 and numFloors * 375 + 100. With 4
                // floors that is below 1600.
                if (!(
                            touchPosition.y >= gameManager.numFloors * 375 + 100
                        ) && !(touchPosition.y <= 15)) {
                    GetTargetLocation(touchPosition);
                    GetWaypoint();
                    // Within the same location the tap must be more than 30 units away in x to
                    // count as a move. Otherwise only the cancellations above apply.
                    if (RuntimeServices.EqualityOperator(targetLocation, currentLocation) && Mathf.Abs(touchPosition.x - myTransform.position.x) > 30 || !RuntimeServices.EqualityOperator(targetLocation, currentLocation)) {
                        targetPosition.x = touchPosition.x;
                        // Sets y from the stairs code. Code 0 is the floor base. Code 1 climbs
                        // 0.75 per unit from x -2090, so x -2190 on floor 1 gives 90 + 75 = 165.
                        // Code 2 is flat at 237.5 above the floor's offset. Code 3 climbs from x
                        // -2340, so x -2300 on floor 1 gives 237.5 + 30 = 267.5.
                        switch (targetLocation.stairs) {
                            case 0:
                                targetPosition.y = 90
                                                   + (targetLocation.floor
                                                      - 1) * 375;
                                break;
                            case 1:
                                targetPosition.y = 90
                                                   + (targetLocation.floor
                                                      - 1) * 375
                                                   + Mathf.Abs(
                                                       targetPosition.x + 2090
                                                   ) * 187.5f / 250;
                                break;
                            case 2:
                                targetPosition.y = 237.5f + (
                                                       targetLocation.floor
                                                       - 1
                                                   ) * 375;
                                break;
                            case 3:
                                targetPosition.y = 237.5f + (
                                                       targetLocation.floor
                                                       - 1
                                                   ) * 375
                                                   + Mathf.Abs(
                                                       targetPosition.x
                                                       + 2340
                                                   ) * 187.5f / 250;
                                break;
                        }
                        if (targetLocation.stairs == 1
                                || targetLocation.stairs == 2)
                            targetPosition.z = zPositionStairs;
                        else
                            targetPosition.z = zPosition;
                        // The tapped spot becomes the post to return to after later chases or
                        // tasks.
                        lastCommandPosition = targetPosition;
                        Vector3 indicatorPosition = destinationIndicator.position;
                        indicatorPosition.x = targetPosition.x;
                        destinationIndicator.position = indicatorPosition;
                        indicatorPosition = destinationIndicator.position;
                        indicatorPosition.y = targetPosition.y;
                        destinationIndicator.position = indicatorPosition;
                        // Marks the indicator as pending so that arrival hides it.
                        reachedDestination = false;
                    }
                }
            } else
                ToggleActiveSelection(false);
        }
    }

    /// <summary>
    /// Places the indicator on a station, 15 units higher for cells. The next arrival hides it.
    /// </summary>
    public virtual void SetDestinationIndicatorAtStation(
        Transform thisStation
    ) {
        Vector3 indicatorPosition = destinationIndicator.position;
        indicatorPosition.x = thisStation.position.x;
        destinationIndicator.position = indicatorPosition;
        indicatorPosition = destinationIndicator.position;
        indicatorPosition.y = thisStation.position.y;
        destinationIndicator.position = indicatorPosition;
        if (thisStation.gameObject.tag == "Cell") {
            indicatorPosition = destinationIndicator.position;
            indicatorPosition.y = destinationIndicator.position.y + 15;
            destinationIndicator.position = indicatorPosition;
        }
        reachedDestination = false;
    }

    /// <summary>
    /// Recomputes both the guard's own currentLocation and the targetLocation for a point. Floor is
    /// floor((y - 90) / 375) + 1, so y 464 is floor 1 and y 465 is floor 2.
    /// </summary>
    public virtual void GetTargetLocation(Vector3 thisPosition) {
        currentLocation.floor = (int)(Mathf.Floor(
                                          (
                                              myTransform.position.y - 90
                                          ) / 375
                                      ) + 1);
        // On floors below the top, x strictly between -2330 and -2130 is the stair band, split
        // into code 1 and code 3 at 237.5 above the floor offset. x at or left of -2330 is code 2,
        // and the rest is code 0. The top floor is always code 0.
        if (gameManager.numFloors != currentLocation.floor) {
            if (!(myTransform.position.x <= -2330)
                    && !(myTransform.position.x >= -2130)) {
                if (!(
                            myTransform.position.y >= (
                                currentLocation.floor - 1
                            ) * 375 + 237.5f
                        ))
                    currentLocation.stairs = 1;
                else
                    currentLocation.stairs = 3;
            } else if (!(myTransform.position.x > -2330))
                currentLocation.stairs = 2;
            else
                currentLocation.stairs = 0;
        } else
            currentLocation.stairs = 0;
        // The target floor uses y - 15, so points lower than the floor line still map up: y 400
        // gives floor((385) / 375) + 1 = 2. It is capped at numFloors, and its band split is at
        // 267.5 instead of 237.5.
        targetLocation.floor = (int)(Mathf.Floor((thisPosition.y - 15) / 375) + 1);
        if (targetLocation.floor > gameManager.numFloors)
            targetLocation.floor = gameManager.numFloors;
        if (gameManager.numFloors != targetLocation.floor) {
            if (!(thisPosition.x <= -2330)
                    && !(thisPosition.x >= -2130)) {
                if (!(
                            thisPosition.y >= (
                                targetLocation.floor - 1
                            ) * 375 + 267.5f
                        ))
                    targetLocation.stairs = 1;
                else
                    targetLocation.stairs = 3;
            } else if (!(thisPosition.x > -2330))
                targetLocation.stairs = 2;
            else
                targetLocation.stairs = 0;
        } else
            targetLocation.stairs = 0;
    }

    /// <summary>
    /// Tapping an unselected guard clears the selection of every guard and prisoner and then
    /// selects this one. Tapping it again only deselects it.
    /// </summary>
    public virtual void Touched() {
        if (!activeSelection) {
            for (int i = 0; i < gameManager.guardList.Count; i++)
                gameManager.guardList[i].ToggleActiveSelection(false);
            for (int i = 0; i < gameManager.prisonerList.Count; i++) {
                gameManager.prisonerList[i].ToggleActiveSelection(false);
                UnityEngine.Debug.Log(
                    RuntimeServices.op_Addition(
                        "Deselecting prisoner ", i
                    )
                );
            }
            ToggleActiveSelection(true);
        } else
            ToggleActiveSelection(false);
    }

    public virtual float Damage() {
        return Damage(activeWeapon);
    }

    /// <summary>
    /// Base damage is the weapon's enum value. Each call plays the next baton clip in the 0, 1, 2
    /// cycle, even when the result is 0.
    /// </summary>
    public virtual float Damage(WeaponType weapon) {
        int damage = (int)weapon;
        switch (batonSoundIndex) {
            case 0:
                audio.PlayOneShot(baton1Sound);
                break;
            case 1:
                audio.PlayOneShot(baton2Sound);
                break;
            case 2:
                audio.PlayOneShot(baton3Sound);
                break;
        }
        batonSoundIndex++;
        if (batonSoundIndex > 2)
            batonSoundIndex = 0;
        // Non-gun weapons gain strength percent: base 10 with strength 50 gives 10 + 10 * 0.5 =
        // 15. The int cast truncates fractions.
        if (weapon != WeaponType.Gun)
            damage = (int)(damage + damage * (strength / 100));
        if (!allowDamage)
            damage = 0;
        return damage;
    }

    /// <summary>
    /// Generic damage, used for firing and removal, plays no pain sound.
    /// </summary>
    public virtual bool TakeDamage(float damage, WeaponType weapon) {
        if (weapon != WeaponType.Generic) {
            // The second branch rolls a fresh random value, giving roughly one third each to the
            // three pain clips.
            if (!(UnityEngine.Random.value >= 0.33f))
                audio.PlayOneShot(pain1Sound);
            else if (!(UnityEngine.Random.value >= 0.50f))
                audio.PlayOneShot(pain2Sound);
            else
                audio.PlayOneShot(pain3Sound);
        }
        // Kevlar halves Gun and Shiv damage only.
        switch (weapon) {
            case WeaponType.Baton:
                break;
            case WeaponType.Gun:
                if (hasKevlar)
                    damage *= 0.5f;
                break;
            case WeaponType.Fist:
                break;
            case WeaponType.Shiv:
                if (hasKevlar)
                    damage *= 0.5f;
                break;
        }
        UpdateHealth(-damage);
        // Every hit is counted toward the milestone, including zero-damage ones.
        gameManager.numDamageThisMilestone = gameManager.numDamageThisMilestone + 1;
        // Any hit forces a guard in bed to climb out.
        if (atInfirmaryBed)
            ReleaseGuardFromInfirmaryBed();
        // Returns false once health reaches 0. Dead sets dead before its first yield, so further
        // hits in the same frame do not start it twice.
        if (!(health > 0)) {
            if (!dead)
                StartCoroutine_Auto(Dead());
            return false;
        }
        return true;
    }

    /// <summary>
    /// The immediate part removes the guard from play: no collider, no selection, no prisoner, no
    /// route, and no entry in guardList. The costs and cleanup wait until the 3.5 second death clip
    /// has played.
    /// </summary>
    public virtual System.Collections.IEnumerator Dead() {
        dead = true;
        ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
        if (activeSelection) {
            ToggleActiveSelection(false);
            inputManager.ClearActiveSelection();
        }
        if (selectionOutline.parent == myTransform) {
            UnityEngine.Debug.Log(
                RuntimeServices.op_Addition(
                    "SelectionOutline was parented to non-active selection for prisoner ",
                    guardName
                )
            );
            selectionOutline.parent = null;
        }
        if (havePrisoner)
            DetachPrisoner();
        ComeToRest();
        gameManager.guardList.Remove(this);
        // The death sound plays only left of x -950, which leaves the fired guard's exit walk
        // silent.
        if (!(myTransform.position.x >= -950)) {
            if (!(UnityEngine.Random.value <= 0.5f))
                audio.PlayOneShot(death1Sound);
            else
                audio.PlayOneShot(death2Sound);
        }
        PlayAnim(animDeath, 0);
        yield return new WaitForSeconds(3.5f);
        renderer.enabled = false;
        UnityEngine.Object.Destroy(blood.gameObject);
        UnityEngine.Object.Destroy(healthBar.healthBarObject);
        // Losing a kevlar guard lowers the applied count of the first upgrade entry.
        if (hasKevlar)
            data.upgrades[0].numUpgradesApplied = data.upgrades[0].numUpgradesApplied - 1;
        gameManager.numGuards = gameManager.numGuards - 1;
        gameManager.UpdateGuardPosition(currentLocation.floor);
        gameManager.payroll = (int)(gameManager.payroll - adjustedSalary);
        // Fired guards cost nothing on death. Others charge deathCost and show it 200 units above
        // the body.
        if (!fired) {
            gameManager.numDeathsThisMilestone = gameManager.numDeathsThisMilestone + 1;
            gameManager.UpdateMoney(-gameManager.deathCost);
            gameManager.ShowDollarAmount(
                -gameManager.deathCost, new Vector3(
                    myTransform.position.x, myTransform.position.y
                    + 200, -40
                )
            );
        }
        // A dead warden is respawned, the cousin unlocks the execution event, and the governor
        // spawns its replacement.
        if (isWarden)
            gameManager.SpawnWarden();
        else if (isCousin)
            gameManager.UnlockExecutionEvent();
        else if (isGovernor)
            gameManager.SpawnGovernator();
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual System.Collections.IEnumerator SplatterBlood(
        Transform thisTarget
    ) {
        // The position is captured at the hit, so the splatter stays put if the prisoner moves.
        Vector3 bloodSplatterPosition = thisTarget.position;
        bool validPuddlePosition = false;
        // Puddles are laid only when the guard's target is on the open floor and the prisoner is
        // neither at nor leaving a station.
        if (targetLocation.stairs == 0
                && !targetPrisoner.exitingStation
                && !targetPrisoner.atStation)
            validPuddlePosition = true;
        if (!bloodSplatterAnimPlaying) {
            bloodSplatterAnimPlaying = true;
            // The splatter appears on the far side of the target from the guard, 80 units out and
            // 150 up, flipped when the target is to the guard's left.
            if (!(bloodSplatterPosition.x < myTransform.position.x)) {
                if (bloodSprite.FlipX)
                    bloodSprite.FlipX = false;
                blood.position = new Vector3(
                    bloodSplatterPosition.x
                    + 80, bloodSplatterPosition.y
                    + 150, -105
                );
            } else {
                if (!bloodSprite.FlipX)
                    bloodSprite.FlipX = true;
                blood.position = new Vector3(
                    bloodSplatterPosition.x
                    - 80, bloodSplatterPosition.y
                    + 150, -105
                );
            }
            // Shown by alpha 1 for 0.7 seconds, then hidden by alpha 0 without being moved.
            bloodSprite.color = new Color(1, 1, 1, 1);
            bloodAnim.Play("bloodSplatter");
            yield return new WaitForSeconds(0.7f);
            bloodSprite.color = new Color(1, 1, 1, 0);
            if (validPuddlePosition) {
                // A new puddle takes the next slot of the GameManager pool shared by all guards.
                // Its width is a random 150 to 199, it sits 130 units to the far side, and the
                // index wraps so the oldest puddle gets reused.
                if (needNewBloodPuddle) {
                    needNewBloodPuddle = false;
                    Vector3 puddleScale = gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].scale;
                    puddleScale.x = UnityEngine.Random.Range(150, 200);
                    gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].scale = puddleScale;
                    if (!(bloodSplatterPosition.x < myTransform.position.x)) {
                        if (gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX)
                            gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX = false;
                        gameManager.bloodPuddlePool[gameManager.bloodPuddleIndex].position = new Vector3(
                                                                                                bloodSplatterPosition.x
                                                                                                + 130, bloodSplatterPosition.y,
                                                                                                -105
                                                                                            );
                    } else {
                        if (!gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX)
                            gameManager.bloodPuddleSprite[gameManager.bloodPuddleIndex].FlipX = true;
                        gameManager.bloodPuddlePool[gameManager.bloodPuddleIndex].position = new Vector3(
                                                                                                bloodSplatterPosition.x
                                                                                                - 130, bloodSplatterPosition.y,
                                                                                                -105
                                                                                            );
                    }
                    activeBloodPuddleIndex = gameManager.bloodPuddleIndex;
                    gameManager.bloodPuddleIndex = gameManager.bloodPuddleIndex + 1;
                    if (gameManager.bloodPuddleIndex >= gameManager.bloodPuddlePool.Length)
                        gameManager.bloodPuddleIndex = 0;
                } else if (!(
                               Mathf.Abs(
                                   gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale.x
                               ) >= 500
                           )) {
                    Vector3 grownScale = gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale;
                    grownScale.x *= 1.5f;
                    gameManager.bloodPuddleSprite[activeBloodPuddleIndex].scale = grownScale;
                }
            }
            // A further 0.3 seconds passes before the next splatter may play.
            yield return new WaitForSeconds(0.3f);
            bloodSplatterAnimPlaying = false;
        }
    }

    public virtual void AttackNotify(Prisoner thisPrisoner) {
        bool notQueued;
        // Ordinary guards and the warden respond. The governor responds only during a visit and
        // stops first, and the cousin flees instead.
        if (!isCousin) {
            if (!isGovernor || isGovernor && governorState != GovernorState
                        .Inactive) {
                if (isGovernor)
                    ComeToRest();
                if (searching)
                    CancelSearch();
                // An idle guard, standing at its target with no chase and not in bed, starts
                // chasing at once. Otherwise the prisoner is queued unless it is already in the
                // queue.
                if (myTransform.position == targetPosition && !followingPrisoner && !atInfirmaryBed) {
                    targetPrisoner = thisPrisoner;
                    target = targetPrisoner.gameObject.transform;
                    followingPrisoner = true;
                    lastTargetPosition = new Vector3(0, 0, 0);
                    targetEligibleForCustody = false;
                } else {
                    notQueued = true;
                    for (int i = 0; i < numPrisonersInQueue; i++)
                        if (RuntimeServices.EqualityOperator(
                                    prisonerQueue[i], thisPrisoner
                                ))
                            notQueued = false;
                    if (notQueued) {
                        prisonerQueue[numPrisonersInQueue] = thisPrisoner;
                        numPrisonersInQueue++;
                    }
                }
            }
        } else if (!cousinLarryScared) {
            // The cousin drops any prisoner, stops, loses selection and flees to an adjacent
            // floor. From the top floor it goes down, from floor 1 it goes up, and otherwise it
            // picks randomly.
            cousinLarryScared = true;
            if (havePrisoner)
                DetachPrisoner();
            ComeToRest();
            followingPrisoner = false;
            updateLastCommandPosition = false;
            escortingPrisoner = false;
            attackingPrisoner = false;
            if (activeSelection) {
                ToggleActiveSelection(false);
                inputManager.ClearActiveSelection();
            }
            if (currentLocation.floor == gameManager.numFloors)
                targetLocation.floor = gameManager.numFloors - 1;
            else if (currentLocation.floor == 1)
                targetLocation.floor = 2;
            else {
                if (!(UnityEngine.Random.Range(0f, 1f) <= 0.5f))
                    targetLocation.floor = currentLocation.floor + 1;
                else
                    targetLocation.floor = currentLocation.floor - 1;
            }
            targetLocation.stairs = 0;
            // The flee spot is x -1900 to -1701 on the new floor's base. It also becomes the post,
            // so the cousin stays there.
            targetPosition.x = UnityEngine.Random.Range(-1900, -1700);
            targetPosition.y = 90 + (targetLocation.floor - 1) * 375;
            GetWaypoint();
            lastCommandPosition = targetPosition;
        }
    }

    public virtual System.Collections.IEnumerator FollowPrisoner(
        Prisoner prisoner
    ) {
        // Runs 0.2 seconds after the prisoner is picked, and is skipped if the guard is in bed or
        // the prisoner is gone by then.
        yield return new WaitForSeconds(0.2f);
        if (!atInfirmaryBed && prisoner) {
            if (!isCousin && !isGovernor) {
                targetPrisoner = prisoner;
                target = targetPrisoner.gameObject.transform;
                followingPrisoner = true;
                lastTargetPosition = new Vector3(0, 0, 0);
                movingToStation = false;
                // A player-ordered chase keeps lastCommandPosition following the chase. Custody
                // eligibility is taken from the prisoner's hostility at this moment.
                updateLastCommandPosition = true;
                routineDelay = startingRoutineDelay;
                if (!targetPrisoner.isHostile)
                    targetEligibleForCustody = true;
                else
                    targetEligibleForCustody = false;
                // The guard is deselected, and the prisoner flashes selected for one second to
                // confirm the order.
                ToggleActiveSelection(false);
                targetPrisoner.ToggleActiveSelection(true);
                StartCoroutine_Auto(targetPrisoner.ToggleActiveSelection(false, 1.0f));
            } else {
                // The cousin and governor only flash the prisoner and never chase it.
                targetPrisoner = prisoner;
                target = targetPrisoner.gameObject.transform;
                ToggleActiveSelection(false);
                targetPrisoner.ToggleActiveSelection(true);
                StartCoroutine_Auto(targetPrisoner.ToggleActiveSelection(false, 1.0f));
            }
        }
    }

    public virtual void DropGuardOffAtInfirmaryBed(Transform thisBed) {
        // Does nothing if the bed is occupied. Otherwise the guard takes the bed and loses its
        // collider so taps go to the bed.
        if (((InfirmaryBed)thisBed.GetComponent(typeof(InfirmaryBed))).isEmpty) {
            infirmaryBed = thisBed;
            infirmaryBedScript = (InfirmaryBed)thisBed.gameObject.GetComponent(
                                                         typeof(InfirmaryBed)
                                                     );
            ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
            if (activeSelection) {
                ToggleActiveSelection(false);
                inputManager.ClearActiveSelection();
            }
            infirmaryBedScript.isEmpty = false;
            atInfirmaryBed = true;
            // Bed speed 50 applies until dismount restores maxMoveSpeed.
            moveSpeed = 50;
            infirmaryBedScript.prisoner = gameObject;
            gameManager.activeSelectionTimer = 0;
            Vector3 bedPosition = myTransform.position;
            // The guard is placed 28 left of the bed, matching the x StationSelected walks to, and
            // is drawn at depth 0.
            bedPosition.x = infirmaryBed.position.x - 28;
            myTransform.position = bedPosition;
            bedPosition = myTransform.position;
            bedPosition.z = 0;
            myTransform.position = bedPosition;
            targetPosition = myTransform.position;
            lastCommandPosition.x = infirmaryBed.position.x - 175
                                    + UnityEngine.Random.Range(20, 20);
            // The post after healing is on the bed's floor, to the left of the bed.
            lastCommandPosition.y = 90 + (currentLocation.floor - 1) * 375;
            lastCommandPosition.z = zPosition;
            // The first heart comes one second after mounting.
            floatyTimer = Time.time + 1;
            routineDelay = startingRoutineDelay;
            sprite.FlipX = false;
            infirmaryBed.renderer.enabled = false;
            PlayAnim(animInfirmaryMount, 0);
            // The mount clip's completion switches to the bed idle clip and moves the health bar.
            anim.AnimationCompleted = InfirmaryMountAnimComplete;
            // If the bed itself was the selection, the selection passes to the guard.
            if (thisBed.gameObject
                    == gameManager.activeSelection)
                ToggleActiveSelection(true);
        }
    }

    public virtual void InfirmaryMountAnimComplete(
        tk2dSpriteAnimator thisSprite,
        tk2dSpriteAnimationClip thisClip
    ) {
        PlayAnim(animInfirmaryIdle);
        healthBar.UpdateHealthBarPosition("Infirmary");
    }

    /// <summary>
    /// Zero vector and null mean the guard has no destination after dismounting.
    /// </summary>
    public virtual void ReleaseGuardFromInfirmaryBed() {
        ReleaseGuardFromInfirmaryBed(
            new Vector3(0, 0, 0),
            null
        );
    }

    public virtual void ReleaseGuardFromInfirmaryBed(
        Vector3 worldPosition,
        Transform targetStation
    ) {
        // Only the dismount clip starts here. Leaving the bed happens in
        // InfirmaryDismountAnimComplete when the clip ends.
        targetWorldPositionOnExit = worldPosition;
        targetStationOnExit = targetStation;
        // Pushing the heart timer back stops any heal during the dismount.
        floatyTimer = Time.time + 2;
        PlayAnim(animInfirmaryDismount, 0);
        anim.AnimationCompleted = InfirmaryDismountAnimComplete;
        if (activeSelection)
            ToggleActiveSelection(false);
    }

    public virtual void InfirmaryDismountAnimComplete(
        tk2dSpriteAnimator thisSprite,
        tk2dSpriteAnimationClip thisClip
    ) {
        // The callback is cleared so that later clips do not run the dismount logic again.
        anim.AnimationCompleted = null;
        infirmaryBedScript.isEmpty = true;
        atInfirmaryBed = false;
        moveSpeed = maxMoveSpeed;
        Vector3 standingPosition = myTransform.position;
        standingPosition.z = zPosition;
        myTransform.position = standingPosition;
        targetPosition = myTransform.position;
        healthBar.UpdateHealthBarPosition("Standing");
        // A pending world position wins over a pending station, and neither is acted on when both
        // are empty.
        if (targetWorldPositionOnExit != new Vector3(0, 0, 0))
            UpdateTargetPosition(targetWorldPositionOnExit);
        else if (targetStationOnExit != null) {
            StartCoroutine_Auto(StationSelected(targetStationOnExit));
            targetPosition.z = zPosition;
        }
        routineDelay = startingRoutineDelay;
        infirmaryBed.renderer.enabled = true;
        PlayAnim(animIdle);
        healthBar.UpdateHealthBarPosition("Standing");
        ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = true;
    }

    public virtual System.Collections.IEnumerator StationSelected(
        Transform station
    ) {
        // The governor and a fleeing cousin ignore stations.
        if (!isGovernor && !cousinLarryScared) {
            yield return new WaitForSeconds(0.2f);
            // After 0.2 seconds the guard acts only when escorting a prisoner, or when the station
            // is a bed and it is not in one.
            if (havePrisoner || station.tag == "InfirmaryBed" && !atInfirmaryBed) {
                selectedStation = station;
                ToggleActiveSelection(false);
                if (station.tag == "InfirmaryBed"
                        && !atInfirmaryBed)
                    targetPosition.x = selectedStation.position.x - 28;
                else
                    targetPosition.x = selectedStation.position.x;
                // The station's floor comes from its y minus 17, with the same 375-unit floors as
                // elsewhere.
                targetLocation.floor = (int)(Mathf.Floor(
                                                 (
                                                     selectedStation.position.y - 17
                                                 ) / 375
                                             ) + 1);
                targetLocation.stairs = 0;
                GetWaypoint();
                routineDelay = startingRoutineDelay;
                UnityEngine.Debug.Log(
                    "Selected Station..."
                );
                // Holding a prisoner means an escort, checked in the drop-off branch of Update.
                // Otherwise it is a plain station trip.
                if (havePrisoner)
                    escortingPrisoner = true;
                else
                    movingToStation = true;
            }
            // Choosing a cell that holds hostile prisoners clears routineDelay after another 0.2
            // seconds, so the guard may go back to its post at once.
            if (station.tag == "Cell"
                    && ((Cell)station.gameObject.GetComponent(typeof(Cell))).numHostilePrisoners > 0) {
                yield return new WaitForSeconds(0.2f);
                routineDelay = 0;
            }
            // This part runs even when the earlier test failed. Any chosen station moves the post
            // beside it, 230 left of an electric chair or about 175 left of anything else. y uses
            // targetLocation.floor, which is the older target floor when nothing above changed it.
            UnityEngine.Debug.Log(station.tag);
            if (station.tag == "ElectricChair")
                lastCommandPosition.x = station.position.x - 230;
            else
                lastCommandPosition.x = station.position.x - 175
                                        + UnityEngine.Random.Range(20, 20);
            lastCommandPosition.y = 90 + (targetLocation.floor - 1) * 375;
        }
    }

    /// <summary>
    /// Releases the held prisoner if it still exists and clears the guard's selection.
    /// </summary>
    public virtual void DetachPrisoner() {
        havePrisoner = false;
        escortingPrisoner = false;
        if (prisonerInCustody)
            prisonerInCustody.ReleaseFromCustody();
        moveSpeed = maxMoveSpeed;
        ToggleActiveSelection(false);
        inputManager.ClearActiveSelection();
        UnityEngine.Debug.Log(
            "Released prisoner..."
        );
    }

    /// <summary>
    /// Clears the escort state and speed without calling back into the prisoner.
    /// </summary>
    public virtual void PrisonerInCustodyWentHostile() {
        havePrisoner = false;
        escortingPrisoner = false;
        moveSpeed = maxMoveSpeed;
    }

    public virtual void FireGuard() {
        // The warden and governor cannot walk out, so firing kills them with a Generic hit. fired
        // stays false, so the death cost applies.
        if (isGovernor || isWarden)
            TakeDamage(
                1000,
                WeaponType.Generic
            );
        else {
            ((BoxCollider)gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
            if (atInfirmaryBed)
                ReleaseGuardFromInfirmaryBed();
            followingPrisoner = false;
            updateLastCommandPosition = false;
            escortingPrisoner = false;
            attackingPrisoner = false;
            movingToStation = false;
            ToggleActiveSelection(false);
            inputManager.ClearActiveSelection();
            // Other guards lose collider and selection and walk to x -600 on floor 1. Update kills
            // them past -650, and fired suppresses the death cost.
            fired = true;
            targetPosition = new Vector3(-600, 90, zPosition);
            targetLocation.floor = 1;
            targetLocation.stairs = 0;
            lastCommandPosition = targetPosition;
            GetWaypoint();
        }
    }

    /// <summary>
    /// Clears guards from under the stairs of a floor. One standing at or left of -2130 is moved to
    /// x -2120 to -2021 and kept there. One only heading there on that floor is stopped where it
    /// stands.
    /// </summary>
    public virtual void MoveOutFromUnderStairs(int thisFloor) {
        if (currentLocation.floor == thisFloor) {
            if (!(myTransform.position.x > -2130)) {
                if (havePrisoner)
                    DetachPrisoner();
                ComeToRest();
                Vector3 floorPosition = myTransform.position;
                floorPosition.x = UnityEngine.Random.Range(-2120, -2020);
                myTransform.position = floorPosition;
                currentLocation.stairs = 0;
                targetPosition = myTransform.position;
                lastCommandPosition = targetPosition;
                return;
            }
        }
        if (targetLocation.floor == thisFloor && !(targetPosition.x > -2130)) {
            if (havePrisoner)
                DetachPrisoner();
            ComeToRest();
        }
    }

    /// <summary>
    /// Runs the coroutine form with no delay. Its synchronous part runs at once.
    /// </summary>
    public virtual void ToggleActiveSelection(bool isActive) {
        StartCoroutine_Auto(ToggleActiveSelection(isActive, 0.0f));
    }

    public virtual System.Collections.IEnumerator ToggleActiveSelection(
        bool isActive,
        float toggleDelay
    ) {
        // Waits the given seconds counted per frame before applying the change.
        while (toggleDelay > 0) {
            toggleDelay -= Time.deltaTime;
            yield return null;
        }
        // Selecting moves the guard, its targets and the depth values 2.5 toward the camera so it
        // draws in front. It also parents the shared outline to the guard and restarts the current
        // clip with forcePlay so the outline matches frame for frame.
        if (isActive) {
            activeSelection = isActive;
            if (isWarden || isGovernor)
                selectionOutlineScript.SetOutlineMaterial("extrachar");
            else
                selectionOutlineScript.SetOutlineMaterial("basechar");
            selectionOutlineSprite.FlipX = sprite.FlipX;
            selectionOutline.position = myTransform.position;
            selectionOutline.parent = myTransform;
            PlayAnim(
                anim.CurrentClip.name, anim.CurrentFrame,
                true
            );
            Vector3 selectedPosition = myTransform.position;
            selectedPosition.z = myTransform.position.z - 2.5f;
            myTransform.position = selectedPosition;
            targetPosition.z = targetPosition.z - 2.5f;
            lastCommandPosition.z = lastCommandPosition.z - 2.5f;
            zPosition = -17.5f;
            zPositionStairs = -97.5f;
            UnityEngine.Debug.Log(
                RuntimeServices.op_Addition(
                    "Z position after selection is: ",
                    myTransform.position.z
                )
            );
        } else if (activeSelection) {
            activeSelection = isActive;
            selectionOutline.parent = null;
            Vector3 outlinePosition = selectionOutline.position;
            outlinePosition.x = 0;
            selectionOutline.position = outlinePosition;
            Vector3 deselectedPosition = myTransform.position;
            deselectedPosition.z = myTransform.position.z + 2.5f;
            myTransform.position = deselectedPosition;
            targetPosition.z = targetPosition.z + 2.5f;
            lastCommandPosition.z = lastCommandPosition.z + 2.5f;
            zPosition = -15;
            zPositionStairs = -95;
        }
    }

    /// <summary>
    /// Routing is needed only when floor or stairs differ. The waypoint takes the guard's current
    /// depth so travel does not change z, and depth is set on arrival instead.
    /// </summary>
    public virtual void GetWaypoint() {
        if (currentLocation.floor != targetLocation.floor
                || currentLocation.stairs != targetLocation.stairs) {
            nextLocation = waypoints.GetNext(
                currentLocation, targetLocation
            );
            nextLocation.waypoint.z = myTransform.position.z;
            usingWaypoint = true;
        } else
            usingWaypoint = false;
    }

    public virtual void StartSearch() {
        // An icon that is already active means a search or result is pending, so the call is
        // ignored.
        if (searchIcon.activeSelf)
            return;
        NGUITools.SetActive(searchIcon, true);
        inputManager.ClearActiveSelection();
        gameManager.ShowDollarAmount(
            (int)(-gameManager.modifiedSearchCost),
            new Vector3(
                myTransform.position.x, myTransform.position.y + 200,
                -40
            )
        );
        // ComeToRest has just set targetLocation to currentLocation, so the y below is the current
        // floor's base.
        ComeToRest();
        searching = true;
        searchSpot = 0;
        // The search walk clip is used until CompleteSearch or CancelSearch restores the normal
        // one.
        animWalk = animWalkSearch;
        ((BoxCollider)searchIcon.GetComponent(typeof(BoxCollider))).enabled = false;
        searchIcon.renderer.enabled = false;
        targetPosition.x = -1900;
        targetPosition.y = 90 + (targetLocation.floor - 1) * 375;
        targetPosition.z = zPosition;
        targetLocation.floor = currentLocation.floor;
        targetLocation.stairs = 0;
        GetWaypoint();
        if (!gameManager.searchTutorialComplete
                && !gameManager.tutorialDisabled && !gameManager
                    .tutorialActive)
            gameManager.SearchTutorial();
    }

    public virtual System.Collections.IEnumerator CompleteSearch() {
        // The search time is stored under the current floor number as an index into the floor
        // array.
        gameManager.floor[currentLocation.floor].lastSearched
            = Time.time;
        searching = false;
        waitingForSearchResults = true;
        animWalk = animWalkNormal;
        searchIcon.renderer.enabled = true;
        ((BoxCollider)searchIcon.GetComponent(typeof(BoxCollider))).enabled = true;
        gameManager.PlayAudio("SearchComplete");
        // The icon blinks every half second until TouchedSearchIcon clears the flag, and is then
        // deactivated.
        while (waitingForSearchResults) {
            searchIcon.renderer.enabled = true;
            yield return new WaitForSeconds(0.5f);
            searchIcon.renderer.enabled = false;
            yield return new WaitForSeconds(0.5f);
        }
        if (searchIcon.activeSelf)
            NGUITools.SetActive(searchIcon, false);
    }

    /// <summary>
    /// Only cancels the walking phase. Once waiting for results it does nothing, so the blinking
    /// icon stays.
    /// </summary>
    public virtual void CancelSearch() {
        if (searching) {
            searching = false;
            animWalk = animWalkNormal;
            NGUITools.SetActive(searchIcon, false);
        }
    }

    /// <summary>
    /// Stops the blink loop and opens the search menu for the floor the guard stands on.
    /// </summary>
    public virtual void TouchedSearchIcon() {
        searchIcon.renderer.enabled = false;
        waitingForSearchResults = false;
        if (searchIcon.activeSelf)
            NGUITools.SetActive(searchIcon, false);
        gameManager.ShowSearchMenu(currentLocation.floor);
    }

    /// <summary>
    /// Picks the animation set from both kevlar and warden status, then refreshes the inspector if
    /// it is showing guards.
    /// </summary>
    public virtual void GiveKevlar(bool giveKevlar) {
        if (giveKevlar) {
            hasKevlar = true;
            if (!isWarden)
                InitializeGuardType(GuardType.GuardKevlar);
            else
                InitializeGuardType(GuardType.WardenKevlar);
        } else {
            hasKevlar = false;
            if (!isWarden)
                InitializeGuardType(GuardType.Guard);
            else
                InitializeGuardType(GuardType.Warden);
        }
        if (gameManager.showingInspectorGuard)
            gameManager.ShowInspectorGuard(true);
    }

    /// <summary>
    /// Splits minutes into hours and minutes, so 135 becomes 2 hours and 15 minutes, written as "2"
    /// + hoursString + " 15" + minutesString.
    /// </summary>
    public virtual void UpdatePrisonTime() {
        prisonTimeHours = Mathf.FloorToInt(prisonTime / 60);
        prisonTimeMinutes = Mathf.FloorToInt(
                                prisonTime
                                - prisonTimeHours * 60
                            );
        prisonTimeText = RuntimeServices.op_Addition(
                             RuntimeServices.op_Addition(
                                 RuntimeServices.op_Addition(
                                     RuntimeServices.op_Addition(
                                         prisonTimeHours,
                                         gameManager.hoursString
                                     ), " "
                                 ), prisonTimeMinutes
                             ), gameManager
                             .minutesString
                         );
    }

    /// <summary>
    /// Stops all movement where the guard stands. On the open floor y snaps to the floor base.
    /// </summary>
    public virtual void ComeToRest() {
        if (currentLocation.stairs == 0) {
            Vector3 restPosition = myTransform.position;
            restPosition.y = 90 + (currentLocation.floor - 1) * 375;
            myTransform.position = restPosition;
            restPosition = myTransform.position;
            restPosition.z = zPosition;
            myTransform.position = restPosition;
        }
        // In bed, the dismount clip is started but its completion is run at once with no pending
        // destination, so the guard is off the bed right away.
        if (atInfirmaryBed) {
            ReleaseGuardFromInfirmaryBed();
            targetWorldPositionOnExit = new Vector3(0, 0, 0);
            targetStationOnExit = null;
            InfirmaryDismountAnimComplete(anim, anim.GetClipByName(animIdle));
        }
        usingWaypoint = false;
        targetPosition = myTransform.position;
        targetLocation = currentLocation;
        lastCommandPosition = targetPosition;
        movingToStation = false;
    }

    /// <summary>
    /// Adds delta and clamps to the range 0 to maxHealth. Health 90 of 100 plus 20 gives 100.
    /// </summary>
    public virtual void UpdateHealth(float delta) {
        health += delta;
        if (health >= maxHealth)
            health = maxHealth;
        else if (health < 0)
            health = 0;
        healthBar.UpdateHealthBar((int)health, maxHealth);
    }

    /// <summary>
    /// The flag is set at once. GameManager registration and the warden look follow 0.2 seconds
    /// later, and the material is applied only if it loaded.
    /// </summary>
    public virtual System.Collections.IEnumerator MakeWarden() {
        isWarden = true;
        yield return new WaitForSeconds(0.2f);
        gameManager.haveWarden = true;
        myMaterial = Resources.Load("Textures/atlas0 material extrachar") as Material;
        if (myMaterial)
            renderer.material = myMaterial;
        InitializeGuardType(GuardType.Warden);
    }

    public virtual System.Collections.IEnumerator MakeCousin() {
        isCousin = true;
        yield return new WaitForSeconds(0.2f);
        gameManager.haveCousin = true;
        gameManager.cousin = this;
    }

    /// <summary>
    /// After the same 0.2 second wait the governor registers, takes the extra material and governor
    /// clips, and with governatorUnlocked takes the governator's stats.
    /// </summary>
    public virtual System.Collections.IEnumerator MakeGovernor() {
        isGovernor = true;
        yield return new WaitForSeconds(0.2f);
        gameManager.haveGovernor = true;
        gameManager.governor = this;
        myMaterial = Resources.Load(
                         "Textures/atlas0 material extrachar"
                     ) as Material;
        renderer.material = myMaterial;
        InitializeGuardType(GuardType.Governor);
        if (gameManager.governatorUnlocked) {
            guardName = data.governator.guardName;
            maxMoveSpeed = data.governator.moveSpeedBase;
            maxHealth = data.governator.healthBase;
            maxStrength = data.governator.strengthBase;
            moveSpeed = maxMoveSpeed;
            health = maxHealth;
            strength = maxStrength;
            healthBar.InitHealthBar((int)health, maxHealth);
        }
        // Scans every floor for the wardens' quarters type. If several match, the last one is
        // used.
        for (int i = 0; i < gameManager.floor.Length; i++)
            if (gameManager.floor[i].floorType
                    == "Floor Wardens Quarters")
                gameManager.wardensQuartersFloor = i;
        // Resumes a visit from the saved state. Inactive walks to x -750 on floor 1. A wait for
        // execution turns into leaving. Any other state continues the visit.
        if (governorState == GovernorState.Inactive) {
            UnityEngine.Debug.Log(
                "Sending Governor to start location..."
            );
            targetPosition = new Vector3(-750, 90, zPosition);
            targetLocation.floor = 1;
            targetLocation.stairs = 0;
            lastCommandPosition = targetPosition;
            GetWaypoint();
        } else if (governorState == GovernorState.WaitingForExecution) {
            governorState = GovernorState.Leaving;
            governorWaitingForCommand = true;
        } else
            ContinueGovernorVisit();
    }

    /// <summary>
    /// Starts a visit at full health, rings the door bell and sends the governor toward the
    /// wardens' quarters.
    /// </summary>
    public virtual void BeginGovernorVisit() {
        for (int i = 0; i < gameManager.floor.Length; i++)
            if (gameManager.floor[i].floorType
                    == "Floor Wardens Quarters")
                gameManager.wardensQuartersFloor = i;
        health = maxHealth;
        healthBar.InitHealthBar((int)health, maxHealth);
        governorState = GovernorState.TravelingToExecution;
        StartCoroutine_Auto(gameManager.RingDoorBell());
        ContinueGovernorVisit();
    }

    public virtual void ContinueGovernorVisit() {
        // Travelling becomes waiting when the governor stands on the quarters floor with target x
        // -1500. Otherwise it is sent there and will call back on arrival.
        if (governorState == GovernorState.TravelingToExecution) {
            if (currentLocation.floor == gameManager.wardensQuartersFloor
                    && targetPosition.x == -1500) {
                governorState = GovernorState.WaitingForExecution;
                StartCoroutine_Auto(
                    GovernorWaitForExecutionTimer()
                );
            } else {
                targetLocation.floor = gameManager.wardensQuartersFloor;
                targetLocation.stairs = 0;
                targetPosition.x = -1500;
                targetPosition.y = 90
                                   + (targetLocation.floor - 1)
                                   * 375;
                lastCommandPosition = targetPosition;
                GetWaypoint();
                governorWaitingForCommand = true;
            }
        } else if (governorState == GovernorState.WaitingForExecution) {
            targetLocation.floor = gameManager.wardensQuartersFloor;
            targetLocation.stairs = 0;
            targetPosition.x = -1500;
            targetPosition.y = 90
                               + (targetLocation.floor - 1) * 375;
            lastCommandPosition = targetPosition;
            GetWaypoint();
        } else if (governorState == GovernorState.Leaving) {
            // Leaving ends the visit once the target is x -750 on floor 1, and resets the event
            // timer. Otherwise it is sent there and will call back on arrival.
            if (targetLocation.floor == 1
                    && targetPosition.x == -750) {
                governorState = GovernorState.Inactive;
                gameManager.completeEventTimer = 0;
            } else {
                targetPosition = new Vector3(
                    -750, 90, -5
                );
                targetLocation.floor = 1;
                targetLocation.stairs = 0;
                lastCommandPosition = targetPosition;
                GetWaypoint();
                governorWaitingForCommand = true;
            }
        }
    }

    public virtual System.Collections.IEnumerator GovernorWaitForExecutionTimer()
    {
        // The wait is 50 seconds plus 5 per floor between the quarters and the prisoner, capped at
        // 100. Quarters on floor 5 with the prisoner on floor 1 gives 70 seconds. With no prisoner
        // to execute it is 3 seconds.
        if (gameManager.prisonerToExecute) {
            govWaitTime = 50
                          + Mathf.Abs(
                              gameManager.wardensQuartersFloor
                              - gameManager.prisonerToExecute.currentLocation.floor
                          ) * 5;
            if (!(govWaitTime <= 100))
                govWaitTime = 100;
            govWaitTime += Time.time;
            while (Time.time < govWaitTime)
                yield return null;
        } else
            yield return new WaitForSeconds(3);
        // governorWaitingForCommand is set here as well, so the next arrival in Update moves the
        // visit on.
        governorState = GovernorState.Leaving;
        governorWaitingForCommand = true;
    }

    public virtual System.Collections.IEnumerator InitializeProperties(
        GuardClass thisGuardData
    ) {
        // Current stats start at their base maximums.
        guardName = thisGuardData.guardName;
        maxMoveSpeed = thisGuardData.moveSpeedBase;
        maxHealth = thisGuardData.healthBase;
        maxStrength = thisGuardData.strengthBase;
        moveSpeed = maxMoveSpeed;
        health = maxHealth;
        strength = maxStrength;
        weapons[0] = WeaponType.Fist;
        weapons[1] = WeaponType.Baton;
        // An extra weapon fills slot 2 and becomes active. Otherwise the baton is active.
        if (thisGuardData.extraWeapon != WeaponType.None) {
            weapons[2] = thisGuardData.extraWeapon;
            activeWeapon = (WeaponType)weapons[2];
        } else
            activeWeapon = (WeaponType)weapons[1];
        ID = thisGuardData.ID;
        InitializeGuardType(GuardType.Guard);
        // Salary and role are set 0.2 seconds later.
        yield return new WaitForSeconds(0.2f);
        salary = thisGuardData.salary;
        // The salary grows 4 percent per floor upgrade and is rounded down to hundreds. Salary
        // 1000 with 3 upgrades gives 1124.86, then 11, then 1100.
        adjustedSalary = Mathf.Floor(
                             salary * Mathf.Pow(
                                 1.04f,
                                 gameManager.totalNumFloorUpgrades
                             ) / 100
                         ) * 100;
        // The role comes from matching the name against the special entries in Data. The warden
        // also starts at x -2000.
        if (guardName == data.warden.guardName) {
            StartCoroutine_Auto(MakeWarden());
            targetPosition.x = -2000;
            lastCommandPosition = targetPosition;
        } else if (guardName == data.cousin.guardName)
            StartCoroutine_Auto(MakeCousin());
        else if (guardName == data.governor.guardName || guardName == data.governator.guardName)
            StartCoroutine_Auto(MakeGovernor());
        healthBar.InitHealthBar((int)health, maxHealth);
        UnityEngine.Debug.Log(
            RuntimeServices.op_Addition(
                "Initialized properties for ", guardName
            )
        );
    }

    /// <summary>
    /// The Governor case sets only death, idle, walk and attack clips. Its search and infirmary
    /// clip names keep whatever set was loaded before.
    /// </summary>
    public virtual void InitializeGuardType(GuardType thisGuardType) {
        switch (thisGuardType) {
            case GuardType.Governor:
                animDeath = "Governor_Death";
                animIdle = "Governor_Idle";
                animWalk = "Governor_Walk";
                animAttack = "Governor_Attack";
                break;
            case GuardType.Warden:
                animDeath = "Warden_Death";
                animIdle = "Warden_Idle";
                animIdleSearch1 = "Warden_SearchIdle1";
                animIdleSearch2 = "Warden_SearchIdle2";
                animWalkNormal = "Warden_Walk";
                animWalkSearch = "Warden_SearchWalk";
                animWalk = animWalkNormal;
                animAttack = "Warden_Attack";
                animInfirmaryMount = "Warden_Infirmary_Mount";
                animInfirmaryIdle = "Warden_Infirmary_Idle";
                animInfirmaryDismount = "Warden_Infirmary_Dismount";
                break;
            case GuardType.Guard:
                animDeath = "Guard2_Death";
                animIdle = "Guard2_Idle";
                animIdleSearch1 = "Guard2_SearchIdle1";
                animIdleSearch2 = "Guard2_SearchIdle2";
                animWalkNormal = "Guard2_Walk";
                animWalkSearch = "Guard2_SearchWalk";
                animWalk = animWalkNormal;
                animAttack = "Guard2_Attack";
                animInfirmaryMount = "Guard2_Infirmary_Mount";
                animInfirmaryIdle = "Guard2_Infirmary_Idle";
                animInfirmaryDismount = "Guard2_Infirmary_Dismount";
                break;
            case GuardType.WardenKevlar:
                animDeath = "WardenKevlar_Death";
                animIdle = "WardenKevlar_Idle";
                animIdleSearch1 = "WardenKevlar_SearchIdle1";
                animIdleSearch2 = "WardenKevlar_SearchIdle2";
                animWalkNormal = "WardenKevlar_Walk";
                animWalkSearch = "WardenKevlar_SearchWalk";
                animWalk = animWalkNormal;
                animAttack = "WardenKevlar_Attack";
                animInfirmaryMount = "WardenKevlar_Infirmary_Mount";
                animInfirmaryIdle = "WardenKevlar_Infirmary_Idle";
                animInfirmaryDismount = "WardenKevlar_Infirmary_Dismount";
                break;
            case GuardType.GuardKevlar:
                animDeath = "GuardKevlar_Death";
                animIdle = "GuardKevlar_Idle";
                animIdleSearch1 = "GuardKevlar_SearchIdle1";
                animIdleSearch2 = "GuardKevlar_SearchIdle2";
                animWalkNormal = "GuardKevlar_Walk";
                animWalkSearch = "GuardKevlar_SearchWalk";
                animWalk = animWalkNormal;
                animAttack = "GuardKevlar_Attack";
                animInfirmaryMount = "GuardKevlar_Infirmary_Mount";
                animInfirmaryIdle = "GuardKevlar_Infirmary_Idle";
                animInfirmaryDismount = "GuardKevlar_Infirmary_Dismount";
                break;
        }
    }

    /// <summary>
    /// Appends one entry to each parallel GameManager list. Load reads the same index from each
    /// list, so the order of appends defines the record.
    /// </summary>
    public virtual void Save() {
        gameManager.guardData_moveSpeed.Add(moveSpeed);
        gameManager.guardData_maxMoveSpeed.Add(maxMoveSpeed);
        gameManager.guardData_health.Add(health);
        gameManager.guardData_maxHealth.Add(maxHealth);
        gameManager.guardData_maxStrength.Add(maxStrength);
        gameManager.guardData_salary.Add(salary);
        gameManager.guardData_ID.Add(ID);
        gameManager.guardData_prisonTime.Add(prisonTime);
        // The extra weapon is stored by enum name, or "None", for Enum.Parse in Load.
        if (weapons.length > 2)
            gameManager.guardData_extraWeapon.Add(
                weapons[2].ToString()
            );
        else
            gameManager.guardData_extraWeapon.Add("None");
        gameManager.guardData_positionX.Add(
            myTransform.position.x
        );
        gameManager.guardData_positionY.Add(
            myTransform.position.y
        );
        gameManager.guardData_positionZ.Add(
            myTransform.position.z
        );
        gameManager.guardData_locationFloor.Add(currentLocation.floor);
        gameManager.guardData_locationStairs.Add(currentLocation.stairs);
        gameManager.guardData_atInfirmaryBed.Add(atInfirmaryBed);
        // A guard in bed stores its bed's index in infirmaryBeds, and any other guard stores -1.
        if (atInfirmaryBed) {
            for (int i = 0; i < gameManager.infirmaryBeds.Count; i++)
                if (infirmaryBedScript
                        == gameManager.infirmaryBeds[i])
                    gameManager.guardData_station.Add(i);
        } else
            gameManager.guardData_station.Add(-1);
        gameManager.guardData_governorState.Add((int)governorState);
        gameManager.guardData_hasKevlar.Add(hasKevlar);
    }

    /// <summary>
    /// Rebuilds a guard from record index. The name comes from the text table key GUARD_NAME_ plus
    /// the ID.
    /// </summary>
    public virtual System.Collections.IEnumerator Load(int index) {
        ID = gameManager.guardData_ID[index];
        InitializeGuardType(GuardType.Guard);
        guardName = data.textManager.GetText(RuntimeServices.op_Addition("GUARD_NAME_", ID.ToString()));
        UnityEngine.Debug.Log(
            RuntimeServices.op_Addition(
                "Loading guard ", guardName
            )
        );
        moveSpeed = gameManager.guardData_moveSpeed[index];
        maxMoveSpeed = gameManager.guardData_maxMoveSpeed[index];
        health = gameManager.guardData_health[index];
        maxHealth = gameManager.guardData_maxHealth[index];
        maxStrength = gameManager.guardData_maxStrength[index];
        // Strength is not saved, so it is reset to its maximum.
        strength = maxStrength;
        salary = gameManager.guardData_salary[index];
        adjustedSalary = Mathf.Floor(
                             salary * Mathf.Pow(
                                 1.04f,
                                 gameManager.totalNumFloorUpgrades
                             ) / 100
                         ) * 100;
        // Adds the adjusted salary to the payroll, the same amount Dead later subtracts.
        gameManager.payroll = (int)(gameManager.payroll + adjustedSalary);
        prisonTime = gameManager.guardData_prisonTime[index];
        UpdatePrisonTime();
        WeaponType extraWeapon = (WeaponType)System.Enum.Parse(typeof(WeaponType), gameManager.guardData_extraWeapon[index]);
        weapons[0] = WeaponType.Fist;
        weapons[1] = WeaponType.Baton;
        if (extraWeapon != WeaponType.None) {
            weapons[2] = extraWeapon;
            activeWeapon = (WeaponType)weapons[2];
        } else
            activeWeapon = (WeaponType)weapons[1];
        // The role coroutine waits 0.2 seconds, so it runs after governorState has been restored
        // below.
        if (guardName == data.warden.guardName)
            StartCoroutine_Auto(MakeWarden());
        else if (guardName == data.cousin.guardName)
            StartCoroutine_Auto(MakeCousin());
        else if (guardName == data.governor.guardName || guardName == data.governator.guardName)
            StartCoroutine_Auto(MakeGovernor());
        Vector3 loadedPosition = myTransform.position;
        loadedPosition.x = gameManager.guardData_positionX[index];
        myTransform.position = loadedPosition;
        loadedPosition = myTransform.position;
        loadedPosition.y = gameManager.guardData_positionY[index];
        myTransform.position = loadedPosition;
        loadedPosition = myTransform.position;
        loadedPosition.z = gameManager.guardData_positionZ[index];
        myTransform.position = loadedPosition;
        currentLocation.floor = gameManager.guardData_locationFloor[
                                    index
                                ];
        currentLocation.stairs = gameManager.guardData_locationStairs[
                                     index
                                 ];
        targetPosition = myTransform.position;
        lastCommandPosition = myTransform.position;
        targetLocation = currentLocation;
        // Reported as a move from floor 1, the floor every guard starts on in Start.
        gameManager.UpdateGuardPosition(1, currentLocation.floor);
        atInfirmaryBed = gameManager.guardData_atInfirmaryBed[index];
        // Puts the guard back into its saved bed, then sets the post beside that bed.
        if (atInfirmaryBed) {
            DropGuardOffAtInfirmaryBed(gameManager
                                       .infirmaryBeds[gameManager
                                                      .guardData_station[
                                                          index
                                                      ]].gameObject.transform);
            lastCommandPosition.x = infirmaryBed.position.x - 175
                                    + UnityEngine.Random.Range(20, 20);
            lastCommandPosition.y = 90 + (currentLocation.floor - 1) * 375;
            lastCommandPosition.z = zPosition;
        }
        governorState = (GovernorState)
                        gameManager.guardData_governorState[
                            index
                        ];
        UnityEngine.Debug.Log(
            RuntimeServices.op_Addition(
                "Done loading properties for guard index ",
                index
            )
        );
        // Kevlar is applied after 0.5 seconds, later than the role's 0.2 second animation change,
        // so the kevlar clips are the ones that remain.
        yield return new WaitForSeconds(0.5f);
        if (gameManager.guardData_hasKevlar[index])
            GiveKevlar(true);
        healthBar.InitHealthBar((int)health, maxHealth);
    }
}
