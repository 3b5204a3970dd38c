/*
 * Shows a character's health bar for a while after its health changes, then hides it. Start spawns
 * the bar as a child and finds its fill piece. UpdateHealthBar stores health as a fraction of the
 * maximum and starts a 20-second timer. Update counts that timer down, stretching the fill to the
 * fraction while it runs and hiding the bar once it lapses.
 */
using UnityEngine;

[System.Serializable]
public class HealthBar : MonoBehaviour
{
  /// <summary>
  /// Used directly as the fill piece's x scale, so 1 is full width.
  /// </summary>
  public float healthBar;
  private float showHealthBarTimer;
  public GameObject healthBarObject;
  private GameObject healthBarFullObject;

  public virtual void Start()
  {
    healthBarObject = (GameObject)Instantiate(Resources.Load("Prefabs/HealthBar"), new Vector3(0, 0, transform.position.z - 2), Quaternion.identity);
    healthBarObject.transform.parent = transform;
    foreach (Transform child in healthBarObject.transform)
    {
      // If several children share this name, the last one found is kept.
      if (child.name == "HealthBarFull")
      {
        healthBarFullObject = child.gameObject;
      }
    }
    UpdateHealthBarPosition("Standing");
    // Runs after placement, so a fraction set by InitHealthBar before Start is replaced with 1.
    healthBar = 1;
  }

  public virtual void Update()
  {
    if (showHealthBarTimer > 0)
    {
      showHealthBarTimer -= Time.deltaTime;
      if (healthBarObject.activeSelf == false) { healthBarObject.SetActive(true); }
      // For example, 30 of 60 health gives 0.5 and a half-width fill.
      healthBarFullObject.transform.localScale = new Vector3(healthBar , healthBarFullObject.transform.localScale.y, healthBarFullObject.transform.localScale.z);
    }
    else
    {
      if (healthBarObject.activeSelf == true) { healthBarObject.SetActive(false); }
    }
  }

  public virtual void UpdateHealthBarPosition(string position)
  {
    // Each branch sets x and then y in two steps, keeping the other coordinates; an unknown string
    // leaves the bar where it is.
    if (position == "Standing")
    {
      healthBarObject.transform.position = new Vector3(transform.position.x, healthBarObject.transform.position.y, healthBarObject.transform.position.z);
      healthBarObject.transform.position = new Vector3(healthBarObject.transform.position.x, transform.position.y + 220, healthBarObject.transform.position.z);
    }
    else if (position == "Infirmary")
    {
      healthBarObject.transform.position = new Vector3(transform.position.x + 140, healthBarObject.transform.position.y, healthBarObject.transform.position.z);
      healthBarObject.transform.position = new Vector3(healthBarObject.transform.position.x, transform.position.y + 190, healthBarObject.transform.position.z);
    }
    else if (position == "Gym1")
    {
      healthBarObject.transform.position = new Vector3(transform.position.x, healthBarObject.transform.position.y, healthBarObject.transform.position.z);
      healthBarObject.transform.position = new Vector3(healthBarObject.transform.position.x, transform.position.y + 180, healthBarObject.transform.position.z);
    }
    else if (position == "Gym2")
    {
      healthBarObject.transform.position = new Vector3(transform.position.x + 235, healthBarObject.transform.position.y, healthBarObject.transform.position.z);
      healthBarObject.transform.position = new Vector3(healthBarObject.transform.position.x, transform.position.y + 140, healthBarObject.transform.position.z);
    }
    else if (position == "Gym3")
    {
      healthBarObject.transform.position = new Vector3(transform.position.x + 65, healthBarObject.transform.position.y, healthBarObject.transform.position.z);
      healthBarObject.transform.position = new Vector3(healthBarObject.transform.position.x, transform.position.y + 260, healthBarObject.transform.position.z);
    }
  }

  public virtual void UpdateHealthBar(int health, float maxHealth)
  {
    healthBar = (float) health / maxHealth;
    // Zero or negative health hides the bar on the next Update instead of showing it empty.
    if (healthBar > 0)
    {
      showHealthBarTimer = 20f;
    }
    else
    {
      showHealthBarTimer = 0f;
    }
  }

  public virtual void InitHealthBar(int health, float maxHealth)
  {
    // Starts no timer, so nothing is drawn until UpdateHealthBar runs.
    healthBar = (float) health / maxHealth;
  }
}
