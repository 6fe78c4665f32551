using UnityEngine;

public class SocialSdkController
{

    /// <summary>
    /// 初始化分享. 微信、朋友圈、新浪微博、QQ
    /// </summary>
    public static void InitSocial(string umengAppKey, string title, string content, string url
        , bool useQQ, bool useWeixin, bool useWeibo)
    {
#if UNITY_ANDROID
        object[] args = {umengAppKey,
                            title,
							content,
                            url,
                            useQQ, useWeixin, useWeibo};
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("initShare", args);
#elif UNITY_IPHONE
        
#endif
    }

    public static void OpenShare(string shareContent, string shareTitle)
    {
        Debug.Log(shareTitle);
#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("openShare", shareContent, shareTitle);

#elif UNITY_IPHONE

#endif
    }

    public static void OpenShare(string shareContent)
    {
        OpenShare(shareContent, string.Empty);
    }
}
