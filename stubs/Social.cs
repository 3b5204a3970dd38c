// Stand-in for Unity's Social API and Game Center platform: no one is signed in here, so no
// achievements load.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) { callback(new SocialPlatforms.IAchievement[0]); }
	}
}
