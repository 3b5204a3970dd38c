/*
 * Steps a walker one waypoint at a time through a building of floors, each floor holding four
 * stages numbered 0 to 3 in the stairs field. GetNext compares the current and target Location and
 * returns the adjacent stage toward the target. It moves down a floor from stage 0 and up a floor
 * from stage 3. UpdateWaypoints appends the positions for each newly added floor, and GetNext
 * indexes that list by floor number.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public struct Location
{
	public int floor;

	/// <summary>
	/// Stage on the floor, 0 to 3; for any other value GetNext returns the last computed location
	/// unchanged.
	/// </summary>
	public int stairs;

	public Vector3 waypoint;
}

[Serializable]
public struct FloorWaypoints
{
	public Vector3 left;

	public Vector3 right;

	public Vector3 stairs;
}

[Serializable]
public class Waypoints : MonoBehaviour
{
	private GameManager gameManager;

	/// <summary>
	/// Reused for every result; since it is a struct, each return hands the caller a copy.
	/// </summary>
	private Location nextLocation;

	private List<FloorWaypoints> floorWaypoints;

	public Waypoints()
	{
		floorWaypoints = new List<FloorWaypoints>();
	}

	public virtual void Start()
	{
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
	}

	public virtual Location GetNext(Location currentLocation, Location targetLocation)
	{
		if (currentLocation.stairs == 0)
		{
			// Stage 0 is where a floor is left downward: the result is stage 3 of the floor below,
			// with this floor's left point as the waypoint.
			if (targetLocation.floor < currentLocation.floor)
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].left;
				nextLocation.floor = currentLocation.floor - 1;
				nextLocation.stairs = 3;
				return nextLocation;
			}
			else
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].left;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 1;
				return nextLocation;
			}
		}
		else if (currentLocation.stairs == 1)
		{
			// Example: at floor 2 stage 1, a target of floor 2 stage 2 takes the next branch to
			// stage 2, while a target on floor 3 falls through to stage 3.
			if ((targetLocation.floor == currentLocation.floor && targetLocation.stairs < 1) || targetLocation.floor < currentLocation.floor)
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].left;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 0;
				return nextLocation;
			}
			else if (targetLocation.floor == currentLocation.floor && targetLocation.stairs == 2)
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 2;
				return nextLocation;
			}
			else
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 3;
				return nextLocation;
			}
		}
		else if (currentLocation.stairs == 2)
		{
			if (targetLocation.floor < currentLocation.floor || (targetLocation.floor == currentLocation.floor && targetLocation.stairs < 2))
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 1;
				return nextLocation;
			}
			else
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 3;
				return nextLocation;
			}
		}
		else if (currentLocation.stairs == 3)
		{
			if (targetLocation.floor == currentLocation.floor && targetLocation.stairs == 2)
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 2;
				return nextLocation;
			}
			else if ((targetLocation.floor == currentLocation.floor && targetLocation.stairs < 2) || targetLocation.floor < currentLocation.floor)
			{
				nextLocation.waypoint = floorWaypoints[currentLocation.floor].stairs;
				nextLocation.floor = currentLocation.floor;
				nextLocation.stairs = 1;
				return nextLocation;
			}
			else
			{
				// Climbing to floor + 1 requires UpdateWaypoints to have already added that
				// floor's entry; otherwise the list index is out of range.
				nextLocation.waypoint = floorWaypoints[currentLocation.floor + 1].left;
				nextLocation.floor = currentLocation.floor + 1;
				nextLocation.stairs = 0;
				return nextLocation;
			}
		}
		else
		{
			return nextLocation;
		}
	}

	public virtual void UpdateWaypoints(int newNumFloors)
	{
		FloorWaypoints waypoints = default(FloorWaypoints);
		// Heights step 375 per floor: newNumFloors 1 gives y 90 for left and right and 237.5 for
		// stairs, and newNumFloors 3 gives 840 and 987.5. Because the entry is appended, calls
		// must pass newNumFloors equal to the list count plus one so that index i holds floor i +
		// 1's positions.
		waypoints.left = new Vector3(-2130f, 90 + (newNumFloors - 1) * 375, -2f);
		waypoints.right = new Vector3(-590f, 90 + (newNumFloors - 1) * 375, -2f);
		waypoints.stairs = new Vector3(-2330f, 237.5f + (newNumFloors - 1) * 375, -2f);
		this.floorWaypoints.Add(waypoints);
		Debug.Log(RuntimeServices.op_Addition("Initializing waypoints for Floor ", newNumFloors));
	}

	public void Main()
	{
	}
}
