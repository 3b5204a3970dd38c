/*
 * Defines a prison cell component, plain data records for prisoners, guards, bonuses, items and
 * events, and a loader for localized text. A Cell finds the GameManager and its own sprite in
 * Start and spawns four upgrade props as its children. After that, upgrades change its energy and
 * conduct gains and show or hide the props, and any change to its prisoner list refreshes the
 * manager's portraits when this cell is the active selection. Cells save their upgrade flags by
 * appending to the manager's parallel lists and load them back by index, so the save order and the
 * load index must match. TextManager reads a language file of alternating key and text lines into
 * a table that GetText looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

[Serializable]
public class Cell : MonoBehaviour
{
	public GameManager gameManager;
	public List<GameObject> prisoners = new List<GameObject>();
	private int prisonerToRemove;	
	private tk2dSprite sprite;
	public bool isIsolation;
	
	// Cell Sprite Textures
	private int cellTexture;
	private int cellTextureLobby;
	private int isolationTexture;
	private int isolationTextureLobby;
	
	// Upgrade Bonuses / Objects
	public bool hasPillows;
	public bool hasRadio;
	public bool hasWindow;
	public bool hasSecurityCamera;
	
	// Cell Specific Bonuses
	public int maxPrisoners = 3;
	public int numHostilePrisoners;
	public float energyGain;
	public float conductGain;
	
	// Upgrade Objects / Other
	private GameObject pillowsObject;
	private GameObject radioObject;
	private GameObject windowObject;
	private GameObject securityCameraObject;
	public int floor;
	private tk2dSprite wall;
	private int wallTexture;
	private int graffitiWallTexture;
	
	public virtual void Start() 
	{
		// Start must run before any other Cell method, because every method relies on gameManager,
		// sprite or the prop objects assigned here.
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
		cellTexture = sprite.GetSpriteIdByName("cells_bars");
		cellTextureLobby = sprite.GetSpriteIdByName("lobby_cells");
		isolationTexture = sprite.GetSpriteIdByName("cells_isolationchambler_01");
		isolationTextureLobby = sprite.GetSpriteIdByName("lobby_isolationchambler_02");
		
		// Each prop is spawned at a fixed offset from the cell and parented to it, so it moves
		// with the cell; the Give methods toggle its renderer later.
		pillowsObject = (GameObject)Instantiate(Resources.Load("Prefabs/Bunks"), new Vector3(this.transform.position.x+122, this.transform.position.y, 30), this.transform.rotation);
		pillowsObject.transform.parent = this.transform;
		
		radioObject = (GameObject)Instantiate(Resources.Load("Prefabs/Radio"), new Vector3(this.transform.position.x-86, this.transform.position.y, -2.5f), this.transform.rotation);
		radioObject.transform.parent = this.transform;
		
		windowObject = (GameObject)Instantiate(Resources.Load("Prefabs/Window"), new Vector3(this.transform.position.x-4.5f, this.transform.position.y+246, 30+30), this.transform.rotation);
		windowObject.transform.parent = this.transform;
		
		securityCameraObject = (GameObject)Instantiate(Resources.Load("Prefabs/Security Camera"), new Vector3(this.transform.position.x-155, this.transform.position.y+328, -15), this.transform.rotation);
		securityCameraObject.transform.parent = this.transform;
		
		// The wall is the sibling whose name is this cell's name plus "-Background"; if no sibling
		// matches, wall stays null.
		foreach(Transform child in gameObject.transform.parent)
		{
			if(child.name == this.gameObject.name + "-Background")
			{
				wall = (tk2dSprite)child.gameObject.GetComponent(typeof(tk2dSprite));
			}
		}
		// These ids are looked up on the cell's own sprite and later applied to the wall sprite.
		wallTexture = sprite.GetSpriteIdByName("cells_bgcells");
		graffitiWallTexture = sprite.GetSpriteIdByName("cells_bgcells_graphites");
		
		// These are the base gains; each upgrade adds or subtracts a fixed amount on top. For
		// example, isolation plus pillows gives energyGain 4 + 4 + 2 = 10.
		conductGain = 0.5f;
		energyGain = 4;
	}
	
	public virtual void AddPrisoner(GameObject thisPrisoner)
	{
		prisoners.Add(thisPrisoner);
		Debug.Log("[AddPrisoner Log] numPrisoners is " + prisoners.Count);
		if(gameManager.activeSelection == this.gameObject)
			gameManager.UpdateCellPortraits();
	}
	
	public virtual void RemovePrisoner(GameObject thisPrisoner)
	{
		// The whole list is scanned, and the last matching index is the one kept in
		// prisonerToRemove.
		for(int i=0; i<prisoners.Count; i++)
		{
			Debug.Log("[Remove Prisoner Log] Looking at index " + i);
			if(prisoners[i] == thisPrisoner)
			{
				prisonerToRemove = i;
				Debug.Log("[Remove Prisoner Log] prisonerToRemove = " + prisonerToRemove);
			}
		}
		prisoners.RemoveAt(prisonerToRemove);
		if(gameManager.activeSelection == this.gameObject)
			gameManager.UpdateCellPortraits();
	}
	
	/// <summary>
	/// This coroutine applies the isolation values, swaps the sprite, then releases the prisoner at
	/// the front of the list every 0.3 seconds. The loop ends only once prisoners.Count drops to
	/// one or below.
	/// </summary>
	public virtual IEnumerator UpgradeToIsolation()
	{
		isIsolation = true;
		maxPrisoners = 1;
		energyGain += 4;
		conductGain += 2.5f;
	
		// The first cell in the manager's list and cells on a warden's quarters floor use the
		// lobby sprite variants.
		if(this == gameManager.cells[0] || gameManager.floor[floor].floorType == "Floor Wardens Quarters")
			sprite.SetSprite(isolationTextureLobby);
		else
			sprite.SetSprite(isolationTexture);
		
		// The selection UI is refreshed after the stats change, and then the remaining occupant is
		// highlighted.
		gameManager.UpdateActiveSelection(gameManager.activeSelection);
		ToggleActiveCharacter(true);
		while(prisoners.Count > 1)
		{
			GameObject thisPrisoner = prisoners[0];
			((Prisoner)thisPrisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromCell();
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	/// <summary>
	/// This reverses the exact amounts UpgradeToIsolation added. It returns an empty enumerator, so
	/// the coroutine ends at once and moves no prisoners.
	/// </summary>
	public virtual IEnumerator DownGradeFromIsolation()
	{
		isIsolation = false;
		maxPrisoners = 3;
		energyGain -= 4;
		conductGain -= 2.5f;

		if(this == gameManager.cells[0] || gameManager.floor[floor].floorType == "Floor Wardens Quarters")
			sprite.SetSprite(cellTextureLobby);
		else
			sprite.SetSprite(cellTexture);
		
		gameManager.UpdateActiveSelection(gameManager.activeSelection);
		ToggleActiveCharacter(true);
		return new ArrayList().GetEnumerator();
	}
	
	/// <summary>
	/// Gains change on every call without checking the previous flag, so true and false calls must
	/// alternate for energyGain to return to its base.
	/// </summary>
	public virtual void GivePillows(bool givePillows)
	{
		hasPillows = givePillows;
		if(givePillows)
		{
			energyGain += 2;
			pillowsObject.renderer.enabled = true;
		} else
		{
			energyGain -= 2;
			pillowsObject.renderer.enabled = false;
		}
	}
	
	public virtual void GiveRadio(bool giveRadio)
	{
		hasRadio = giveRadio;
		if(giveRadio)
		{
			conductGain += 0.75f;
			radioObject.renderer.enabled = true;
		} else
		{
			conductGain -= 0.75f;			
			radioObject.renderer.enabled = false;
		}
	}
	
	public virtual void GiveWindow(bool giveWindow)
	{
		hasWindow = giveWindow;
		if(giveWindow)
		{
			conductGain += 1;
			windowObject.renderer.enabled = true;
		} else
		{
			conductGain -= 1;			
			windowObject.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// The camera adds to the floor's guard count instead of changing this cell's gains.
	/// </summary>
	public virtual void GiveSecurityCamera(bool giveSecurityCamera)
	{
		hasSecurityCamera = giveSecurityCamera;
		if(giveSecurityCamera)
		{
			securityCameraObject.renderer.enabled = true;
			gameManager.floor[floor].numGuards++;
		} else
		{
			securityCameraObject.renderer.enabled = false;
			gameManager.floor[floor].numGuards--;
		}
	}
	
	/// <summary>
	/// The sprite is set only when the wall is not already showing graffiti.
	/// </summary>
	public virtual void AddGraffiti()
	{
		if(wall.spriteId != graffitiWallTexture)
			wall.SetSprite(graffitiWallTexture);
	}
	
	public virtual void RemoveGraffiti()
	{
		if(wall.spriteId == graffitiWallTexture)
			wall.SetSprite(wallTexture);
	}
	
	/// <summary>
	/// actionMenuSelection is -1 when no prisoner is chosen; otherwise it must index this cell's
	/// list. The chosen prisoner is released toward the world position.
	/// </summary>
	public virtual void UpdateTargetPosition(Vector3 worldPosition)
	{
		if((gameManager.actionMenuSelection != -1) && (gameManager.actionMenuSelection < prisoners.Count))
			((Prisoner)prisoners[gameManager.actionMenuSelection].GetComponent(typeof(Prisoner))).ReleasePrisonerFromCell(worldPosition, null);
	}
	
	/// <summary>
	/// The station overload sets the destination indicator first, then releases the prisoner with a
	/// zero position and the station as its target.
	/// </summary>
	public virtual void UpdateTargetPosition(Transform station)
	{
		if((gameManager.actionMenuSelection != -1) && (gameManager.actionMenuSelection < prisoners.Count))
		{
			((Prisoner)prisoners[gameManager.actionMenuSelection].GetComponent(typeof(Prisoner))).SetDestinationIndicatorAtStation(station);
			((Prisoner)prisoners[gameManager.actionMenuSelection].GetComponent(typeof(Prisoner))).ReleasePrisonerFromCell(new Vector3(0,0,0), station);
		}
	}

	/// <summary>
	/// The prisoner picked in the action menu is toggled. If none is picked, an isolation cell
	/// toggles its occupant at index 0 instead.
	/// </summary>
	public virtual void ToggleActiveCharacter(bool isActive)
	{
		if((gameManager.actionMenuSelection != -1) && (gameManager.actionMenuSelection < prisoners.Count))
		{
				((Prisoner)prisoners[gameManager.actionMenuSelection].GetComponent(typeof(Prisoner))).ToggleActiveSelection(isActive);
		} else if(isIsolation && prisoners.Count > 0)
			((Prisoner)prisoners[0].GetComponent(typeof(Prisoner))).ToggleActiveSelection(isActive);
	}
	
	// Handles Saving / Loading of Cell Upgrade Info
	public virtual void Save()
	{
		// This check only logs a warning; the lines below still dereference gameManager.
		if(!gameManager)
			Debug.Log("Warning! Cell not initialized before attempting to save.");
		
		// Each call appends one entry to each of five parallel lists, so a cell's entries share
		// the index given by the order in which cells were saved.
		gameManager.cellData_isIsolation.Add(isIsolation);
		gameManager.cellData_hasPillows.Add(hasPillows);
		gameManager.cellData_hasRadio.Add(hasRadio);
		gameManager.cellData_hasWindow.Add(hasWindow);
		gameManager.cellData_hasSecurityCamera.Add(hasSecurityCamera);
	}
	
	/// <summary>
	/// index must be this cell's position in the save order. Only true flags are applied, and false
	/// flags undo nothing, so loading expects a cell without upgrades.
	/// </summary>
	public virtual void Load(int index)
	{
		if(gameManager.cellData_isIsolation[index])
			StartCoroutine(UpgradeToIsolation());
		if(gameManager.cellData_hasPillows[index])
			GivePillows(true);
		if(gameManager.cellData_hasRadio[index])
			GiveRadio(true);
		if(gameManager.cellData_hasWindow[index])
			GiveWindow(true);
		if(gameManager.cellData_hasSecurityCamera[index])
			GiveSecurityCamera(true);
	}
}


/// <summary>
/// A serializable record with no behavior, where each stat is stored as a separate base value and
/// modifier.
/// </summary>
[Serializable]
public struct PrisonerClass
{
	public string inmateName;
	public float moveSpeedBase;
	public float moveSpeedModifier;
	public float healthBase;
	public float healthModifier;
	public float energyBase;
	public float energyModifier;
	public float strengthBase;
	public float strengthModifier;
	public float conductBase;
	public float conductModifier;
	public WeaponType extraWeapon;
	public bool isCelebrity;
	public string crime;
	public string paroleRemarkGrant;
	public string paroleRemarkDeny;
	public PrisonerType prisonerType;
	public PrisonerColor prisonerColor;
	public int chatBubbleIndex;
	public int ID;
}

[Serializable]
public struct GuardClass
{
	public string guardName;
	public float salary;
	public float adjustedSalary;
	public float moveSpeedBase;
	public float moveSpeedModifier;
	public float healthBase;
	public float healthModifier;
	public float strengthBase;
	public float strengthModifier;
	public WeaponType extraWeapon;
	public string resumeInfo;
	public int ID;
}

/// <summary>
/// Keeps only the identity and text fields of PrisonerClass, without stats or weapon.
/// </summary>
[Serializable]
public struct CommonPrisonerClass
{
	public string inmateName;
	public string crime;
	public string paroleRemarkGrant;
	public string paroleRemarkDeny;
	public PrisonerType prisonerType;
	public PrisonerColor prisonerColor;
	public int chatBubbleIndex;
	public int ID;
}

/// <summary>
/// Keeps only the name, resume text and ID of GuardClass.
/// </summary>
[Serializable]
public struct CommonGuardClass
{
	public string guardName;
	public string resumeInfo;
	public int ID;
}

[Serializable]
public struct BonusClass
{
	public BonusType bonusType;
	public string label;
	public float reward;
	public float rewardModifier;
	public bool complete;
}

/// <summary>
/// numUpgrades and numUpgradesApplied are stored side by side as separate counters.
/// </summary>
[Serializable]
public struct ItemClass
{
	public ItemType itemType;
	public ItemCategory category;
	public string label;
	public string image;
	public string description;
	public float price;
	public bool onSale;
	public bool notApplicable;
	public int numUpgrades;
	public int numUpgradesApplied;
}

[Serializable]
public struct EventClass
{
	public EnumEventType eventType;
	public string label;
	public int reward;
	public int rewardModifier; 
	public float numValue1;
	public float numValue2;
}

[Serializable]
public class TextManager
{
	private Hashtable textTable;
	public string filename;
	public Language language;
	
	/// <summary>
	/// The constructor loads the named language file immediately, so GetText can be used as soon as
	/// it returns.
	/// </summary>
	public TextManager(string mypath)
	{
		filename = mypath;
		LoadLanguage(filename);
	}
	
	/// <summary>
	/// filename here is the parameter, so the English fallback changes only the local name and not
	/// the filename field.
	/// </summary>
	public virtual bool LoadLanguage(string filename)
	{
		string path = "Languages/"+filename;
		TextAsset textFile = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if(textFile == null)
		{
			Debug.Log(path + " file not found. Using English...");
			filename = "English";
			path = "Languages/English";
			textFile = (TextAsset)Resources.Load(path, typeof(TextAsset));
		}
		
		// A name that no case matches leaves language at its previous value.
		switch(filename)
		{
		case "English":
			language = Language.English;
			break;
		case "Chinese":
			language = Language.ChineseSimplified;		
			break;
		case "Simplified Chinese":
			language = Language.ChineseSimplified;
			break;
		case "Japanese":
			language = Language.Japanese;
			break;
		case "Spanish":
			language = Language.Spanish;
			break;
		case "Korean":
			language = Language.Korean;
			break;
		}
		
		if(textTable == null)
			textTable = new Hashtable();
		
		// The table is cleared so that a reload replaces the earlier language instead of merging
		// with it.
		textTable.Clear();
		
		StringReader reader = new StringReader(textFile.text);
		string key = null;
		string text = null;
		while(true)
		{
			// The file holds a key line followed by its text line. Reading stops at the first pair
			// missing either line, so an odd trailing line is ignored, and a duplicate key makes
			// Hashtable.Add throw.
			key = reader.ReadLine();
			text = reader.ReadLine();
			
			if(key != null && text != null)
				textTable.Add(key, text);
			else
				break;
		}
		reader.Close();
		
		
		Debug.Log("Loaded " + path + " language file.");
		  
		return true;
	}
	
	public virtual string GetText(string key)
	{
		string text;
	    // A missing key returns the literal string "null". The two characters backslash and n
	    // stored in the file become a real line break, so "A\nB" prints on two lines.
	    if(textTable[key] != null)
		{
			string value = (string)textTable[key];
	        text = value.Replace("\\n", "\n");
		} else
		       text = "null";
		
		return text;
	}
}
