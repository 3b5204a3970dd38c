/*
 * xUnit tests of billing, sign-in and ads as the game handles them. Each test starts a
 * tutorial-skipped game, drives the star shop, inventory events, achievements and the game menu,
 * and reads the results from fields, screen text and the log. Count tallies how often a literal
 * line appears in the log. Regex.Escape makes characters such as dots match as themselves.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's side of the mobile plug-ins, on their stand-ins: billing answers unpaid unless a
/// test calls GoogleIAB.Pay(), sign-in and the licence check fail, no ad comes.
/// </summary>
public class PluginTests
{
	static int Count(string log, string line) { return Regex.Matches(log, Regex.Escape(line)).Count; }

	[Fact]
	public void GoldStarPacksFailUnpaidAndAddStarsOncePaid()
	{
		using (Play play = Play.TutorialSkipped())
		{
			Data data = play.Get<Data>("data");
			int bux = play.Get<int>("bux");
			// Without Pay the purchase fails, the failure message shows and bux stays the same.
			play.Do("GetStarsMenu", "GetStars0_Button", "wait 1");
			Assert.Contains("ShortMessageMenu_Message: " + data.failedProductPurchase, play.Screen());
			Assert.Equal(bux, play.Get<int>("bux"));

			GoogleIAB.Pay();
			// The second button comes while the first purchase waits for its answer: it is ignored.
			play.Do("DisableMenu", "GetStarsMenu", "GetStars0_Button", "GetStars2_Button", "wait 1");
			Assert.Equal(bux + 10, play.Get<int>("bux"));
			play.Do("GetStars1_Button", "wait 1", "GetStars2_Button", "wait 1");
			// Packs 0, 1 and 2 add 10, 75 and 400, for 485 over the start. The n0 format adds
			// group separators to the label.
			Assert.Equal(bux + 10 + 75 + 400, play.Get<int>("bux"));
			Assert.Contains("BuxLabel: " + (bux + 485).ToString("n0"), play.Screen());
			// Four attempts are logged: the first unpaid one and three paid ones. The ignored
			// press logs none.
			Assert.Equal(4, Count(play.Log, "ANDROID BILLING: Attempting product purchase..."));
			foreach (string sku in new[] { "stars1", "stars2", "stars3" })
				Assert.Contains("ANDROID BILLING: Consumed product com.telnolin.warden." + sku + ".", play.Log);
		}
	}

	[Fact]
	public void InventoryConsumesLeftoverStarsAndAStoreMissingAProductStopsPurchases()
	{
		using (Play play = Play.TutorialSkipped())
		{
			GameManager manager = play.Manager;
			// The inventory built from skus lists every product at a price of 1.
			string[] skus = play.Get<string[]>("skus");
			int bux = play.Get<int>("bux");
			List<GoogleSkuInfo> all = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
				all.Add(new GoogleSkuInfo { productId = sku, price = "1" });
			// An owned, unconsumed product (index 2) is consumed when the inventory event arrives.
			// It adds no bux and does not set purchasedWardensQuarters.
			manager.queryInventorySucceededEvent(new List<GooglePurchase> { new GooglePurchase { productId = skus[2] } }, all);
			play.Do("wait 1");
			Assert.Contains("Found consumable product " + skus[2] + " that was not consumed. Consuming now...", play.Log);
			Assert.Equal(bux, play.Get<int>("bux"));
			Assert.False(play.Get<bool>("purchasedWardensQuarters"));

			// GetRange(1, 3) leaves out product 0, and this fails the query. After that, even a
			// paid purchase is refused before any attempt is logged.
			manager.queryInventorySucceededEvent(new List<GooglePurchase>(), all.GetRange(1, 3));
			Assert.Contains("ANDROID BILLING: Failed to query inventory. Error: Server SKUs did not match local SKUs.", play.Log);
			GoogleIAB.Pay();
			play.Do("GetStarsMenu", "GetStars0_Button", "wait 1");
			Assert.Contains("ShortMessageMenu_Message: " + play.Get<Data>("data").failedAttemptProductPurchase, play.Screen());
			Assert.DoesNotContain("Attempting product purchase", play.Log);
			Assert.Equal(bux, play.Get<int>("bux"));
		}
	}

	[Fact]
	public void NotSignedInAchievementsAndLeaderboardsFailToReportAndAreKeptForLater()
	{
		using (Play play = Play.TutorialSkipped())
		{
			// The licence check fails at start without putting a message on screen.
			Assert.Contains("GOOGLE PLAY: License check failed.", play.Log);
			Assert.DoesNotContain("ShortMessageMenu_Message", play.Screen());
			// The fifth floor earns achievement 001; a milestone with an inmate's income sets a best period.
			play.Do("tap 320 534", "FloorMenu1_Button", "FloorMenu1_BuyButton", "FloorMenu1_BuyButton", "FloorMenu1_BuyButton", "DisableMenu");
			Assert.Equal(1, Count(play.Log, "Failed to report achievement. Not signed into Google Play."));
			// The one achievement fails to report, and its status at index 1 stays
			// WaitingForUnlock so it can be sent later.
			Assert.Equal(AchievementStatus.WaitingForUnlock, play.Get<AchievementStatus[]>("achievementStatus")[1]);
			// A hired prisoner and a forced review close a milestone, which tries to post a
			// leaderboard score.
			play.Do("PeopleButton", "GetPrisoner", "wait 3", "DisableMenu", "wait 20", "DebugStartReview", "wait 2", "DisableMenu");
			Assert.Contains("Failed to report leaderboard score. Not signed in to Google Play.", play.Log);

			play.Do("GameCenterButton", "ViewGooglePlayAchievements", "wait 1");
			Assert.Contains("ShortMessageMenu_Message: " + play.Get<Data>("data").failedGooglePlayAuthText, play.Screen());
			play.Do("DisableMenu", "GameCenterButton", "ViewGooglePlayLeaderboards", "wait 1");
			Assert.Equal(2, Count(play.Log, "Attempting to authenticate Google Play..."));
			// Two sign-in attempts are logged here against three failures.
			Assert.Equal(3, Count(play.Log, "GOOGLE PLAY: Failed to authenticate user with error: Not signed in"));

			play.Do("quit");
			play.Restart();
			play.Do("wait 5");
			// After the restart, the achievement kept as waiting is tried again just before GAME
			// LOADED. Removing carriage returns lets the check hold with either line ending.
			Assert.Contains("Failed to report achievement. Not signed into Google Play.\nGAME LOADED", play.Log.Replace("\r", ""));
		}
	}

	[Fact]
	public void NoBannerComesNoAdAfterAMilestoneAndGiftizStaysHidden()
	{
		using (Play play = Play.TutorialSkipped())
		{
			Assert.DoesNotContain("Lowering upper HUD", play.Log);
			// No banner arrives, so the upper HUD stays at y 0.
			Assert.Equal(0f, GameObject.Find("UpperHUDContent").transform.localPosition.y);
			// Unrated, the first milestone closed brings the rate prompt instead of an ad.
			play.Do("DebugStartReview", "wait 2", "DisableMenu", "wait 1");
			Assert.True(play.Get<bool>("menuRateGame"));
			Assert.DoesNotContain("No ad", play.Log);
			play.Do("RateGameNever", "DebugStartReview", "wait 2", "DisableMenu", "wait 1");
			// After RateGameNever, the next milestone tries an ad and logs one no-ad error.
			Assert.Equal(1, Count(play.Log, "DEBUG MESSAGE: No ad due to error: "));

			play.Do("GameButton", "GiftizButton");
			// Pressing GiftizButton leaves the Giftiz button hidden, and the music volume control
			// is shown.
			Assert.False(play.Get<GameObject>("gameMenuGiftizButton").activeSelf);
			Assert.True(play.Get<GameObject>("gameMenuMusicVolumeDefault").activeSelf);
		}
	}
}
