/*
 * Grants offline money bags when the app resumes, scaled by the time since the stored save
 * timestamp, and handles app lifecycle events: saving on quit or pause, keeping the music position
 * across a pause, and detaching store, games-service and ad handlers when disabled.
 * OnApplicationPause drives the flow: pausing saves and stashes the music time, and unpausing
 * resumes the music and starts the SpawnMoneyBags coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class GameManager : MonoBehaviour
{
	// INSTANCE METHODS ===============================================================
	
	public IEnumerator SpawnMoneyBags()
    {
        if (!canSpawnMoneyBags || money == 9999999000)
        { yield break; }
		
		// The flag is cleared before the three-second wait, so another unpause during that wait
		// exits at the check above instead of spawning a second time.
		canSpawnMoneyBags = false;
		
    	// With no saved timestamp, nothing spawns and the flag stays false.
    	if(PreviewLabs.PlayerPrefs.HasKey("SaveDateTime"))
    	{
			saveDateTime = PreviewLabs.PlayerPrefs.GetString("SaveDateTime");
			DateTime lastTime = DateTime.Parse(saveDateTime);
			
			var currentTime = DateTime.Now;
			var minutesSinceLastSession = 0;
			
			var minMoneyBags = 0;
			var maxMoneyBags = 0;
			
			Debug.Log("Last time is " + lastTime + " and current time is " + currentTime);
			
			// currentTime was captured before this wait, so the three seconds are not counted as
			// elapsed time.
			yield return new WaitForSeconds(3);
			
			// Elapsed minutes come from calendar fields, and any later year counts as 100000. For
			// example, 10:40 to 13:05 on the same day gives 3*60 + (5-40) = 145.
			if(currentTime.Year > lastTime.Year)
				{ minutesSinceLastSession = 100000; }
			else if(currentTime.DayOfYear > (lastTime.DayOfYear+1))
				{ minutesSinceLastSession = ((currentTime.DayOfYear - lastTime.DayOfYear - 1) * ((60*24))) + ((23 - lastTime.Hour) * 60) + (59 - lastTime.Minute) + (currentTime.Hour * 60) + currentTime.Minute; }
			else if(currentTime.DayOfYear == (lastTime.DayOfYear+1))
				{ minutesSinceLastSession = ((23 - lastTime.Hour) * 60) + (59 - lastTime.Minute) + (currentTime.Hour * 60) + currentTime.Minute; }
			else
				{ minutesSinceLastSession = ((currentTime.Hour - lastTime.Hour) * 60) + (currentTime.Minute - lastTime.Minute); }
			
			Debug.Log(minutesSinceLastSession + " minutes since last session.");
			
			
			
			// The thresholds set the upper bag count: at least 360 minutes allows up to 3, at
			// least 60 allows 2, and at least 15 allows 1. 145 minutes therefore allows 0 to 2
			// bags.
			if(minutesSinceLastSession >= (60*6))
				{ Debug.Log("At least 6 hours have passed..."); minMoneyBags = 0; maxMoneyBags = 3; }
			else if(minutesSinceLastSession >= (60*1))
				{ Debug.Log("At least 1 hours have passed..."); minMoneyBags = 0; maxMoneyBags = 2; }
			else if(minutesSinceLastSession >= 15)
				{ Debug.Log("At least 15 minutes have passed..."); minMoneyBags = 0; maxMoneyBags = 1; }
			else
				{ Debug.Log("Less than 15 minutes have passed..."); }
			
			
			
			if(maxMoneyBags > 0
				&& prisonerList.Count > 0)
			{
				for(var i = 0; i < prisonerList.Count; i++)
				{
					// Only prisoners whose routine exists and is in use get bags, and each one
					// rolls its own count. The +1 makes the integer Range upper bound inclusive,
					// and zero remains possible.
					if(prisonerList[i].haveRoutine
						&& prisonerList[i].usingRoutine)
					{
						var numMoneyBags = UnityEngine.Random.Range(minMoneyBags, maxMoneyBags+1);
						
						if(numMoneyBags > 0)
						{
							for(var j = 0; j < numMoneyBags; j++)
							{
								// A pool slot whose x is at or below -2400 is skipped rather than
								// replaced by a later slot, so fewer bags than rolled can appear.
								if(prisonerList[i].workBenchScript.moneyBagPool[j].position.x > -2400)
								{
									prisonerList[i].workBenchScript.moneyBagPool[j].position = new Vector3(prisonerList[i].workBench.position.x, prisonerList[i].workBench.position.y - 10, -40);
									
									// The payout rounds licensePlateValue times maxStrength/500,
									// then multiplies by 15 and by an integer from 5 to 24, since
									// the integer Range excludes 25.
									prisonerList[i].workBenchScript.moneyBagScriptPool[j].PopOut((int)(Mathf.Round((prisonerList[i].workBenchScript.licensePlateValue) * (prisonerList[i].maxStrength/500)) * 15 * UnityEngine.Random.Range(5, 25)));
								}
							}
						}
					}
				}
			}
		}
    }
    
    public void OnApplicationQuit()
	{
		if(saveOnQuit)
			{ SaveGame(); }
	}
    
    public void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			Debug.Log("APPLICATION PAUSED");
			
			if(saveOnQuit)
				{ SaveGame(); }
			
			// While paused, the playback position is kept in the music object's localScale.x,
			// which is read back after unpausing.
			Vector3 musicScale = music.transform.localScale;
			musicScale.x = music.time;
			music.transform.localScale = musicScale;
		}
		
		if(!pauseStatus)
		{
			Debug.Log("APPLICATION UNPAUSED");
			
			// Play starts first and the saved time is applied afterwards, which seeks to the
			// stored position.
			music.Play();
			music.time = music.transform.localScale.x;
			
			StartCoroutine(SpawnMoneyBags());
		}
	}
    
    public void OnDisable()
    {
    	// Ends the analytics session and removes every handler added to the store, games-service
    	// and ad events, so they stop calling into this disabled object.
    	FlurryAndroid.onEndSession();
    	
    	GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
    	GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
    	GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
    	GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
    	GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
    	GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    	GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
    	GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    	
    	GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
    	GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
    	GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
    	GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
    	GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
    	GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
    	GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
    	GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
    	GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
    	
        AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
    	AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
    	AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
    	
    	AdBuddizManager.didFailToShowAd -= DidFailToShowAd;
		AdBuddizManager.didShowAd -= DidShowAd;
		AdBuddizManager.didClick -= DidClick;
		AdBuddizManager.didHideAd -= DidHideAd;
    }
}
