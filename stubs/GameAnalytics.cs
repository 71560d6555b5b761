// Stand-in for the GameAnalytics Unity SDK: logs the events the game asks it to record (not the real SDK).
namespace GameAnalyticsSDK
{
	public class GameAnalytics
	{
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt)
		{
			UnityEngine.Debug.Log("GameAnalytics business event: " + amount + " " + currency + ", " + itemType + " " + itemId + ", cart " + cartType + ", receipt " + receipt);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			UnityEngine.Debug.Log("GameAnalytics design event: " + eventName + " = " + eventValue);
		}
	}
}
