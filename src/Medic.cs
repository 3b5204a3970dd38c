/*
 * Runs a medic that, while not fired, rescans every five seconds for the most injured prisoner or
 * guard within three floors of its assigned infirmary bed who is not already claimed. It claims
 * that patient on the GameManager's shared patient lists, follows it between floors, and heals it
 * every two seconds while close, charging money for each heal. When nobody needs healing it walks
 * to a spot beside its bed, and releasing a patient removes it from the shared list so other
 * medics can claim it. Each frame it moves either toward the next hop from Waypoints, when floor
 * or stairs differ, or straight toward targetPosition. GetInfirmaryBed must be called before the
 * first scan, because the scan, the return trip and the heal multiplier all read the bed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Medic : MonoBehaviour 
{
	private GameManager gameManager;
	private Transform myTransform;
	private Vector3 targetPosition;
	private Location currentLocation;
	private Location targetLocation;
	private bool usingWaypoint;
	private Waypoints waypoints;
	private Location nextLocation;

	private Transform infirmaryBed;
	private InfirmaryBed infirmaryBedScript;

	private float moveSpeed;
	private float defaultMoveSpeed;
	private float healthGain = 3f;
	private float prisonerHealthGain = 3f;
	private float healCost = 60f;
	private bool followingTarget;
	
	private float healthRatio;
	private float lowestHealthRatio;
	private float newTargetTimer = 1f;
	private float healTimer;
	
	public bool fired;
	
	private bool patientOnList;

	private Transform target;
	private Guard targetGuard;
	private Prisoner targetPrisoner;
	
	private float healthGainMultiplier = 1f;
	
	private tk2dSprite sprite;
	private tk2dSpriteAnimator anim;
	string animIdle = "Medic_Idle";
	string animIdleNormal = "Medic_Idle";
	string animIdleHeal = "Medic_HealIdle";
	string animWalk = "Medic_Walk";
	string animWalkNormal = "Medic_Walk";
	string animWalkHeal = "Medic_HealWalk";

	private int nextHeart;
	private Transform[] heartPool = new Transform[5];
	private Floaty[] heartScriptPool = new Floaty[5];

	IEnumerator Start () 
	{
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		waypoints = (Waypoints)GameObject.Find("Waypoint Container").GetComponent(typeof(Waypoints));
		sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
		anim = (tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator));
		
		myTransform = transform;
		// The integer overload of Random.Range excludes its upper bound, so the speed lies between
		// 70 and 129.
		defaultMoveSpeed = 100f + Random.Range(-30, 30);
		moveSpeed = defaultMoveSpeed;
		currentLocation.floor = 1;
		currentLocation.stairs = 0;
		targetLocation = currentLocation;
		targetPosition = myTransform.position;
		
		for(int i=0; i < heartPool.Length; i++)
		{
			// Five hearts are created once and reused round-robin by SpawnHeartFloaty.
			GameObject newObj = (GameObject)Instantiate(Resources.Load("Prefabs/Heart Floaty"), new Vector3(0,0,0), myTransform.rotation);
			heartPool[i] = newObj.transform;
			heartScriptPool[i] = (Floaty)heartPool[i].gameObject.GetComponent(typeof(Floaty));
		}
		
		yield return new WaitForSeconds(0.2f);
		// The first scan comes 1 to 2 seconds after the 0.2 second wait.
		newTargetTimer = Time.time + Random.Range(1f, 2f);
		PlayAnim(animIdle, -1, true);
	}
	
	void Update ()
	{
		// Select a new target every interval
		if(followingTarget == false && Time.time > newTargetTimer && !fired)
		{			
			// Starting at 1 means only patients below full health can be picked, and each later
			// candidate must be strictly more injured.
			lowestHealthRatio = 1f;
			moveSpeed = defaultMoveSpeed;

			// Scan for prisoners that need healing
			for(int i=0; i < gameManager.prisonerList.Count; i++) 
			{
				// Only patients within three floors of the bed are considered; a bed on floor 2
				// covers floors up to 5.
				if(Mathf.Abs(gameManager.prisonerList[i].currentLocation.floor - infirmaryBedScript.floor) <= 3)
				{
					healthRatio = gameManager.prisonerList[i].health / gameManager.prisonerList[i].maxHealth;
					if(healthRatio < lowestHealthRatio && !gameManager.prisonerList[i].isHostile && !gameManager.prisonerList[i].atInfirmaryBed)
					{
						patientOnList = false;			
						// A patient already on the shared list belongs to another medic and is
						// skipped.
						for(int j=0; j < gameManager.prisonerPatientList.Count; j++) if(gameManager.prisonerList[i] == gameManager.prisonerPatientList[j]) patientOnList = true;
	
						if(!patientOnList)
						{
							target = gameManager.prisonerList[i].gameObject.transform;
							targetPrisoner = gameManager.prisonerList[i];
							lowestHealthRatio = healthRatio;
							followingTarget = true;
						}	
					}
				}
			}
			
			// Scan for guards that need healing
			for(int i=0; i < gameManager.guardList.Count; i++) 
			{
				// The guard scan continues from the lowest prisoner ratio, so a guard replaces a
				// chosen prisoner only if it is strictly more injured; the tag check below decides
				// which kind is followed.
				if(Mathf.Abs(gameManager.guardList[i].currentLocation.floor - infirmaryBedScript.floor) <= 3)
				{
					healthRatio = gameManager.guardList[i].health / gameManager.guardList[i].maxHealth;
					if(healthRatio < lowestHealthRatio && !gameManager.guardList[i].atInfirmaryBed)
					{
						patientOnList = false;			
						for(int j=0; j < gameManager.guardPatientList.Count; j++) if(gameManager.guardList[i] == gameManager.guardPatientList[j]) patientOnList = true;
	
						if(!patientOnList)
						{
							target = gameManager.guardList[i].gameObject.transform;
							targetGuard = gameManager.guardList[i];
							lowestHealthRatio = healthRatio;
							followingTarget = true;
						}	
					}
				}
			}
			
			// Nobody qualified, so the medic heads back to its bed.
			if(!followingTarget) ReturnToInfirmaryBed();
			else 
			{
				if(target.tag == "Prisoner") 
				{
					gameManager.prisonerPatientList.Add(targetPrisoner);
					// Called after followingTarget and targetPrisoner are set, because
					// UpdateHealthGainMultiplier does nothing without them.
					UpdateHealthGainMultiplier();
				}
				else gameManager.guardPatientList.Add(targetGuard);
			}

			// The next scan can only happen after this medic has dropped its current patient.
			newTargetTimer = Time.time + 5f;		
		}
		
		// Keep track of target position
		if(followingTarget == true && target)
		{
			if(target.tag == "Prisoner") 
			{
				targetLocation.floor = targetPrisoner.currentLocation.floor; 
				targetLocation.stairs = targetPrisoner.currentLocation.stairs; 
				
				// A prisoner in a cell is approached at a point 75 units left of the cell instead
				// of at the prisoner's own x.
				if(targetPrisoner.inCell) targetPosition.x = targetPrisoner.cell.position.x - 75;
				else targetPosition.x = target.position.x;
				
				// Off the stairs, y snaps to the floor's walking height: floor 3 gives 90 + 2 *
				// 375 = 840. On stairs the target's own y is used.
				if(targetPrisoner.currentLocation.stairs == 0) targetPosition.y = 90 + (targetPrisoner.currentLocation.floor - 1) * 375;
				else targetPosition.y = target.position.y;
				
				GetWaypoint();
				
				// Heal prisoner
				if(Time.time > healTimer)
				{	
					// Heals only on the same floor and stairs segment and within 130 units in x.
					// The timer is reset either way, so range is checked again every two seconds.
					if(currentLocation.floor == targetPrisoner.currentLocation.floor && currentLocation.stairs == targetPrisoner.currentLocation.stairs && Mathf.Abs(myTransform.position.x - targetPosition.x) <= 130)
					{
						animIdle = animIdleHeal;
						animWalk = animWalkHeal;
						
						// prisonerHealthGain includes the floor multiplier from
						// UpdateHealthGainMultiplier, while guards receive the flat healthGain.
						targetPrisoner.UpdateHealth(prisonerHealthGain);
						SpawnHeartFloaty();
						gameManager.UpdateMoney(-healCost);
						gameManager.numHealsThisMilestone++;
					}
					else
					{
						animIdle = animIdleNormal;
						animWalk = animWalkNormal;
					}
					
					healTimer = Time.time + 2f;
				}
				
				// Release from patient list, return to infirmary
				if(targetPrisoner.isHostile || targetPrisoner.health == targetPrisoner.maxHealth || Mathf.Abs(targetPrisoner.currentLocation.floor - infirmaryBedScript.floor) > 3)
				{
					// Stopping in place and clearing the claim frees the patient for any medic and
					// lets the next scan run.
					followingTarget = false;
					targetLocation = currentLocation;
					targetPosition = myTransform.position;
					usingWaypoint = false;
					
					RemoveTargetFromPatientList();
				}
			}
			else if(target.tag == "Guard") 
			{
				targetLocation.floor = targetGuard.currentLocation.floor;
				targetLocation.stairs = targetGuard.currentLocation.stairs; 
				targetPosition.x = target.position.x;
				if(targetGuard.currentLocation.stairs == 0) targetPosition.y = 90 + (targetGuard.currentLocation.floor - 1) * 375;
				else targetPosition.y = target.position.y;
							
				GetWaypoint();
				
				// Heal guard
				if(Time.time > healTimer)
				{	
					if(currentLocation.floor == targetGuard.currentLocation.floor && currentLocation.stairs == targetGuard.currentLocation.stairs && Mathf.Abs(myTransform.position.x - targetPosition.x) <= 130)
					{
						animIdle = animIdleHeal;
						animWalk = animWalkHeal;
						
						targetGuard.UpdateHealth(healthGain);
						SpawnHeartFloaty();
						gameManager.UpdateMoney(-healCost);
						gameManager.numHealsThisMilestone++;
					}
					else
					{
						animIdle = animIdleNormal;
						animWalk = animWalkNormal;
					}
					
					healTimer = Time.time + 2f;
				}
				
				// Release from patient list, return to infirmary
				if(targetGuard.health == targetGuard.maxHealth || Mathf.Abs(targetGuard.currentLocation.floor - infirmaryBedScript.floor) > 3)
				{
					followingTarget = false;
					targetLocation = currentLocation;
					targetPosition = myTransform.position;
					usingWaypoint = false;
					
					RemoveTargetFromPatientList();
				}
			}
		}
		else
		{
			// Reached when not following, or when the target's object has been destroyed, which
			// makes the Unity null check on target fail.
			animIdle = animIdleNormal;
			animWalk = animWalkNormal;
			
			// Release from patient list, return to infirmary
			if(followingTarget)
			{				
				followingTarget = false;
				targetLocation = currentLocation;
				targetPosition = myTransform.position;
				usingWaypoint = false;
				
				RemoveTargetFromPatientList();
			}
		}
		
		// Waypoint movement		
		if(usingWaypoint == true)
		{		
			// FlipX is set when the destination lies to the right.
			if(myTransform.position.x < nextLocation.waypoint.x && sprite.FlipX == false) sprite.FlipX = true;
			else if(myTransform.position.x > nextLocation.waypoint.x && sprite.FlipX == true) sprite.FlipX = false;
			
			// If not at waypoint lerp there with moveSpeed
			if(myTransform.position != nextLocation.waypoint)
			{
				moveSpeed = defaultMoveSpeed;
				
				// MoveTowards never overshoots, so the exact equality check below is eventually
				// met.
				myTransform.position = Vector3.MoveTowards(myTransform.position, nextLocation.waypoint, moveSpeed * Time.deltaTime);
				if(anim.CurrentClip != anim.GetClipByName(animWalk)) PlayAnim(animWalk);
			}
			
			// Else stop lerping, set Z right, and get the next waypoint if target still needs moving
			if(myTransform.position == nextLocation.waypoint)
			{	
				// Arriving adopts the waypoint's location. Stairs sections 1 and 2 use depth -85
				// and everything else uses -5, and GetWaypoint then picks another hop or switches
				// to direct movement.
				currentLocation = nextLocation;
			
				if(currentLocation.stairs == 1 || currentLocation.stairs == 2) myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -85);
				else myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -5);
				
				GetWaypoint();
			}
		}
		// If NOT using waypoints
		else 
		{
			if(myTransform.position.x < targetPosition.x && sprite.FlipX == false) sprite.FlipX = true;
			else if(myTransform.position.x > targetPosition.x && sprite.FlipX == true) sprite.FlipX = false;
			
			// Follow target at a distance
			if(followingTarget == true)
			{
				// The medic closes in only while farther than 120 units, so it trails the patient
				// rather than overlapping it.
				if(Mathf.Abs(myTransform.position.x - targetPosition.x) > 120)
				{
					moveSpeed = defaultMoveSpeed;
					myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
					if(anim.CurrentClip != anim.GetClipByName(animWalk)) PlayAnim(animWalk);
				}
				else 
				{
					if(target.tag == "Prisoner")
					{
						// Switches to idle if the prisoner is in a cell, has stopped at its own
						// destination, or is within 115 units.
						if(targetPrisoner.inCell || (targetPrisoner.myTransform.position.x == targetPrisoner.targetPosition.x || Mathf.Abs(myTransform.position.x - targetPosition.x) < 115)) PlayAnim(animIdle);
					}
					else if(target.tag == "Guard") if(targetGuard.myTransform.position.x == targetGuard.targetPosition.x || Mathf.Abs(myTransform.position.x - targetPosition.x) < 115) PlayAnim(animIdle);
					
					// Keep speed less than target to avoid 'bouncing' effect
					if(Mathf.Abs(myTransform.position.x - targetPosition.x) < 125)
					{
						// Example: a target moving at 90 caps the medic at 70. The cap lasts until
						// the gap exceeds 120 again, where defaultMoveSpeed is restored.
						if(target.tag == "Prisoner" && moveSpeed > targetPrisoner.moveSpeed - 20) moveSpeed = targetPrisoner.moveSpeed - 20;
						else if(target.tag == "Guard" && moveSpeed > targetGuard.moveSpeed - 20) moveSpeed = targetGuard.moveSpeed - 20;
					}			
				}
			}
			else
			{				
				if(myTransform.position != targetPosition)
				{
					moveSpeed = defaultMoveSpeed;
					myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, moveSpeed * Time.deltaTime);
					if(anim.CurrentClip != anim.GetClipByName(animWalk)) PlayAnim(animWalk);
				}
				else if(anim.CurrentClip != anim.GetClipByName(animIdle)) PlayAnim(animIdle);
			}
		}
	}
	
	public void PlayAnim (string thisAnim)
	{
		PlayAnim (thisAnim, -1, false);
	}
	
	public void PlayAnim (string thisAnim, int frameIndex)
	{
		PlayAnim(thisAnim, frameIndex, false);
	}
	
	public void PlayAnim (string thisAnim, int frameIndex, bool forcePlay)
	{
		// Restarts a clip only if a different clip is playing, unless forcePlay is set.
		if(anim.CurrentClip != anim.GetClipByName(thisAnim) || forcePlay)
		{
			// A frame index of -1 starts at a random frame from 0 to 9.
			if(frameIndex == -1) frameIndex = Random.Range(0, 10);
			
			// Walk playback scales with speed: a speed of 100 gives 5 fps. The comparison uses the
			// current animWalk, which may be the healing walk.
			if(thisAnim != animWalk) anim.ClipFps = tk2dSpriteAnimator.DefaultFps;
			else anim.ClipFps = moveSpeed * 0.05f;
			
			anim.PlayFromFrame(thisAnim, frameIndex);
		}
	}	
	
	public void GetInfirmaryBed (InfirmaryBed thisBed)
	{
		// Must run before Update's scan, ReturnToInfirmaryBed or PutMedicAtInfirmaryBed, since all
		// of them read the bed.
		infirmaryBedScript = thisBed;
		infirmaryBed = thisBed.gameObject.transform;
	}
	
	public void ReturnToInfirmaryBed ()
	{
		// Clears the target references, so the claim must already have been released before this
		// is called.
		followingTarget = false;
		target = null;
		targetGuard = null;
		targetPrisoner = null;
		
		targetLocation.floor = infirmaryBedScript.floor;
		targetLocation.stairs = 0;
		
		// The resting spot is 200 units left of the bed, at floor height.
		targetPosition.x = infirmaryBed.position.x - 200;
		targetPosition.y = 90 + (targetLocation.floor-1) * 375 ;
		
		GetWaypoint();
	}
	
	public void PutMedicAtInfirmaryBed ()
	{
		// Update current & target location
		currentLocation.floor = infirmaryBedScript.floor;
		// Teleports the medic to its resting spot on the bed's floor with no walk, and sets the
		// target to where it now stands.
		targetLocation.floor = infirmaryBedScript.floor;
		targetLocation.stairs = 0;
		
		// Move to floor and x position
		myTransform.position = new Vector3(myTransform.position.x, 90 + (currentLocation.floor-1) * 375, myTransform.position.z);
		myTransform.position = new Vector3(infirmaryBed.position.x - 200, myTransform.position.y, myTransform.position.z);
		targetPosition = myTransform.position;
		
		usingWaypoint = false;
	}
	
	public void FireMedic ()
	{
		// Setting fired stops Update from scanning for patients.
		fired = true;
		gameManager.medicsForHire.Add(this);
		// The patient this medic was claiming goes back to the others.
		RemoveTargetFromPatientList();
		
		// Follow default target behavior
		followingTarget = false;
		target = null;
		targetGuard = null;
		targetPrisoner = null;
		
		targetLocation.floor = 1;
		targetLocation.stairs = 0;
		targetPosition = new Vector3(-750f, 90f, -5);
		// The medic walks to x -750 on floor 1, routing through waypoints if it is on another
		// floor.
		GetWaypoint();
	}
	
	public void RemoveTargetFromPatientList ()
	{
		// With a target, only that patient's entries are removed, by reference, from the list that
		// matches its tag.
		if(target)
		{
			if(target.tag == "Prisoner") 
			{
				for(int i=0; i < gameManager.prisonerPatientList.Count; i++)
				{
					if(gameManager.prisonerPatientList[i] == targetPrisoner)  gameManager.prisonerPatientList.RemoveAt(i);
				}
			}
			else 
			{
				for(int i=0; i < gameManager.guardPatientList.Count; i++)
				{
					if(gameManager.guardPatientList[i] == targetGuard)  gameManager.guardPatientList.RemoveAt(i);
				}
			}
		}
		else
		{
			// With no target, null entries for destroyed patients are swept from both lists. The
			// loops run backward so RemoveAt does not shift unvisited items.
			for(int i = gameManager.prisonerPatientList.Count - 1; i >= 0; i--)
			{
				if(gameManager.prisonerPatientList[i] == null)
				{
					gameManager.prisonerPatientList.RemoveAt(i);
					Debug.Log("Removed null entry from prisonerPatientList");
				}
			}
			
			for(int i = gameManager.guardPatientList.Count - 1; i >= 0; i--)
			{
				if(gameManager.guardPatientList[i] == null)  gameManager.guardPatientList.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Halts the medic where it stands and makes the current spot its destination. It does not
	/// touch the shared patient lists.
	/// </summary>
	public void ComeToRest () 
	{
		// Keep target y if not going to elevator to not descend
		if(currentLocation.stairs == 0)
		{
			myTransform.position = new Vector3(myTransform.position.x, 90 + (currentLocation.floor-1) * 375, myTransform.position.z);
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -5);
		}
		
		usingWaypoint = false;
		targetPosition = myTransform.position;
		targetLocation = currentLocation;
		followingTarget = false;
	}
	
	public void SpawnHeartFloaty()
	{		
		// An upright target gets a heart 157 units above the medic at the target's x; otherwise
		// the heart is offset 125 units right and 50 up. The heart sits at depth -110.
		if(target.rotation.z == 0) heartPool[nextHeart].position = new Vector3(target.position.x, myTransform.position.y + 157f, -110);
		else heartPool[nextHeart].position = new Vector3(target.position.x + 125f, myTransform.position.y + 50f, -110);

		StartCoroutine( heartScriptPool[nextHeart].FloatUp() );

		nextHeart++;
		// After index 4 the pool wraps to 0, so a sixth heal reuses the first heart.
		if(nextHeart == heartPool.Length) nextHeart = 0;
	}
	
	public void UpdateHealthGainMultiplier ()
	{
		if(followingTarget && targetPrisoner)
		{
			// Example: a bed at floorLevel 3 and a cell at floorLevel 1 give 2^2 = 4, so
			// prisonerHealthGain becomes 12. Without a cell, the level difference is taken from 1.
			if(targetPrisoner.cell) healthGainMultiplier = Mathf.Pow(2, gameManager.floor[infirmaryBedScript.floor].floorLevel - gameManager.floor[targetPrisoner.cellScript.floor].floorLevel);
			else healthGainMultiplier = Mathf.Pow(2, gameManager.floor[infirmaryBedScript.floor].floorLevel - 1);
			
			prisonerHealthGain = healthGain * healthGainMultiplier;
		}
	}
	
	public void GetWaypoint ()
	{
		// Routing is needed only when floor or stairs differ. The next hop keeps the medic's
		// current z, so depth changes only on arrival.
		if(currentLocation.floor != targetLocation.floor || currentLocation.stairs != targetLocation.stairs)
		{
			nextLocation = waypoints.GetNext(currentLocation, targetLocation);		
			nextLocation.waypoint.z = myTransform.position.z;
			usingWaypoint = true;
		}
		else usingWaypoint = false;
	}
}
