// Stands in for Unity Ads (UnityEngine.Advertisements): only what the scripts use. The scripts only ask whether
// an ad is ready (the videos themselves go through the ad network bridge), and here one always is.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady() { return true; }
	}

	public enum ShowResult { Failed, Skipped, Finished }
}
