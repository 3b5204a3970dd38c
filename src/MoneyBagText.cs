using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoneyBagText : MonoBehaviour 
{		
	public UILabel moneyBagText;
	public Color textColor;
	
	IEnumerator Start () 
	{
		textColor = new Color(1,1,1,1);
		
		// The label is fetched before the 0.1 s delay, so FloatUp may be called at once.
		moneyBagText = (UILabel)GetComponent(typeof(UILabel));
		yield return new WaitForSeconds(0.1f);
		
		// Required for iTween to work
		iTween.Init(gameObject);
	}
	
	public void FloatUp () 
	{
		moneyBagText.color = textColor;		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y + 400f, transform.position.z), "easeType", "linear", "speed", 300));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdate", "FadeOut", "time", 1, "easetype", "linear"));
	}
	
	public void FadeOut (float alpha)
	{		
		moneyBagText.color = new Color(textColor.r, textColor.g, textColor.b, alpha);
	}
}
