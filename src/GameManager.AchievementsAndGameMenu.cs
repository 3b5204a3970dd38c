/*
 * Reports achievement progress and leaderboard scores through PlayGameServices, mapping short game
 * identifiers such as "014" or "Leaderboard002" to ID keys before sending. The check methods scan
 * prisoners, furniture or the inspection counter and call ReportAchievement once their condition
 * holds. The event methods only log results, except that authentication success sets
 * shouldBeSignedInWithGooglePlay and authentication failure can open the short message menu. The
 * remaining methods keep the music volume and its game menu slider in step and hide or forward the
 * Giftiz button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour
{
	/// <summary>
	/// The identifier is used twice: parsed as an index into achievementStatus (for example "014"
	/// gives 14) and matched as text to pick the ID key. int.Parse throws on a non-numeric
	/// identifier before anything else runs.
	/// </summary>
	public virtual void ReportAchievement(string identifier, int percent)
	{
		var id = int.Parse(identifier);
		// Achievements already marked Unlocked are skipped entirely, so repeated reports cost
		// nothing.
		if (achievementStatus[id] != AchievementStatus.Unlocked)
		{
			if (percent >= 100)
			{
				// The status changes before the sign-in check, so a 100% report made while signed
				// out still leaves the achievement WaitingForUnlock.
				achievementStatus[id] = AchievementStatus.WaitingForUnlock;
			}
			// An identifier not listed below leaves key null.
			string key = null;
			switch (identifier)
			{
				case "001":
					key = "ACHIEVEMENT_ID_001";
					break;
					
				case "002":
					key = "ACHIEVEMENT_ID_002";
					break;
					
				case "003":
					key = "ACHIEVEMENT_ID_003";
					break;
					
				case "004":
					key = "ACHIEVEMENT_ID_004";
					break;
					
				case "005":
					key = "ACHIEVEMENT_ID_005";
					break;
					
				case "006":
					key = "ACHIEVEMENT_ID_006";
					break;
					
				case "007":
					key = "ACHIEVEMENT_ID_007";
					break;
					
				case "008":
					key = "ACHIEVEMENT_ID_008";
					break;
					
				case "009":
					key = "ACHIEVEMENT_ID_009";
					break;
					
				case "010":
					key = "ACHIEVEMENT_ID_010";
					break;
					
				case "011":
					key = "ACHIEVEMENT_ID_011";
					break;
					
				case "012":
					key = "ACHIEVEMENT_ID_012";
					break;
					
				case "013":
					key = "ACHIEVEMENT_ID_013";
					break;
					
				case "014":
					key = "ACHIEVEMENT_ID_014";
					break;
					
				case "015":
					key = "ACHIEVEMENT_ID_015";
					break;
					
				case "016":
					key = "ACHIEVEMENT_ID_016";
					break;
					
				case "017":
					key = "ACHIEVEMENT_ID_017";
					break;
					
				case "018":
					key = "ACHIEVEMENT_ID_018";
					break;
					
				case "019":
					key = "ACHIEVEMENT_ID_019";
					break;
					
				case "020":
					key = "ACHIEVEMENT_ID_020";
					break;
					
				case "021":
					key = "ACHIEVEMENT_ID_021";
					break;
					
				case "022":
					key = "ACHIEVEMENT_ID_022";
					break;
					
				case "023":
					key = "ACHIEVEMENT_ID_023";
					break;
					
				case "024":
					key = "ACHIEVEMENT_ID_024";
					break;
					
				case "025":
					key = "ACHIEVEMENT_ID_025";
					break;
					
				case "026":
					key = "ACHIEVEMENT_ID_026";
					break;
					
				case "027":
					key = "ACHIEVEMENT_ID_027";
					break;
					
				case "028":
					key = "ACHIEVEMENT_ID_028";
					break;
					
				case "029":
					key = "ACHIEVEMENT_ID_029";
					break;
					
				case "030":
					key = "ACHIEVEMENT_ID_030";
					break;
					
				case "031":
					key = "ACHIEVEMENT_ID_031";
					break;
					
				case "032":
					key = "ACHIEVEMENT_ID_032";
					break;
					
				default:
					break;
			}
			if (PlayGameServices.isSignedIn())
			{
				// A full report unlocks outright; smaller percents go to one of the two increment
				// branches below.
				if (percent >= 100)
				{
					PlayGameServices.unlockAchievement(key, true);
				}
				else if (identifier == "008")
				{
					// achievement008increments holds the last percent sent for "008", so only the
					// difference is sent. If 40 was stored and 55 arrives, 15 is sent and 55
					// stored; 55 or less arriving again sends nothing.
					if (percent > achievement008increments)
					{
						PlayGameServices.incrementAchievement(key, percent - achievement008increments);
						Debug.Log(("Attempting to increment Millionaire\'s Club achievement from " + achievement008increments) + "% to " + percent + "%...");
						achievement008increments = percent;
					}
				}
				else
				{
					// Every other partial report adds exactly one step, whatever the percent
					// value.
					PlayGameServices.incrementAchievement(key, 1);
					Debug.Log(("Incrementing achievement " + identifier) + " at " + percent + "%");
				}
			}
			else
			{
				Debug.Log("Failed to report achievement. Not signed into Google Play.");
			}
		}
	}

	public virtual void Result(bool result)
	{
		if (result)
		{
			Debug.Log("Successfully reported achievement progress.");
		}
		else
		{
			Debug.Log("Failed to report achievement.");
		}
	}

	/// <summary>
	/// Waits 0.2 seconds first, then requires a non-empty prisoner list in which every prisoner's
	/// maxStrength is at least 250.
	/// </summary>
	public virtual IEnumerator CheckForAchievement014()
	{
		yield return new WaitForSeconds(0.2f);
		if (prisonerList.Count == 0)
		{
			yield break;
		}
		for (int i = 0; i < prisonerList.Count; i++)
		{
			if (prisonerList[i].maxStrength < 250)
			{
				yield break;
			}
		}
		ReportAchievement("014", 100);
		yield break;
	}

	/// <summary>
	/// Each infirmary bed, weight bench, work bench and cell must have its upgrade; any missing one
	/// returns early. Empty collections pass their loop without blocking.
	/// </summary>
	public virtual void CheckForAchievement024()
	{
		for (int i = 0; i < infirmaryBeds.Count; i++)
		{
			if (!infirmaryBeds[i].hasMedTech2)
			{
				return;
			}
		}
		for (int i = 0; i < weightBenches.Count; i++)
		{
			if (!weightBenches[i].hasBroFlex2)
			{
				return;
			}
		}
		for (int i = 0; i < workBenches.Count; i++)
		{
			if (!workBenches[i].hasIndPowerTools)
			{
				return;
			}
		}
		for (int i = 0; i < cells.Count; i++)
		{
			if (!cells[i].hasPillows)
			{
				return;
			}
		}
		ReportAchievement("024", 100);
	}

	public virtual void CheckForAchievement021()
	{
		// Progress is ten percent per inspection: 7 inspections report 70, and 10 report 100,
		// which triggers the unlock. Above 10, nothing is reported.
		if (numTotalInspections <= 10)
		{
			ReportAchievement("021", numTotalInspections * 10);
		}
	}

	public virtual void ReportLeaderBoardScore(string identifier, int result)
	{
		string key = null;
		switch (identifier)
		{
			case "Leaderboard001":
				key = "LEADERBOARD_ID_001";
				break;
				
			case "Leaderboard002":
				key = "LEADERBOARD_ID_002";
				break;
				
			case "Leaderboard003":
				key = "LEADERBOARD_ID_003";
				break;
				
			case "Leaderboard004":
				key = "LEADERBOARD_ID_004";
				break;
				
			default:
				break;
		}
		// Scores for every leaderboard except Leaderboard001 are multiplied by 100 before
		// submission, so 37 is sent as 3700.
		if (identifier != "Leaderboard001")
		{
			result *= 100;
		}
		if (PlayGameServices.isSignedIn())
		{
			PlayGameServices.submitScore(key, result);
		}
		else
		{
			Debug.Log("Failed to report leaderboard score. Not signed in to Google Play.");
		}
	}

	public virtual void LeaderBoardResult(bool result)
	{
		if (result)
		{
			Debug.Log("Successfully reported leaderboard score.");
		}
		else
		{
			Debug.Log("Failed to report leaderboard score.");
		}
	}

	public virtual void authenticationSucceededEvent(string param)
	{
		shouldBeSignedInWithGooglePlay = true;
		Debug.Log("GOOGLE PLAY: Authenticated user: " + param);
	}

	public virtual void authenticationFailedEvent(string error)
	{
		// The failure message is shown only more than 10 seconds after sessionStartTime; earlier
		// failures are only logged.
		if (Time.time > sessionStartTime + 10)
		{
			shortMessageMenuMessage.text = data.failedGooglePlayAuthText;
			EnableMenu("menuShortMessage");
		}
		Debug.Log("GOOGLE PLAY: Failed to authenticate user with error: " + error);
	}

	public virtual void licenseCheckFailedEvent()
	{
		Debug.Log("GOOGLE PLAY: License check failed.");
	}

	public virtual void unlockAchievementFailedEvent(string achievementId, string error)
	{
		Debug.Log(("GOOGLE PLAY: Failed to unlock achievement with ID: " + achievementId) + ", with error: " + error);
	}

	public virtual void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		Debug.Log(("GOOGLE PLAY: Unlocked achievement with ID: " + achievementId) + ", newlyUnlocked: " + newlyUnlocked);
	}

	public virtual void incrementAchievementFailedEvent(string achievementId, string error)
	{
		Debug.Log(("GOOGLE PLAY: Failed to increment achievement with ID: " + achievementId) + ", with error: " + error);
	}

	public virtual void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		Debug.Log(("GOOGLE PLAY: Incremented achievement with ID: " + achievementId) + ", newlyUnlocked: " + newlyUnlocked);
	}

	public virtual void submitScoreFailedEvent(string leaderboardId, string error)
	{
		Debug.Log(("GOOGLE PLAY: Failed to submit leaderboard score with ID: " + leaderboardId) + ", with error: " + error);
	}

	public virtual void submitScoreSucceededEvent(string leaderboardId, System.Collections.Generic.Dictionary<string, object> scoreReport)
	{
		Debug.Log("GOOGLE PLAY: Submitted score to leaderboard with ID: " + leaderboardId);
	}

	public virtual void AdjustMusicVolume()
	{
		// The slider's 0 to 1 value maps to a music volume from 0 to 0.5.
		music.volume = musicVolumeSlider.sliderValue * 0.5f;
		Debug.Log("Changing music volume to " + music.volume);
	}

	public virtual void PlayAudio(string thisClip)
	{
		switch (thisClip)
		{
			case "SearchComplete":
				audio.PlayOneShot(chatBubbleSound, 1);
				break;
				
			default:
				break;
		}
	}

	/// <summary>
	/// Switches back to the default volume slider and hides the Giftiz slider and button.
	/// </summary>
	public virtual void UpdateGiftizButton()
	{
		usingGiftizButton = false;
		musicVolume = gameMenuMusicVolumeDefault;
		musicVolumeSlider = musicVolume.GetComponent<UISlider>();
		// This is the inverse of AdjustMusicVolume's scaling, so a volume of 0.3 puts the slider
		// at 0.6.
		musicVolumeSlider.sliderValue = music.volume * 2;
		NGUITools.SetActive(gameMenuMusicVolumeDefault, true);
		NGUITools.SetActive(gameMenuMusicVolumeGiftiz, false);
		NGUITools.SetActive(gameMenuGiftizButton, false);
	}

	public virtual void GiftizButton()
	{
		GiftizBinding.buttonClicked();
	}
}
