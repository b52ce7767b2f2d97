/*
 * Static wrappers that each look up the current Unity activity through
 * com.unity3d.player.UnityPlayer and invoke a Java method of the given name on it. Nothing is
 * cached, so every call fetches the activity afresh. The calls work only on Android, where the
 * activity must define methods matching these names and argument lists.
 */
using UnityEngine;

public class SSWPlatform {

	public SSWPlatform(){
	}

	//初始化SDK
	public static void InitSSW(string appid, string secret){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("SSWInit", appid, secret);
	}
	
	//初始化广告
	public static void InitSSWADS(string appid){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// A fixed label string is passed as the second argument, alongside the app id.
		currentActivity.Call("initSSWAD", appid, "游戏大厅");
	}

	//退出页面
	public static void ExitSSWADS(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("exitSSW");
	}

	//上传积分
	public static void ReportScore(string score){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// The score is passed as a string, so callers convert it first.
		currentActivity.Call("SSWUpdateScore", score);
	}

	//展示打开排行榜页面
	public static void ShowRank(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("SSWShowRank");
	}

	//展示打开排行榜页面且切换排序
	public static void ShowRank(bool order){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// The three ShowRank overloads reach Java overloads of SSWShowRank with zero, one or two
		// arguments.
		currentActivity.Call("SSWShowRank", order);
	}
	
	//展示打开排行榜页面且切换排序切换模式
	public static void ShowRank(bool order, string mode){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("SSWShowRank", order, mode);
	}




}
