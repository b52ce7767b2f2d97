/*
 * Wraps the Java UMGameAgent class. InitUmeng sets the channel, initializes the agent with the
 * current activity and starts a level named Game, and the remaining methods forward lifecycle
 * events to the agent.
 */
using UnityEngine;

public class UmengController{
	
	/// <summary>
	/// This is null until InitUmeng runs, and EasySDK passes it to onResume.
	/// </summary>
	public static string channel = null;

	public static void InitUmeng(string appkey){	
		channel = "mumayi";
		//UM Android Unity 1.x, 
		UMGameAgentInit();
		Agent.CallStatic("startLevel","Game");
	}

	public static void UmengFeedBack(){
		// The using blocks dispose both Java handles once ShowFeedback returns.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")){
				jo.Call("ShowFeedback");
			}
		}
	}

	protected static AndroidJavaClass Agent{
		get{
			return SingletonHolder.instance_mobclick;
		}
	}
	protected static AndroidJavaObject Context{
		get{
			return SingletonHolder.instance_context;
		}
	}

	private static class SingletonHolder{
		//独有对象，唯一持有，注意有static修饰
		public static AndroidJavaClass instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
		public static AndroidJavaObject instance_context;
		
		/// <summary>
		/// Runs on first use of Agent or Context. The field initializer above has already created
		/// instance_mobclick, so Init receives it, and the current activity is captured once and
		/// reused.
		/// </summary>
		static SingletonHolder(){
			//初始化反射代理
			UMGameAnalyticsLibForAndroid.UMGameAnalyticsTool.Init(instance_mobclick); 
			using(AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				//此处C#直接调用java语言的静态属性
				instance_context = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}
	
	//初始化
	public static void UMGameAgentInit(){
		Agent.CallStatic("init",Context);
	} 
	
	//开启新的Activity页面事件中调用
	public static void onResume(){
		Agent.CallStatic("onResume",Context);
	}

	public static void onResume(string appkey,string channelId){
		Agent.CallStatic("onResume",Context,appkey,channelId);
	}
	
	//结束Activity页面事件中调用
	public static void onPause(){
		Agent.CallStatic("onPause",Context);
	}
	
	//应用的闪退处理
	public static void onKillProcess(){
		Agent.CallStatic("onKillProcess",Context);
	}
	
}
