// Stand-in for the GameAnalytics SDK: prints each call; nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void Initialize() => Host.Print("analytics initialized");
		public static void NewDesignEvent(string eventName) => Host.Print("analytics design event " + eventName);
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score) =>
			Host.Print("analytics progression event " + status + ":" + progression01 + ":" + progression02 + " " + score);
	}
}
