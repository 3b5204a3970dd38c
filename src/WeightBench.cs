/*
 * Tracks a gym bench's occupant, upgrade tier and security camera, and keeps the strength gain,
 * sprite and animation names matching the tier. Start caches sprite ids, spawns the camera as a
 * child and fills the floaty pool. GiveBroFlex and GiveSecurityCamera change the upgrades, and the
 * remaining methods forward moves and selection to the seated Prisoner. Save and Load round-trip
 * the upgrade flags through parallel lists on GameManager.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightBench : MonoBehaviour
{
	public bool isEmpty;

	public GameObject prisoner;

	private GameManager gameManager;

	private tk2dSprite sprite;

	private int weightBenchTexture;

	private int broFlex1Texture;

	private int broFlex2Texture;

	public bool hasBroFlex1;

	public bool hasBroFlex2;

	public bool hasSecurityCamera;

	private GameObject securityCameraObject;

	public float strengthGain;

	public float conductGain;

	public int floor;

	public GameObject strengthFloatyPrefab;

	public Transform[] strengthFloatyPool;

	public Floaty[] strengthFloatyScriptPool;

	public string animGymMount;

	public string animGymIdle;

	public string animGymDismount;

	public string animGymPump;

	public string gymPosition;

	public WeightBench()
	{
		isEmpty = true;
		// Fixed pool of five strength floaties; Start fills every slot, keeping transforms and
		// Floaty scripts at matching indexes.
		strengthFloatyPool = new Transform[5];
		strengthFloatyScriptPool = new Floaty[5];
	}

	public virtual void Start()
	{
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
		weightBenchTexture = sprite.GetSpriteIdByName("WeightBench_1");
		broFlex1Texture = sprite.GetSpriteIdByName("WeightBench_2");
		broFlex2Texture = sprite.GetSpriteIdByName("WeightBench_3");
		// The camera sits 180 units left and 317 up at depth -15, and is parented to the bench so
		// it moves with it.
		securityCameraObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Security Camera"), new Vector3(transform.position.x - 180f, transform.position.y + 317f, -15f), transform.rotation);
		securityCameraObject.transform.parent = transform;
		strengthGain = 0.3f;
		conductGain = 2f;
		for (int i = 0; i < strengthFloatyPool.Length; i++)
		{
			strengthFloatyPool[i] = ((GameObject)UnityEngine.Object.Instantiate(strengthFloatyPrefab, new Vector3(0f, 0f, 0f), transform.rotation)).transform;
			strengthFloatyScriptPool[i] = (Floaty)strengthFloatyPool[i].gameObject.GetComponent(typeof(Floaty));
		}
		animGymMount = "_Gym1_Mount";
		animGymIdle = "_Gym1_Idle";
		animGymDismount = "_Gym1_Dismount";
		animGymPump = "_Gym1_Pump";
		gymPosition = "Gym1";
	}

	public virtual void GiveBroFlex(bool giveBroFlex, int upgradeLevel)
	{
		// A seated prisoner is sent to ComeToRest before the tier and animation names change; the
		// prisoner reference is checked as well as isEmpty.
		if (!isEmpty && prisoner)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ComeToRest();
		}
		if (giveBroFlex)
		{
			// Any upgradeLevel other than 1 is handled as level 2. Strength gain is 0.3 at base,
			// 0.45 at level 1 and 0.6 at level 2.
			if (upgradeLevel == 1)
			{
				hasBroFlex1 = true;
				sprite.SetSprite(broFlex1Texture);
				strengthGain = 0.45f;
				animGymMount = "_Gym2_Mount";
				animGymIdle = "_Gym2_Idle";
				animGymDismount = "_Gym2_Dismount";
				animGymPump = "_Gym2_Pump";
				gymPosition = "Gym2";
			}
			else
			{
				hasBroFlex2 = true;
				sprite.SetSprite(broFlex2Texture);
				strengthGain = 0.6f;
				animGymMount = "_Gym3_Mount";
				animGymIdle = "_Gym3_Idle";
				animGymDismount = "_Gym3_Dismount";
				animGymPump = "_Gym3_Pump";
				gymPosition = "Gym3";
			}
		}
		else if (upgradeLevel == 1)
		{
			hasBroFlex1 = false;
			sprite.SetSprite(weightBenchTexture);
			strengthGain = 0.3f;
			animGymMount = "_Gym1_Mount";
			animGymIdle = "_Gym1_Idle";
			animGymDismount = "_Gym1_Dismount";
			animGymPump = "_Gym1_Pump";
			gymPosition = "Gym1";
		}
		else
		{
			hasBroFlex2 = false;
			sprite.SetSprite(broFlex1Texture);
			strengthGain = 0.45f;
			animGymMount = "_Gym2_Mount";
			animGymIdle = "_Gym2_Idle";
			animGymDismount = "_Gym2_Dismount";
			animGymPump = "_Gym2_Pump";
			gymPosition = "Gym2";
		}
		gameManager.UpdateActiveSelection(gameManager.activeSelection);
	}

	public virtual void GiveSecurityCamera(bool giveSecurityCamera)
	{
		hasSecurityCamera = giveSecurityCamera;
		if (giveSecurityCamera)
		{
			securityCameraObject.renderer.enabled = true;
			// The camera adds a guard to this floor's count. The count changes on every call
			// whatever the previous flag was, so give and remove calls must alternate.
			gameManager.floor[floor].numGuards++;
		}
		else
		{
			securityCameraObject.renderer.enabled = false;
			gameManager.floor[floor].numGuards--;
		}
	}

	public virtual void UpdateTargetPosition(Vector3 worldPosition)
	{
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromWeightBench(worldPosition, null);
		}
	}

	public virtual void UpdateTargetPosition(Transform station)
	{
		// The station overload passes a zero position together with the station, then moves the
		// destination indicator there.
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromWeightBench(new Vector3(0f, 0f, 0f), station);
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).SetDestinationIndicatorAtStation(station);
		}
	}

	public virtual void ToggleActiveCharacter(bool isActive)
	{
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ToggleActiveSelection(isActive);
		}
	}

	public virtual void Save()
	{
		// Each call appends one value per list, so a bench's saved index is its position in the
		// sequence of Save calls.
		gameManager.weightBenchData_hasBroFlex1.Add(hasBroFlex1);
		gameManager.weightBenchData_hasBroFlex2.Add(hasBroFlex2);
		gameManager.weightBenchData_hasSecurityCamera.Add(hasSecurityCamera);
	}

	public virtual void Load(int index)
	{
		// Only true flags are replayed, level 1 before level 2, so a level-2 save ends on level 2
		// settings; false flags leave the current state as it is.
		if (gameManager.weightBenchData_hasBroFlex1[index])
		{
			GiveBroFlex(true, 1);
		}
		if (gameManager.weightBenchData_hasBroFlex2[index])
		{
			GiveBroFlex(true, 2);
		}
		if (gameManager.weightBenchData_hasSecurityCamera[index])
		{
			GiveSecurityCamera(true);
		}
	}

	public void Main()
	{
	}
}
