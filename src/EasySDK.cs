using UnityEngine;
using System.Runtime.InteropServices;

public class EasySDK : MonoBehaviour {

	private static EasySDK instance;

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
    public string shareUrl = "http://www.game-studio.example";

    private string mmpayAppId = "YOUR_MMPAY_APP_ID";
    private string mmpayAppSecret = "YOUR_MMPAY_APP_SECRET";

    public string sswAppID = "YOUR_SSW_APP_ID";
    private string sswAppSecret = string.Empty;

    public Texture2D shareimg;

    private string adsMogoKey = "YOUR_ADSMOGO_KEY";

    [DllImport("__Internal", EntryPoint = "_umengShare")]
	public static extern void _umengShare(string shareContent);
    [DllImport("__Internal", EntryPoint = "_umengFeedBack")]
	public static extern void _umengFeedBack();
    [DllImport("__Internal", EntryPoint = "_initAds")]
    public static extern void _initAds(int adsPoint);
    [DllImport("__Internal", EntryPoint = "_showAds")]
    public static extern void _showAds();
    [DllImport("__Internal", EntryPoint = "_hideAds")]
    public static extern void _hideAds();
    [DllImport("__Internal", EntryPoint = "_purchases")]
    public static extern void _purchases(string productID);


    private bool isPause = true;

	
	public static EasySDK Instance {
		get {
			if(instance == null) {
                instance = FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if(instance == null) {
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}
	
	void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		} else {
			if(this != instance) {
				Destroy(this.gameObject);
				return;
			}
			
		}
	}

	// Use this for initialization
	void Start () {
        UmengController.InitUmeng(umengAppKey);
        UmengController.onResume(umengAppKey, UmengController.channel);
        // InitShare
        SocialSdkController.InitSocial(umengAppKey, shareTitle, shareContent, shareUrl
            , shareUseQQ, shareUseWeixin, shareUseWeibo);

	}

	void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus != isPause)
            return;
        if (isPause)
            UmengController.onPause();
        else
            UmengController.onResume(umengAppKey, UmengController.channel);
        isPause = !isPause;
    }

    void OnApplicationQuit(){
        UmengController.onKillProcess();
	}


    void UmengShare(string shareContent)
    {
        SocialSdkController.OpenShare(shareContent);
    }

    void UmengShare(string shareContent, string shareTitle)
    {
        SocialSdkController.OpenShare(shareContent, shareTitle);
    }

	void UmengFeedBack()
	{
        UmengController.UmengFeedBack();
	}
		
		/// <summary>
		/// 分享.
		/// </summary>
		/// <param name="shareContent">Share content.</param>
		public static void CallShare(string shareContent)
    {
        instance.UmengShare(shareContent);
    }

    public static void CallShare(string shareContent,string shareTitle)
    {
        instance.UmengShare(shareContent, shareTitle);
    }
		
		/// <summary>
		/// 反馈.
		/// </summary>
    public static void CallFeedBack()
    {
        instance.UmengFeedBack();
    }


    public static void CallInitAds(int adsPoint)
    {
#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("initAds", adsPoint);
#endif
    }

    public static void CallShowAds()
    {
#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("showAds");
#endif
    }

    public static void CallHideAds()
    {
#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("hideAds");
#endif
    }


		/// <summary>
		/// 购买.
		/// </summary>
	public static void CallPurchases(string payCode){

#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("purchases", payCode);
#endif
	}
    

#if UNITY_ANDROID
    public void SSWSdkConfig(string orientationStr)
    {

    }
#endif

    #region 分享回调

    public void ShareCallBackSuccess()
    {
        Debug.Log("UnityShareCallBackSuccess");
    }
    public void ShareCallBackFailed()
    {
        Debug.Log("UnityShareCallBackFailed");
    }

	public void PaySuccess(string paycode)
	{
		Debug.Log("PaySuccess" + paycode);
	}

	public void PayFailed(string Reason)
	{
		Debug.Log("PayFailed" + Reason);
	}

    #endregion


}
