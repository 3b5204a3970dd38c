using UnityEngine;

/// <summary>
/// The game's scene as Unity would load it: the objects that carry the game's scripts, with the
/// names the code finds them by, and the Inspector references the code reads and never sets.
/// Every other object the code finds is a blank placeholder of the engine stand-in; the prefabs
/// come from src/Resources/Prefabs.
/// </summary>
public static class Scene
{
	/// <summary>Starts the game as the player does: a fresh program on this save folder.</summary>
	public static void Start(string dataPath)
	{
		Engine.Reset();
		Engine.DataPath = dataPath;
		Engine.SceneSetup = Setup;
		Engine.LoadScene();
	}

	public static void Setup()
	{
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<Data>();
		GameManager gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<AudioSource>();

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(-1360, 910, -1000);
		mainCamera.AddComponent<Camera>();
		InputManager inputManager = mainCamera.AddComponent<InputManager>();
		inputManager.gameManager = gameManager;

		GameObject waypointContainer = new GameObject("Waypoint Container");
		Waypoints waypoints = waypointContainer.AddComponent<Waypoints>();

		GameObject selectionOutline = new GameObject("Selection Outline");
		selectionOutline.AddComponent<SelectionOutline>();
		selectionOutline.AddComponent<tk2dSprite>();
		selectionOutline.AddComponent<tk2dSpriteAnimator>();

		GameObject floor1 = new GameObject("Floor 1");
		floor1.transform.position = new Vector3(-1712.5f, 75, 0);
		GameObject cell1 = new GameObject("Cell-1");
		cell1.tag = "Cell";
		cell1.transform.parent = floor1.transform;
		cell1.transform.localPosition = new Vector3(200, 15, 0);
		cell1.AddComponent<Cell>().floor = 1;
		BoxCollider cellBox = cell1.AddComponent<BoxCollider>();
		cellBox.center = new Vector3(0, 140, 0);
		cellBox.size = new Vector3(340, 280, 10);
		cell1.AddComponent<tk2dSprite>();
		GameObject cell1Background = new GameObject("Cell-1-Background");
		cell1Background.transform.parent = floor1.transform;
		cell1Background.transform.localPosition = new Vector3(200, 15, 40);
		cell1Background.AddComponent<tk2dSprite>();

		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		music.loop = true;
		music.volume = 0.5f;

		GameObject menuMask = new GameObject("MenuMask");
		menuMask.tag = "MenuMask";

		// The sign over the next floor's place, which opens the floor menu when tapped.
		GameObject floorSign = new GameObject("New Floor Sign");
		floorSign.tag = "NewFloorSign";
		floorSign.transform.position = new Vector3(-1360, 550, 0);
		BoxCollider signBox = floorSign.AddComponent<BoxCollider>();
		signBox.center = new Vector3(0, 125, 0);
		signBox.size = new Vector3(600, 250, 10);

		gameManager.floorCellsPrefab = Prefab("Floor Cells").transform;
		gameManager.floorShopPrefab = Prefab("Floor Shop").transform;
		gameManager.floorGymPrefab = Prefab("Floor Gym").transform;
		gameManager.floorInfirmaryPrefab = Prefab("Floor Infirmary").transform;
		gameManager.floorWardensQuartersPrefab = Prefab("Floor Wardens Quarters").transform;
		gameManager.stairsPrefab = Prefab("Stairs").transform;
		gameManager.prisonerPrefab = Prefab("Prisoner");
		gameManager.guardPrefab = Prefab("Guard");
		gameManager.bloodPuddlePrefab = Prefab("Blood Puddle");
		gameManager.menuMask = menuMask;
		gameManager.waypoints = waypoints;
		gameManager.inputManager = inputManager;
	}

	static GameObject Prefab(string name) { return (GameObject)Resources.Load("Prefabs/" + name); }
}
