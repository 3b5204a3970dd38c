/*
 * Runs an inspector character who tours randomly chosen upper floors and then walks back to a
 * ground-floor exit at x -750, and who can be hurt, stunned, scared into fleeing or killed. Update
 * moves it each frame. When the target floor or stairs differ from the current ones, it steps
 * along waypoints that Waypoints.GetNext hands out one at a time through GetWaypoint. Otherwise it
 * slides horizontally to targetPosition. BeginInspection must be called to leave the Inactive
 * state, and outcomes are reported to GameManager. Save and Load share a flat layout in
 * GameManager's inspector lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inspector : MonoBehaviour {
    
    private GameManager gameManager;
    private Transform myTransform;
    private Vector3 targetPosition;
    public Location currentLocation;
    private Location targetLocation;
    private bool usingWaypoint;
    private Waypoints waypoints;
    private Location nextLocation;
    private GameObject targetObject;
    private Guard targetGuard;
    private Prisoner targetPrisoner;
    private float maxMoveSpeed;
    private float moveSpeed;
    public float maxHealth;
    public float health;
    private HealthBar healthBar;
    public State state;
    /// <summary>
    /// Floor numbers to inspect in order; floorIndex points at the one currently being toured.
    /// </summary>
    public List<int> floors = new List<int>();
    public int floorIndex;
    /// <summary>
    /// Counts arrivals at targetPosition on the current floor: 1 and 2 pick the next spot, 3 moves
    /// on to the next floor or the exit.
    /// </summary>
    private int checkpointsReached;
    /// <summary>
    /// Movement pauses until Time.time reaches this, giving a 5-second stop at each checkpoint.
    /// </summary>
    private float checkpointTimer;
    public bool passedInspection;
    public bool dead;
    /// <summary>
    /// While Time.time is below this, Update skips movement and plays the hurt clip instead.
    /// </summary>
    private float stunTimer;
    /// <summary>
    /// Cooldown for the wolf whistle so it plays at most once every 20 seconds.
    /// </summary>
    private float whistleTimer;
    private tk2dSprite sprite;
    private tk2dSpriteAnimator anim;
    private string animIdle1 = "Inspector_Idle1";
    private string animIdle2 = "Inspector_Idle2";
    private string animWalk = "Inspector_Walk";
    private string animHurt = "Inspector_Hurt";
    private string animDeath = "Inspector_Death";
    
    #region Sound
    
    /// <summary>
    /// Indexed by the inspector ID chosen in InitializeProperties, so the order of the four loads
    /// below matters.
    /// </summary>
    private List<Material> myMaterial = new List<Material>();
    private AudioClip wolfWhistleSound;
    private AudioClip pain1Sound;
    private AudioClip pain2Sound;
    private AudioClip death1Sound;
    
    #endregion
    
    public IEnumerator Start () {
        gameManager = (GameManager) GameObject.Find("GameManager").GetComponent(typeof(GameManager));
        waypoints = (Waypoints) GameObject.Find("Waypoint Container").GetComponent(typeof(Waypoints));
        sprite = (tk2dSprite) GetComponent(typeof(tk2dSprite));
        anim = (tk2dSpriteAnimator) GetComponent(typeof(tk2dSpriteAnimator));
        healthBar = (HealthBar) GetComponent(typeof(HealthBar));
        
        #region Sound
        
        wolfWhistleSound = (AudioClip) Resources.Load("Audio/wolfwhistle");
        pain1Sound = (AudioClip) Resources.Load("Audio/female_pain1");
        pain2Sound = (AudioClip) Resources.Load("Audio/female_pain2");
        death1Sound = (AudioClip) Resources.Load("Audio/female_death1");
        myMaterial.Add(Resources.Load("Textures/atlas0 material extrachar") as Material);
        myMaterial.Add(Resources.Load("Textures/atlas0 material inspector2") as Material);
        myMaterial.Add(Resources.Load("Textures/atlas0 material inspector3") as Material);
        myMaterial.Add(Resources.Load("Textures/atlas0 material inspector4") as Material);
        
        #endregion
        
        myTransform = transform;
        
        // Starts on floor 1 off the stairs with target equal to current, so GetWaypoint would
        // report no route until a tour is set.
        currentLocation.floor = 1;
        currentLocation.stairs = 0;
        targetLocation = currentLocation;
        targetPosition = myTransform.position;
        state = State.Inactive;
        
        // The short delay runs property setup a moment after the other components' own start-up.
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(InitializeProperties());
        
        yield return new WaitForSeconds(3);
        
        // Audio is unmuted only after three more seconds.
        audio.mute = false;
    }
    
    /// <summary>
    /// Picks one of four variants: the first four inspectors follow the kill count (0 to 3), later
    /// ones are random, since Random.Range(0, 4) returns 0 to 3. Each step up adds 25 max health,
    /// from 25 to 100.
    /// </summary>
    public IEnumerator InitializeProperties () {
        int thisID;
        if (gameManager.numInspectorsKilled > 3)
            thisID = Random.Range(0, 4);
        else
            thisID = gameManager.numInspectorsKilled;
        
        switch (thisID) {
            case 0:
                maxHealth = 25;
                renderer.material = myMaterial[0];
                break;
            case 1:
                maxHealth = 50;
                renderer.material = myMaterial[1];
                break;
            case 2:
                maxHealth = 75;
                renderer.material = myMaterial[2];
                break;
            case 3:
                maxHealth = 100;
                renderer.material = myMaterial[3];
                break;
        }
        
        health = maxHealth;
        maxMoveSpeed = 130;
        // Normal touring speed is 80% of the maximum, so 130 * 0.8 = 104 units per second; fleeing
        // uses the full 130.
        moveSpeed = maxMoveSpeed * 0.8f;
        
        // The health bar is initialised half a second later than the health value itself.
        yield return new WaitForSeconds(0.5f);
        
        healthBar.InitHealthBar((int) health, maxHealth);
    }
    
    public void Update () {
        if (!dead) {
            // Moves only while touring or fleeing, not stunned, and past any checkpoint pause.
            if (state != State.Inactive && state != State.WaitingToComplete && Time.time > stunTimer && Time.time >= checkpointTimer) {
                if (usingWaypoint) {
                    if (myTransform.position.x < nextLocation.waypoint.x && !sprite.FlipX)
                        sprite.FlipX = true;
                    else if (myTransform.position.x > nextLocation.waypoint.x && sprite.FlipX)
                        sprite.FlipX = false;
                    
                    // Vector3 equality works here because GetWaypoint copied the current z into
                    // the waypoint, so MoveTowards can land on it exactly.
                    if (myTransform.position != nextLocation.waypoint) {
                        myTransform.position = Vector3.MoveTowards(myTransform.position, nextLocation.waypoint, moveSpeed * Time.deltaTime);
                        if (anim.CurrentClip != anim.GetClipByName(animWalk))
                            PlayAnim(animWalk);
                    }
                    if (myTransform.position == nextLocation.waypoint) {
                        currentLocation = nextLocation;
                        
                        // Stairs values 1 and 2 put the sprite at depth -85; any other location
                        // uses -5.
                        if (currentLocation.stairs == 1 || currentLocation.stairs == 2) {
                            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -85);    
                        }
                        else {
                            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -5);
                        }
                        // Asks for the next waypoint. Once current and target floor and stairs
                        // match, this clears usingWaypoint and the horizontal branch takes over.
                        GetWaypoint();
                    }
                }
                else {
                    if (myTransform.position.x < targetPosition.x && !sprite.FlipX)
                        sprite.FlipX = true;
                    else if (myTransform.position.x > targetPosition.x && sprite.FlipX)
                        sprite.FlipX = false;
                    
                    if (myTransform.position != targetPosition) {
                        myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
                        if (anim.CurrentClip != anim.GetClipByName(animWalk))
                            PlayAnim(animWalk);
                    }
                    else {
                        // Reached a checkpoint or the exit; arrival number 4 happens only at the
                        // exit and plays no idle clip.
                        checkpointsReached++;
                        switch (checkpointsReached) {
                            case 1:
                            case 3:
                                PlayAnim(animIdle1, 0, true);
                                break;
                            case 2:
                                PlayAnim(animIdle2, 0, true);
                                break;
                        }
                            
                        // Exact match with the exit x ends the visit: the inspector goes Inactive
                        // and the game manager's completion timer is reset.
                        if (myTransform.position.x == -750) {
                            state = State.Inactive;
                            gameManager.completeEventTimer = 0;
                        }
                        else if (checkpointsReached < 3) {
                            // Checkpoints move rightward: the first after x -1900 is an integer
                            // from -1800 to -1501, the second from -1400 to -1101.
                            switch (checkpointsReached) {
                                case 1:
                                    targetPosition.x = Random.Range(-1800, -1500);
                                    break;
                                case 2:
                                    targetPosition.x = Random.Range(-1400, -1100);
                                    break;
                            }
                            checkpointTimer = Time.time + 5;
                            
                            // Whistles with 30% odds, only when the current floor holds prisoners
                            // and the cooldown has run out.
                            if (Time.time > whistleTimer && gameManager.floor[currentLocation.floor].numPrisoners > 0 && Random.Range(0f, 1f) > 0.7f) {
                                Debug.Log("Whistle sound...");
                                audio.PlayOneShot(wolfWhistleSound);
                                whistleTimer = Time.time + 20;
                            }
                        }
                        else {
                            // After three checkpoints, go to the next listed floor; for floor 3
                            // the entry y is 90 + 2 * 375 = 840.
                            if (floorIndex < floors.Count - 1) {
                                floorIndex++;
                                checkpointsReached = 0;    
                                targetLocation.floor = floors[floorIndex];
                                targetLocation.stairs = 0;
                                targetPosition.x = -1900;
                                targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);    
                                GetWaypoint();
                                checkpointTimer = Time.time + 5;
                            }
                            else {
                                targetPosition = new Vector3(-750, 90, -5);
                                targetLocation.floor = 1;
                                targetLocation.stairs = 0;
                                GetWaypoint();
                                checkpointTimer = Time.time + 5;
                            }
                        }
                    }
                }
            }
            else if (Time.time < stunTimer) {
                if (anim.CurrentClip != anim.GetClipByName(animHurt))
                    PlayAnim(animHurt);
            }
        }
    }
    
    /// <summary>
    /// Passing -1 makes the three-argument overload start at a random frame.
    /// </summary>
    public void PlayAnim (string thisAnim) {
        PlayAnim(thisAnim, -1, false);
    }
    
    public void PlayAnim (string thisAnim, int frameIndex) {
        PlayAnim(thisAnim, frameIndex, false);
    }
    
    /// <summary>
    /// Restarts only when the clip differs, unless forcePlay is true. Frame -1 is replaced by a
    /// random 0 to 9. The walk clip's rate follows speed: 104 * 0.05 = 5.2 fps while touring, 6.5
    /// while fleeing.
    /// </summary>
    public void PlayAnim (string thisAnim, int frameIndex, bool forcePlay) {
        if (anim.CurrentClip != anim.GetClipByName(thisAnim) || forcePlay) {
            if (frameIndex == -1)
                frameIndex = Random.Range(0, 10);
                
            if (thisAnim != animWalk)
                anim.ClipFps = tk2dSpriteAnimator.DefaultFps;
            else
                anim.ClipFps = moveSpeed * 0.05f;
            
            anim.PlayFromFrame(thisAnim, frameIndex);
        }
    }
    
    /// <summary>
    /// Resets the inspector for a fresh tour. It visits one or two floors, since Random.Range(1, 3)
    /// returns 1 or 2. Each floor is drawn from 2 to numFloors, and repeats are possible. The tour
    /// begins at x -1900 on the first floor. The coroutine runs synchronously up to its first
    /// yield, so health is refilled before this method returns.
    /// </summary>
    public void BeginInspection () {
        StartCoroutine(InitializeProperties());
        state = State.Inspecting;
        checkpointsReached = 0;
        passedInspection = true;
        dead = false;
        
        floorIndex = 0;
        floors.Clear();
        int numToVisit = Random.Range(1, 3);
        for (int i = 0; i < numToVisit; i++) {
            int thisFloor = Random.Range(2, gameManager.numFloors + 1);
            floors.Add(thisFloor);
        }
        
        targetLocation.floor = floors[floorIndex];
        targetLocation.stairs = 0;
        targetPosition.x = -1900;
        targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);
        GetWaypoint();
        StartCoroutine(gameManager.RingDoorBell());
    }
    
    /// <summary>
    /// Only an inspector who is still inspecting can be scared; after a one-second pause it runs to
    /// the exit at full speed and fails the inspection.
    /// </summary>
    public virtual IEnumerator HostileNotify () {
        if (state == State.Inspecting) {
            state = State.Fleeing;
            
            yield return new WaitForSeconds(1);
            moveSpeed = maxMoveSpeed;
            targetPosition = new Vector3(-750, 90, -5);
            targetLocation.floor = 1;
            targetLocation.stairs = 0;
            GetWaypoint();
            
            passedInspection = false;
        }
    }
    
    /// <summary>
    /// Returns false once health reaches zero, so callers can tell a kill from a hit. A pain clip
    /// starts only if the audio source is idle. Each hit has a 65% chance of a one-second stun and
    /// counts toward the milestone damage tally.
    /// </summary>
    public bool TakeDamage(float damage, WeaponType weapon) {
        #region Sound
        
        if (Random.value > 0.5f)
            audio.clip = pain1Sound;
        else
            audio.clip = pain2Sound;
        if (!audio.isPlaying)
            audio.Play();
        
        #endregion
        
        UpdateHealth(-damage);
        gameManager.numDamageThisMilestone += 1;
        
        if (Random.Range(0f, 1f) < 0.65f)
            stunTimer = Time.time + 1;
        
        if (health <= 0) {
            // The dead flag keeps repeated lethal hits from starting Dead more than once.
            if (!dead)
                StartCoroutine(Dead());
            
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// Charges the death cost and counts the death at once. After the 3.5-second death clip it
    /// hides the sprite and parks the inspector at the exit on floor 1 with waypoints off. Then it
    /// waits in WaitingToComplete while the game manager's CompleteEvent runs.
    /// </summary>
    public IEnumerator Dead () {
        Debug.Log("Killing the inspector...");
        
        // Set before any yield so TakeDamage sees it on the very next hit.
        dead = true;
        gameManager.numDeathsThisMilestone += 1;
        gameManager.UpdateMoney(-gameManager.deathCost);
        passedInspection = false;
        
        #region Sound
        
        audio.PlayOneShot (death1Sound);
        
        #endregion
        
        // Mirrors the sprite's current facing before the death clip plays.
        if (!sprite.FlipX)
            sprite.FlipX = true;
        else
            sprite.FlipX = false;
        
        PlayAnim(animDeath, 0, true);
        
        yield return new WaitForSeconds(3.5f);
        
        renderer.enabled = false;
        state = State.WaitingToComplete;
        myTransform.position = new Vector3(-750, 90, -5);
        targetPosition = myTransform.position;
        currentLocation.floor = 1;
        currentLocation.stairs = 0;
        targetLocation = currentLocation;
        usingWaypoint = false;
        StartCoroutine(gameManager.CompleteEvent());
    }
    
    /// <summary>
    /// Adds delta and clamps the result to 0 through maxHealth; for example, 20 health taking 30
    /// damage ends at 0.
    /// </summary>
    public void UpdateHealth (float delta) {
        health += delta;
        if (health >= maxHealth)
            health = maxHealth;
        else if (health < 0)
            health = 0;
        
        healthBar.UpdateHealthBar((int) health, maxHealth);
    }
    
    /// <summary>
    /// A route is needed when the floor or the stairs differ. Only the next hop is fetched; Update
    /// calls this again on each arrival.
    /// </summary>
    public void GetWaypoint () {
        if (currentLocation.floor != targetLocation.floor || currentLocation.stairs != targetLocation.stairs) {
            nextLocation = waypoints.GetNext(currentLocation, targetLocation);
            // Keeps the sprite's current depth so the exact position comparison in Update can
            // succeed.
            nextLocation.waypoint.z = myTransform.position.z;
            usingWaypoint = true;
        }
        else
            usingWaypoint = false;
    }
    
    #region Save and Load
    
    /// <summary>
    /// Appends ints as state, floor, stairs and floorIndex, followed by every floor in the list,
    /// then floats as x, y and health. Load reads these from index 0, so the lists must hold only
    /// this inspector's data.
    /// </summary>
    public void Save () {
        gameManager.inspectorIntData.Add((int) state);
        gameManager.inspectorIntData.Add(currentLocation.floor);
        gameManager.inspectorIntData.Add(currentLocation.stairs);
        gameManager.inspectorIntData.Add(floorIndex);
        for (int i = 0; i < floors.Count; i++)
            gameManager.inspectorIntData.Add(floors[i]);    
        
        gameManager.inspectorFloatData.Add(myTransform.position.x);
        gameManager.inspectorFloatData.Add(myTransform.position.y);
        gameManager.inspectorFloatData.Add(health);
        
        Debug.Log("Saved inspector...");
    }
    
    public void Load () {
        // Every int after index 3 is treated as a floor entry and appended to floors.
        state = (State) gameManager.inspectorIntData[0];
        currentLocation.floor = gameManager.inspectorIntData[1];
        currentLocation.stairs = gameManager.inspectorIntData[2];
        floorIndex = gameManager.inspectorIntData[3];
        for (int i = 4; i < gameManager.inspectorIntData.Count; i++)
            floors.Add(gameManager.inspectorIntData[i]);
        
        // Restores only x and y; z keeps its current value.
        myTransform.position = new Vector3(gameManager.inspectorFloatData[0], gameManager.inspectorFloatData[1], myTransform.position.z);
        health = gameManager.inspectorFloatData[2];
        
        // maxHealth is not part of the saved data, so the bar uses whatever value it holds now.
        healthBar.InitHealthBar((int) health, maxHealth);
        if (state == State.Fleeing)
            moveSpeed = maxMoveSpeed;
        else
            moveSpeed = maxMoveSpeed * 0.8f;
        
        // A saved death skips the walk and resumes waiting for the event to complete.
        if (state == State.WaitingToComplete) {
            passedInspection = false;
            dead = true;
            StartCoroutine(gameManager.CompleteEvent());
        }
        else if (state == State.Fleeing || floorIndex == floors.Count - 1) {
            targetPosition = new Vector3(-750, 90, -5);
            targetLocation.floor = 1;
            targetLocation.stairs = 0;
            GetWaypoint();
            
            passedInspection = state != State.Fleeing;
        }
        else {
            targetLocation.floor = floors[floorIndex];
            targetLocation.stairs = 0;
            targetPosition.x = -1900;
            targetPosition.y = 90 + ((targetLocation.floor - 1) * 375);
            GetWaypoint();
            passedInspection = true;
        }
        
        Debug.Log("Loaded inspector...");
    }
    
    #endregion
}
