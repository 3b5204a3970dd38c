using UnityEngine;
using System;

// script for showing current number of frames per second

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval;

	float accum;
	int frames;
	float timeleft;
	UILabel label;
	
	public FramesPerSecond()
	{
		this.updateInterval = 0.5f;
	}
	
	public virtual void Start()
	{
		if (GetComponent(typeof(UILabel)) == null)
		{
			print("FramesPerSecond needs a UILabel component!");
			enabled = false;
			return;
		}
		label = (UILabel)GetComponent(typeof(UILabel));
		timeleft = updateInterval;
	}
	
	public virtual void Update()
	{
		timeleft = timeleft - Time.deltaTime;
		// Adds the instantaneous rate scaled by timeScale, so slow motion lowers the shown value.
		accum = accum + (Time.timeScale / Time.deltaTime);
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0)
		{
			// display two fractional digits (f2 format)
			label.text = string.Empty + (accum / frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
