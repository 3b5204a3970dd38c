/*
 * Manages one infirmary bed: its optional upgrade props, the medic tied to the top upgrade, and
 * its occupant. Start spawns the props and a pool of five heart floaties, and GiveMedTech and
 * GiveSecurityCamera toggle those props and their effects. The move and selection methods forward
 * to the occupant, which is read as a Prisoner when tagged so and as a Guard otherwise. Save
 * appends the upgrade flags to four parallel GameManager lists and Load reads them back by index,
 * so beds must save and load in the same order.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InfirmaryBed : MonoBehaviour
{
  private GameManager gameManager;
  /// <summary>
  /// While false, the methods below dereference prisoner, so it must hold the occupant.
  /// </summary>
  public bool isEmpty = true;
  public GameObject prisoner;
  public bool hasMedTech1;
  public bool hasMedTech2;
  public bool hasMedTech3;
  public bool hasSecurityCamera;
  private GameObject medTech1Object;
  private GameObject medTech2Object;
  private GameObject medTech3Object;
  private GameObject securityCameraObject;
  /// <summary>
  /// 3 with no upgrades, 6 with Med Tech 1 and 9 with Med Tech 2; level 3 leaves it unchanged.
  /// </summary>
  public int healthGain;
  public int floor;
  private GameObject medicObject;
  private Medic medic;
  public Transform[] heartPool = new Transform[5];
  /// <summary>
  /// heartScriptPool[i] holds the Floaty component of heartPool[i].
  /// </summary>
  public Floaty[] heartScriptPool = new Floaty[5];

  public virtual void Start()
  {
    gameManager = (GameManager) GameObject.Find("GameManager").GetComponent(typeof(GameManager));
    // Props sit at fixed offsets from the bed and are parented to it; the renderer toggles below
    // decide when each is visible.
    medTech1Object = (GameObject) Instantiate(Resources.Load("Prefabs/Med Tech 1"), new Vector3(transform.position.x + 170, transform.position.y, transform.position.z + 50), transform.rotation);
    medTech1Object.transform.parent = transform;
    medTech2Object = (GameObject) Instantiate(Resources.Load("Prefabs/Med Tech 2"), new Vector3(transform.position.x - 50, transform.position.y + 200, transform.position.z + 50), transform.rotation);
    medTech2Object.transform.parent = transform;
    medTech3Object = (GameObject) Instantiate(Resources.Load("Prefabs/Med Tech 3"), new Vector3(transform.position.x - 200, transform.position.y + 150, transform.position.z + 50), transform.rotation);
    medTech3Object.transform.parent = transform;
    // The camera uses an absolute z of -15 rather than an offset from the bed.
    securityCameraObject = (GameObject) Instantiate(Resources.Load("Prefabs/Security Camera"), new Vector3(transform.position.x - 180, transform.position.y + 317, -15), transform.rotation);
    securityCameraObject.transform.parent = transform;
    for (int i = 0; i < heartPool.Length; i++)
    {
      GameObject heartObject = (GameObject) Instantiate(Resources.Load("Prefabs/Heart Floaty"), new Vector3(0, 0, 0), transform.rotation);
      heartPool[i] = heartObject.transform;
      heartScriptPool[i] = (Floaty) heartPool[i].GetComponent(typeof(Floaty));
    }
    healthGain = 3;
  }

  public virtual void GiveMedTech(bool giveMedTech, int upgradeLevel)
  {
    if (giveMedTech)
    {
      // Any level other than 1 or 2 is handled as level 3.
      if (upgradeLevel == 1)
      {
        hasMedTech1 = true;
        medTech1Object.renderer.enabled = true;
        healthGain = 6;
      }
      else if (upgradeLevel == 2)
      {
        hasMedTech2 = true;
        medTech2Object.renderer.enabled = true;
        healthGain = 9;
      }
      else
      {
        hasMedTech3 = true;
        medTech3Object.renderer.enabled = true;
        HireMedic();
        gameManager.usedMedics = true;
      }
    }
    else
    {
      // Removing a level steps healthGain back one stage: level 1 to 3, level 2 to 6.
      if (upgradeLevel == 1)
      {
        hasMedTech1 = false;
        medTech1Object.renderer.enabled = false;
        healthGain = 3;
      }
      else if (upgradeLevel == 2)
      {
        hasMedTech2 = false;
        medTech2Object.renderer.enabled = false;
        healthGain = 6;
      }
      else
      {
        hasMedTech3 = false;
        medTech3Object.renderer.enabled = false;
        // Relies on medic having been set by an earlier HireMedic.
        medic.FireMedic();
      }
    }
  }

  public virtual void HireMedic()
  {
    // Reuses the first idle medic in the GameManager pool if there is one, otherwise spawns a new
    // one and registers it in medicList.
    if (gameManager.medicsForHire.Count > 0)
    {
      medicObject = gameManager.medicsForHire[0].gameObject;
      medic = gameManager.medicsForHire[0];
      medic.fired = false;
      gameManager.medicsForHire.RemoveAt(0);
      Debug.Log("Reassigning medic...");
    }
    else
    {
      medicObject = (GameObject) Instantiate(Resources.Load("Prefabs/Medic"), new Vector3(-750, 90, -5), Quaternion.identity);
      medic = (Medic) medicObject.GetComponent(typeof(Medic));
      gameManager.medicList.Add(medic);
      Debug.Log("Spawning new medic...");
    }
    medic.GetInfirmaryBed(this);
  }

  public virtual void GiveSecurityCamera(bool giveSecurityCamera)
  {
    hasSecurityCamera = giveSecurityCamera;
    if (giveSecurityCamera)
    {
      securityCameraObject.renderer.enabled = true;
      // The camera counts as one guard on this bed's floor; each call adds or removes exactly one.
      gameManager.floor[floor].numGuards += 1;
    }
    else
    {
      securityCameraObject.renderer.enabled = false;
      gameManager.floor[floor].numGuards -= 1;
    }
  }

  public virtual void UpdateTargetPosition(Vector3 worldPosition)
  {
    if (!isEmpty)
    {
      if (prisoner.tag == "Prisoner")
      {
        ((Prisoner) prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromInfirmaryBed(worldPosition, null);
      }
      else
      {
        ((Guard) prisoner.GetComponent(typeof(Guard))).ReleaseGuardFromInfirmaryBed(worldPosition, null);
      }
    }
  }

  /// <summary>
  /// Passes a zero position alongside the station and also moves the occupant's destination
  /// indicator onto it.
  /// </summary>
  public virtual void UpdateTargetPosition(Transform station)
  {
    if (!isEmpty)
    {
      if (prisoner.tag == "Prisoner")
      {
        ((Prisoner) prisoner.GetComponent(typeof(Prisoner))).ReleasePrisonerFromInfirmaryBed(new Vector3(0, 0, 0), station);
        ((Prisoner) prisoner.GetComponent(typeof(Prisoner))).SetDestinationIndicatorAtStation(station);
      }
      else
      {
        ((Guard) prisoner.GetComponent(typeof(Guard))).ReleaseGuardFromInfirmaryBed(new Vector3(0, 0, 0), station);
        ((Guard) prisoner.GetComponent(typeof(Guard))).SetDestinationIndicatorAtStation(station);
      }
    }
  }

  public virtual void ToggleActiveCharacter(bool isActive)
  {
    if (!isEmpty)
    {
      if (prisoner.tag == "Prisoner")
      {
        ((Prisoner) prisoner.GetComponent(typeof(Prisoner))).ToggleActiveSelection(isActive);
      }
      else
      {
        ((Guard) prisoner.GetComponent(typeof(Guard))).ToggleActiveSelection(isActive);
      }
    }
  }

  public virtual void Save()
  {
    // The same position in each list belongs to this bed.
    gameManager.infirmaryBedData_hasMedTech1.Add(hasMedTech1);
    gameManager.infirmaryBedData_hasMedTech2.Add(hasMedTech2);
    gameManager.infirmaryBedData_hasMedTech3.Add(hasMedTech3);
    gameManager.infirmaryBedData_hasSecurityCamera.Add(hasSecurityCamera);
  }

  public virtual IEnumerator Load(int index)
  {
    // Level 1 is applied before level 2, so healthGain ends at 9 when both were saved.
    if (gameManager.infirmaryBedData_hasMedTech1[index]) { GiveMedTech(true, 1); }
    if (gameManager.infirmaryBedData_hasMedTech2[index]) { GiveMedTech(true, 2); }
    if (gameManager.infirmaryBedData_hasSecurityCamera[index]) { GiveSecurityCamera(true); }
    if (gameManager.infirmaryBedData_hasMedTech3[index])
    {
      GiveMedTech(true, 3);
      // Placing the medic is deferred 0.2 seconds after HireMedic assigned it.
      yield return new WaitForSeconds(0.2f);
      medic.PutMedicAtInfirmaryBed();
    }
  }
}
