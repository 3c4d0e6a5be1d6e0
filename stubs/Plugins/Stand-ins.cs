// Stand-ins for the ad service (AdBuddiz) and the device's native utilities (Android): they print
// what they were asked to do.
using UnityEngine;

public class AdBuddizBinding
{
	public static void ShowAd()
	{
		Debug.Log("AdBuddiz stand-in: ShowAd");
	}
}

public class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Debug.Log("AndroidNativeUtility stand-in: OpenAppRatingPage " + url);
	}
}
