// Stand-ins for the mobile plug-ins, whose services are not here: Google Play billing (GoogleIAB,
// answers unpaid: a purchase fails and the inventory holds none; only a test's own call to
// GoogleIAB.Pay makes it pay), Google Play Games sign-in and achievements (PlayGameServices, never
// signed in; its licence check always refuses), AdMob and AdBuddiz ads (no ad ever comes), Flurry
// analytics and Giftiz (they do nothing). Answers come on the next frame, as the plug-ins' native
// callbacks do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;

	public override string ToString() { return productId + " " + price; }
}

public class InventoryItem { }

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	static bool paying;
	static readonly List<string> owned = new List<string>();

	internal static void Reset()
	{
		paying = false;
		owned.Clear();
	}

	// For tests only: from this call on, purchases are paid and kept in the inventory.
	internal static void Pay() { paying = true; }

	public static void init(string publicKey)
	{
		Engine.Post(() => { if (GoogleIABManager.billingSupportedEvent != null) GoogleIABManager.billingSupportedEvent(); });
	}

	// Every product asked for is listed; the store here has no prices to give.
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string sku in owned)
			purchases.Add(new GooglePurchase { productId = sku });
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku, price = "n/a" });
		Engine.Post(() => { if (GoogleIABManager.queryInventorySucceededEvent != null) GoogleIABManager.queryInventorySucceededEvent(purchases, infos); });
	}

	public static void purchaseProduct(string sku)
	{
		if (!paying)
		{
			Engine.Post(() => { if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("Payment declined: " + sku); });
			return;
		}
		owned.Add(sku);
		Engine.Post(() => { if (GoogleIABManager.purchaseSucceededEvent != null) GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = sku }); });
	}

	public static void consumeProduct(string sku)
	{
		bool held = owned.Remove(sku);
		Engine.Post(() =>
		{
			if (held && GoogleIABManager.consumePurchaseSucceededEvent != null)
				GoogleIABManager.consumePurchaseSucceededEvent(new GooglePurchase { productId = sku });
			else if (!held && GoogleIABManager.consumePurchaseFailedEvent != null)
				GoogleIABManager.consumePurchaseFailedEvent("Item not owned: " + sku);
		});
	}
}

public static class GPGManager
{
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action licenseCheckFailedEvent;
	public static Action<string, string> unlockAchievementFailedEvent;
	public static Action<string, bool> unlockAchievementSucceededEvent;
	public static Action<string, string> incrementAchievementFailedEvent;
	public static Action<string, bool> incrementAchievementSucceededEvent;
	public static Action<string, string> submitScoreFailedEvent;
	public static Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
}

public static class PlayGameServices
{
	public static bool isSignedIn() { return false; }

	// Sign-in never succeeds here, and the licence check that comes with it always refuses.
	public static void authenticate()
	{
		Engine.Post(() =>
		{
			if (GPGManager.licenseCheckFailedEvent != null)
				GPGManager.licenseCheckFailedEvent();
			if (GPGManager.authenticationFailedEvent != null)
				GPGManager.authenticationFailedEvent("Not signed in");
		});
	}

	public static void showAchievements() { }
	public static void showLeaderboards() { }

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Engine.Post(() => { if (GPGManager.unlockAchievementFailedEvent != null) GPGManager.unlockAchievementFailedEvent(achievementId, "Not signed in"); });
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		Engine.Post(() => { if (GPGManager.incrementAchievementFailedEvent != null) GPGManager.incrementAchievementFailedEvent(achievementId, "Not signed in"); });
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Engine.Post(() => { if (GPGManager.submitScoreFailedEvent != null) GPGManager.submitScoreFailedEvent(leaderboardId, "Not signed in"); });
	}
}

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroidManager
{
	public static Action dismissingScreenEvent;
	public static Action<string> failedToReceiveAdEvent;
	public static Action receivedAdEvent;
}

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Engine.Post(() => { if (AdMobAndroidManager.failedToReceiveAdEvent != null) AdMobAndroidManager.failedToReceiveAdEvent("No ad to show"); });
	}
}

public static class AdBuddizManager
{
	public static Action<string> didFailToShowAd;
	public static Action didShowAd;
	public static Action didClick;
	public static Action didHideAd;
}

public static class AdBuddizBinding
{
	public static void SetAndroidPublisherKey(string publisherKey) { }
	public static void CacheAds() { }

	public static void ShowAd()
	{
		Engine.Post(() => { if (AdBuddizManager.didFailToShowAd != null) AdBuddizManager.didFailToShowAd("No ad to show"); });
	}
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeInAppPurchaseOnBoot, bool enableTestAds) { }
	public static void onEndSession() { }
	public static void logEvent(string eventName, bool isTimed) { }
}

public static class GiftizBinding
{
	public static void buttonClicked() { }
}
