// Stand-in for the Chartboost Unity SDK: logs the interstitial ad the game asks it to show (not the real SDK).
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static CBLocation HomeScreen { get; } = new CBLocation { name = "HomeScreen" };
		internal string name;
	}

	public class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			UnityEngine.Debug.Log("Chartboost interstitial shown at " + location.name);
		}
	}
}
