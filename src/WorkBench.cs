/*
 * Tracks a workshop bench's occupant, tool tier and security camera, and derives the license plate
 * value from a tier base price and a floor multiplier. Awake caches GameManager and sets the
 * starting value. Start caches sprite ids, spawns the camera and fills pools of seven dollar
 * floaties and three money bags. GivePowerTools and UpdateShopLevelMultiplier both recompute
 * licensePlateValue as baseLicensePlateValue times shopLevelMultiplier, so each keeps the other's
 * factor. Save and Load round-trip the upgrade flags through GameManager lists by index.
 */
using System;
using UnityEngine;

[Serializable]
public class WorkBench : MonoBehaviour
{
	public bool isEmpty;

	public GameObject prisoner;

	private GameManager gameManager;

	private tk2dSprite sprite;

	private int defaultToolsTexture;

	private int powerToolsTexture;

	private int indPowerToolsTexture;

	private GameObject securityCameraObject;

	public bool hasPowerTools;

	public bool hasIndPowerTools;

	public bool hasSecurityCamera;

	private float baseLicensePlateValue;

	public float licensePlateValue;

	public int floor;

	private float shopLevelMultiplier;

	public GameObject dollarFloatyPrefab;

	public Transform[] dollarFloatyPool;

	public Floaty[] dollarFloatyScriptPool;

	private GameObject moneyBagPrefab;

	public Transform[] moneyBagPool;

	public MoneyBag[] moneyBagScriptPool;

	public string animShopUse;

	public string animShopIdle;

	public string shopPosition;

	public WorkBench()
	{
		isEmpty = true;
		shopLevelMultiplier = 1f;
		dollarFloatyPool = new Transform[7];
		dollarFloatyScriptPool = new Floaty[7];
		moneyBagPool = new Transform[3];
		moneyBagScriptPool = new MoneyBag[3];
	}

	public virtual void Awake()
	{
		// Fetched in Awake, so it is set before any Start runs; the value starts at 200 times a
		// multiplier of 1.
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		baseLicensePlateValue = 200f;
		licensePlateValue = baseLicensePlateValue * shopLevelMultiplier;
	}

	public virtual void Start()
	{
		sprite = (tk2dSprite)gameObject.GetComponent(typeof(tk2dSprite));
		defaultToolsTexture = sprite.GetSpriteIdByName("WorkBench_1");
		powerToolsTexture = sprite.GetSpriteIdByName("WorkBench_2");
		indPowerToolsTexture = sprite.GetSpriteIdByName("WorkBench_3");
		securityCameraObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Security Camera"), new Vector3(transform.position.x - 180f, transform.position.y + 317f, -15f), transform.rotation);
		securityCameraObject.transform.parent = transform;
		int i = 0;
		while (i < dollarFloatyPool.Length)
		{
			dollarFloatyPool[i] = ((GameObject)UnityEngine.Object.Instantiate(dollarFloatyPrefab, new Vector3(0f, 0f, 0f), transform.rotation)).transform;
			dollarFloatyScriptPool[i] = (Floaty)dollarFloatyPool[i].gameObject.GetComponent(typeof(Floaty));
			i++;
		}
		moneyBagPrefab = (GameObject)Resources.Load("Prefabs/MoneyBag");
		for (i = 0; i < moneyBagPool.Length; i++)
		{
			moneyBagPool[i] = ((GameObject)UnityEngine.Object.Instantiate(moneyBagPrefab, new Vector3(0f, 0f, 0f), transform.rotation)).transform;
			moneyBagScriptPool[i] = (MoneyBag)moneyBagPool[i].gameObject.GetComponent(typeof(MoneyBag));
		}
		animShopUse = "_Shop1_Use";
		animShopIdle = "_Shop1_Idle";
		shopPosition = "Shop1";
	}

	public virtual int GetNextMoneyBag()
	{
		// Returns the first bag whose spawned flag is false; -1 means all three are out, and
		// callers must check for it.
		for (int i = 0; i < moneyBagScriptPool.Length; i++)
		{
			if (!moneyBagScriptPool[i].spawned)
			{
				return i;
			}
		}
		return -1;
	}

