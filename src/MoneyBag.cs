/*
 * Shows money dropped as a bag that pops out along a random arc and, when picked up, credits the
 * GameManager and flies off screen. spawned marks a bag as in use, and PickUp parks the bag at
 * (0,0,-40) and clears spawned two seconds later so the object can be reused.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoneyBag : MonoBehaviour 
{
	private GameManager gameManager;
	private Vector3[] moneyBagPath = new Vector3[4];
	private int polarity;
	private float distance;
	
	public bool spawned;
	private int moneyValue;
	
	IEnumerator Start () 
	{
		gameManager = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		yield return new WaitForSeconds(0.1f);
		
		// Required for iTween to work
		iTween.Init(gameObject);
	}
	
	public void PopOut (int thisValue) 
	{
		spawned = true;
		moneyValue = thisValue;
		
		// Polarity picks a left or right arc, and distance scales its width. For example, 0.5 to
		// the right peaks 150 up and lands 122.5 right at the starting height.
		if(UnityEngine.Random.value <= 0.5) polarity = -1;
		else polarity = 1;
		distance = UnityEngine.Random.Range(0f,1f);
		
		moneyBagPath[0] = new Vector3(transform.position.x + (70 * distance * polarity), transform.position.y + 150, transform.position.z);
		moneyBagPath[1] = new Vector3(transform.position.x + (140 * distance * polarity), transform.position.y + 150, transform.position.z);
		moneyBagPath[2] = new Vector3(transform.position.x + (210 * distance * polarity), transform.position.y + 75, transform.position.z);
		moneyBagPath[3] = new Vector3(transform.position.x + (245 * distance * polarity), transform.position.y + 0, transform.position.z);
		
		iTween.MoveTo(gameObject, iTween.Hash("path", moneyBagPath, "easeType", "easeInQuad", "speed", 900));
	}
	
	public IEnumerator PickUp () 
	{
		// The money is credited at once, before the bag finishes flying 1500 units up and to the
		// left.
		gameManager.GetMoneyBag(moneyValue, transform.position);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x - 1500f, transform.position.y + 1500, transform.position.z), "easeType", "linear", "speed", 3000));
		yield return new WaitForSeconds(2f);	

		transform.position = new Vector3(0,0,-40);
		spawned = false;
	}
}
