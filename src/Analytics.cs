/*
 * Static helpers that send GameAnalytics events: design events whose id is the parts joined by
 * colons, and level start, complete and fail progression events filed under GamePlay and Level,
 * with the level number as the score.
 */
using GameAnalyticsSDK;

public static class Analytics 
{
	public static void init()
	{
		GameAnalytics.Initialize();
	}

	public static void LogScreen(string screenName)
	{
		GameAnalytics.NewDesignEvent("screenName:" + screenName);
	}

	public static void LogEvent(string eventCategory, string eventName, float value)
	{
		// The float is turned into text inside the id; for example, category Ad, name Shown and
		// value 1 give the event id Ad:Shown:1.
		GameAnalytics.NewDesignEvent(eventCategory +  ":" + eventName + ":" + value);
	}

	public static void LogLevelStart(int levelNo)
	{
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "GamePlay", "Level", levelNo);
	}

	public static void LogLevelComplete(int levelNo)
	{
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GamePlay", "Level", levelNo);
	}

	public static void LogLevelFail(int levelNo)
	{
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "GamePlay", "Level", levelNo);
	}
}