	public virtual void GivePowerTools(bool givePowerTools, int upgradeLevel)
	{
		if (givePowerTools)
		{
			// Any level other than 1 is treated as level 2. Base prices are 200 with default
			// tools, 250 at level 1 and 300 at level 2.
			if (upgradeLevel == 1)
			{
				hasPowerTools = true;
				sprite.SetSprite(powerToolsTexture);
				baseLicensePlateValue = 250f;
				animShopUse = "_Shop2_Use";
				animShopIdle = "_Shop2_Idle";
				shopPosition = "Shop2";
			}
			else
			{
				hasIndPowerTools = true;
				sprite.SetSprite(indPowerToolsTexture);
				baseLicensePlateValue = 300f;
				animShopUse = "_Shop3_Use";
				animShopIdle = "_Shop3_Idle";
				shopPosition = "Shop3";
			}
		}
		else if (upgradeLevel == 1)
		{
			hasPowerTools = false;
			sprite.SetSprite(defaultToolsTexture);
			baseLicensePlateValue = 200f;
			animShopUse = "_Shop1_Use";
			animShopIdle = "_Shop1_Idle";
			shopPosition = "Shop1";
		}
		else
		{
			// Removing level 2 returns to level 1 settings, not to base.
			hasIndPowerTools = false;
			sprite.SetSprite(powerToolsTexture);
			baseLicensePlateValue = 250f;
			animShopUse = "_Shop2_Use";
			animShopIdle = "_Shop2_Idle";
			shopPosition = "Shop2";
		}
		// Uses the current multiplier, so an upgrade keeps the floor scaling; for example, a
		// multiplier of 12 at level 1 gives 3000.
		licensePlateValue = baseLicensePlateValue * shopLevelMultiplier;
		gameManager.UpdateActiveSelection(gameManager.activeSelection);
		// Then marks the occupant active and tells it through UpdateStationUpgrade that the
		// station changed.
		ToggleActiveCharacter(true);
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).UpdateStationUpgrade();
		}
	}

	public virtual void GiveSecurityCamera(bool giveSecurityCamera)
	{
		hasSecurityCamera = giveSecurityCamera;
		if (giveSecurityCamera)
		{
			securityCameraObject.renderer.enabled = true;
			// The camera counts as a guard on this floor; the count moves on every call, so give
			// and remove calls must alternate.
			gameManager.floor[floor].numGuards++;
		}
		else
		{
			securityCameraObject.renderer.enabled = false;
			gameManager.floor[floor].numGuards--;
		}
	}

	public virtual void UpdateShopLevelMultiplier()
	{
		if (gameManager)
		{
			// Doubles for each floor level above 1, then scales up when there are fewer than 10
			// floors. Example: floorLevel 3 and numFloors 4 give 4 times (6 / 3 + 1) = 12. With
			// exactly 10 floors the second factor is 1, and above 10 it is skipped.
			shopLevelMultiplier = Mathf.Pow(2f, gameManager.floor[floor].floorLevel - 1);
		}
		else
		{
			shopLevelMultiplier = 1f;
		}
		// Without a GameManager the multiplier is fixed at 2.67, overriding the 1 set above.
		if (!gameManager)
		{
			shopLevelMultiplier = 2.67f;
		}
		else if (10 - gameManager.numFloors >= 0)
		{
			shopLevelMultiplier *= (10 - gameManager.numFloors) / 3f + 1f;
		}
		licensePlateValue = baseLicensePlateValue * shopLevelMultiplier;
		// Achievement "009" is reported at 25000 or more. For example, base 300 with floorLevel 6
		// and one floor gives 32 times 4 = 128, a value of 38400.
		if (licensePlateValue >= 25000f)
		{
			gameManager.ReportAchievement("009", 100);
		}
	}

	public virtual void UpdateTargetPosition(Vector3 worldPosition)
	{
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromWorkBench(worldPosition, null);
		}
	}

	public virtual void UpdateTargetPosition(Transform station)
	{
		if (!isEmpty)
		{
			((Prisoner)prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromWorkBench(new Vector3(0f, 0f, 0f), station);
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
		// Appends one value per list; the saved index is the order of Save calls.
		gameManager.workBenchData_hasPowerTools.Add(hasPowerTools);
		gameManager.workBenchData_hasIndPowerTools.Add(hasIndPowerTools);
		gameManager.workBenchData_hasSecurityCamera.Add(hasSecurityCamera);
	}

	public virtual void Load(int index)
	{
		// Only true flags are replayed, level 1 before level 2; each replay also updates the
		// occupant through GivePowerTools.
		if (gameManager.workBenchData_hasPowerTools[index])
		{
			GivePowerTools(true, 1);
		}
		if (gameManager.workBenchData_hasIndPowerTools[index])
		{
			GivePowerTools(true, 2);
		}
		if (gameManager.workBenchData_hasSecurityCamera[index])
		{
			GiveSecurityCamera(true);
		}
	}

	public void Main()
	{
	}
}
