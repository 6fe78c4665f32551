using UnityEngine;

public class SSWPlatform
{
	/// <summary>
	/// 初始化
	/// </summary>
	public static void InitSSW(string appid, string secret)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jo2.Call("SSWInit", appid, secret);
		#elif UNITY_IPHONE
		
		#endif
	}
	
	/// <summary>
	/// 上报分数
	/// </summary>
	public static void ReportScore(string score)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jo2.Call("SSWUpdateScore", score);
		#elif UNITY_IPHONE
		
		#endif
	}
	
	/// <summary>
	/// 显示排行榜，根据模块UI编辑器里面设置的默认显示
	/// </summary>
	public static void ShowRank()
	{
		#if UNITY_ANDROID
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jo2.Call("SSWShowRank");
		#elif UNITY_IPHONE
		
		#endif
	}
	
	/// <summary>
	/// 显示排行榜，由score字段降序
	/// </summary>
	public static void ShowRank(bool order)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jo2.Call("SSWShowRank", order);
		#elif UNITY_IPHONE
		
		#endif
	}

    /// <summary>
    /// 显示排行榜，按指定模式
    /// </summary>
    public static void ShowRank(bool order, string mode)
    {
#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("SSWShowRank", order, mode);
#elif UNITY_IPHONE

#endif
    }
}
