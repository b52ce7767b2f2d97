/*
 * Holds share, analytics and ad settings as inspector fields and keeps one persistent instance
 * that routes static calls to the Android-side controllers. Start initializes analytics, the share
 * component and ads, in that order. Pause and resume events are forwarded to analytics. The static
 * Call methods reach private instance methods through the stored instance. SSWSdkConfig writes the
 * same settings into the Android manifest and the iOS parameter header via SDKUtil, and the
 * callback methods only log.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class EasySDK : MonoBehaviour {
	
	private static EasySDK instance = null;

	//ios部分语言
	[DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);

	[DllImport("__Internal")]
	public static extern void _umengFeedBack();

	[DllImport("__Internal")]
	public static extern void _initAds(int adsPoint);

	[DllImport("__Internal")]
	public static extern void _showAds();
	[DllImport("__Internal")]
	public static extern void _hideAds();
	[DllImport("__Internal")]
	public static extern void _purchases(string productID);

	public Texture2D shareimg;
	//Config
	public string umengAppKey = "YOUR_UMENG_APP_KEY";
	public bool shareUseQQ = true;
	public bool shareUseWeixin = true;
	public bool shareUseWeibo = true;
	public string weixinAppId = "YOUR_WEIXIN_APP_ID";
	public string weixinAppSecret = "YOUR_WEIXIN_APP_SECRET";
	public string qqAppId = "YOUR_QQ_APP_ID";
	public string qqAppSecret = "YOUR_QQ_APP_SECRET";
	public string shareTitle = "分享标题";
	private string shareContent = "分享内容";
	public string shareUrl = "http://www.game-site.example";
	private string adsMogoKey = "YOUR_ADSMOGO_KEY";
	
	//SSW广告是否为了调用onPause事件 true 调用(默认)/"False"不调用
	private bool isPause = true;

	public string sswAppId = string.Empty;
	public string sswAppkey = string.Empty;

	
	//创建一个EasySDK的新实例。
	public static EasySDK Instance{
		get{
			// Finds a scene instance on first access, or creates a GameObject named EasySDK to
			// host one.
			if(instance == null){
				instance = FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if (instance == null) {
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}
	void Awake(){
		Debug.Log("awake+++++++EasySDK");
		// The first instance survives scene loads, and any later copy destroys its own GameObject.
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			if (instance != this) {
				Destroy(gameObject);
				return;
			}
		}
	}

	void Start(){
		// InitUmeng sets UmengController.channel, which the onResume call on the next line reads,
		// so these two calls must stay in this order.
		UmengController.InitUmeng(umengAppKey);
		UmengController.onResume(umengAppKey, UmengController.channel);
		SocialSdkController.InitSocial(umengAppKey, shareTitle, shareContent, shareUrl, shareUseQQ, shareUseWeixin, shareUseWeibo);
		SSWPlatform.InitSSWADS(sswAppId);
	}

	void OnApplicationPause(bool pauseStatus){ 
		// Unity reports false once at launch, then true on each pause and false on each resume.
		isPause = pauseStatus;
		// True calls onPause. False calls onResume with the app key and the channel that InitUmeng
		// set in Start.
		if (isPause) {
			UmengController.onPause();
		} else {
			UmengController.onResume(umengAppKey, UmengController.channel);
		}
	}
	
	void OnApplicationQuit(){ 
		UmengController.onKillProcess();
	}

	//share share）
	void UmengShare(string shareContent){
		SocialSdkController.OpenShare(shareContent);
	}

	void UmengShare(string shareContent, string shareTitle){
		SocialSdkController.OpenShare(shareContent, shareTitle);
	}

	//open feedback
	void UmengFeedBack(){
		UmengController.UmengFeedBack();
	}

	void ExitSSW(){
		SSWPlatform.ExitSSWADS();
	}

	//静态方法，供p调动与java交互分享方法
	public static void CallShare(string shareContent){
		// These statics read the instance field rather than the Instance property, so an EasySDK
		// must already have run Awake.
		instance.UmengShare(shareContent);
	}

	public static void CallShare(string shareContent, string shareTitle){
		instance.UmengShare(shareContent, shareTitle);
	}

	//静态方法，供Unity调动与java交互“意见反馈”方法
	public static void CallFeedBack(){
		instance.UmengFeedBack();
	}

	//静态方法，供Unity调动与java交互加载广告方法
	public static void CallInitAds(int adsPoint){
	}

	//静态方法，供Unity调动与java交互显示广告方法
	public static void CallShowAds(){
	}

	//静态方法，供Unity调动与java交互隐藏广告方法
	public static void CallHideAds(){
	}

	//静态方法，供Unity调动与java交互支付方法
	public static void CallPurchases(string productID){
	}

	public void SSWSdkConfig(string orientationStr){
		// orientationStr reaches only the Android manifest, while the iOS header also receives the
		// share title, share URL and ad key.
		SDKUtil.AndriodConfig(shareimg, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, orientationStr);
		SDKUtil.IOSConfig(umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle, shareUrl, adsMogoKey);
	}

	public void ShareCallBack()
	{
		Debug.Log("UnityShareCallBack");
	}

    public void ShareCallBackFailed()
	{
		Debug.Log("UnityShareCallBackFailed");
	}

	//创造支付成功的回调接口
	public void PaySuccess(string productID){
		Debug.Log("PaySuccess-" + productID);
	}
	//创造支付失败的回调接口
	public void PayFailed(string productID){
		Debug.Log("PayFailed-" + productID);
	}

	//exit
	public static void CallExit(){
		instance.ExitSSW();
	}
}
