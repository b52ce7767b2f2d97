/*
 * Forwards share setup and share requests to the current Unity Android activity.
 */
using UnityEngine;

public class SocialSdkController {
	
	public SocialSdkController() {
		
	}
	
	public static void InitSocial(string umengAppKey, string title, string content, string url, bool useQQ, bool useWeixin, bool useWeibo) {
		object[] objectArr = new object[]{umengAppKey, title, content, url, useQQ, useWeixin, useWeibo};
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// objectArr fills Call's params array directly, so initShare receives seven separate
		// arguments, with the three flags boxed as booleans.
		jo.Call("initShare", objectArr);
	}
	
	public static void OpenShare(string shareContent, string shareTitle) {
		Debug.Log(shareTitle);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("openShare", shareContent, shareTitle);
	}

	public static void OpenShare(string shareContent) {
		// An empty title is passed when none is given.
		OpenShare(shareContent, "");
	}
}
