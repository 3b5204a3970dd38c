/*
 * Gives a sprite an outline material chosen by its game object's name, then makes it blink by
 * fading the sprite's alpha out and back in on a fixed cycle. Start is a coroutine that loads
 * materials, caches the sprite and animator, and initializes iTween. Only after about 2.1 seconds
 * of waits does it arm selectionTimer. Update then launches FadeLoop each time the timer elapses,
 * and FadeLoop drives FadeOutline through iTween callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SelectionOutline : MonoBehaviour
{
	private Material basecharMaterial;

	private Material extracharMaterial;

	private tk2dSprite sprite;

	public tk2dSpriteAnimator anim;

	private float selectionTimer;

	private float waitTime;

	public SelectionOutline()
	{
		// Infinity keeps Update idle until Start has cached the sprite that FadeOutline writes to.
		selectionTimer = float.PositiveInfinity;
		waitTime = 1f;
	}

	public virtual IEnumerator Start()
	{
		if (gameObject.name == "Routine Cell Outline" || gameObject.name == "Routine WorkBench Outline")
		{
			basecharMaterial = Resources.Load("Textures/atlas0 material standard") as Material;
			yield return new WaitForSeconds(1f);
			renderer.material = basecharMaterial;
		}
		else if (gameObject.name == "Selection Outline" || gameObject.name == "Selection Outline Station")
		{
			basecharMaterial = Resources.Load("Textures/atlas0 material outline") as Material;
			extracharMaterial = Resources.Load("Textures/atlas0 material extrachar outline") as Material;
			renderer.material = basecharMaterial;
		}
		if (gameObject.name == "DestinationIndicator")
		{
			waitTime = 0.5f;
		}
		yield return new WaitForSeconds(0.1f);
		sprite = (tk2dSprite)GetComponent(typeof(tk2dSprite));
		anim = (tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator));
		iTween.Init(gameObject);
		yield return new WaitForSeconds(2f);
		selectionTimer = Time.time;
	}

	public virtual void Update()
	{
		if (!(Time.time < selectionTimer))
		{
			// Advancing from the old deadline keeps a steady rhythm: with waitTime 1 a fade starts
			// every 2 seconds, and with 0.5 every 1.5 seconds.
			selectionTimer += waitTime + 1f;
			StartCoroutine_Auto(FadeLoop());
		}
	}

	public virtual IEnumerator FadeLoop()
	{
		Hashtable h1 = new Hash();
		h1.Add("from", 1f);
		h1.Add("to", 0f);
		h1.Add("onupdate", "FadeOutline");
		h1.Add("time", 0.5f);
		h1.Add("easetype", "linear");
		iTween.ValueTo(gameObject, h1);
		// The fade-out is not awaited, so this wait counts from its start. With waitTime 1 the
		// sprite is clear from 0.5 to 1 second, then fades back in by 1.5.
		yield return new WaitForSeconds(waitTime);
		Hashtable h2 = new Hash();
		h2.Add("from", 0f);
		h2.Add("to", 1f);
		h2.Add("onupdate", "FadeOutline");
		h2.Add("time", 0.5f);
		h2.Add("easetype", "linear");
		iTween.ValueTo(gameObject, h2);
	}

	public virtual void FadeOutline(float alpha)
	{
		sprite.color = new Color(1f, 1f, 1f, alpha);
	}

	public virtual void SetOutlineMaterial(string charType)
	{
		if (charType == "basechar")
		{
			// Any charType other than "basechar" or "extrachar" leaves the material as it is.
			if (renderer.material != basecharMaterial)
			{
				renderer.material = basecharMaterial;
			}
		}
		else if (charType == "extrachar" && renderer.material != extracharMaterial)
		{
			renderer.material = extracharMaterial;
		}
	}

	public void Main()
	{
	}
}
