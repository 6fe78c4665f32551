using System;
using UnityEngine;
using UMGameAnalyticsLibForAndroid;


public class UmengController
{

    public static String channel = null;

    public static void InitUmeng(string appkey)
				{
				channel = "360";
        UMGameAgentInit();
              
		Agent.CallStatic("startLevel", "Game");
    }

 
    public static void UmengFeedBack()
    {
		#if UNITY_ANDROID
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jo.GetStatic<AndroidJavaObject>("currentActivity");

        jo2.Call("ShowFeedback");
		#elif UNITY_IPHONE
        
		#endif
    }

    protected static AndroidJavaClass Agent 					//直接访问umeng com.umeng.analytics.game.UMGameAgent
	{
      	get { 
					return  SingletonHolder.instance_mobclick;
		} 
    }
	
 
	protected static AndroidJavaObject Context 					//直接访问Unity Activity对象
    {
        get {
			return SingletonHolder.instance_context;
        }
    }

    private static class SingletonHolder {
			
		public static AndroidJavaClass instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
	
		public static AndroidJavaObject instance_context;
		
		static SingletonHolder (){
				
				UMGameAnalyticsTool.Init (instance_mobclick);
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			
				instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");

			}
		}
		
	}

	
	public static void UMGameAgentInit()
	{
      
		Agent.CallStatic("init", Context); 

	}
							    
    #region 官方示例
    public static void onResume()
    {
        Agent.CallStatic("onResume", Context);    
    }
    
	public static void onResume(string appkey,string channelId)
    {
		Agent.CallStatic("onResume", Context, appkey, channelId);    
    }
	
	public static void onPause()
	{
		Agent.CallStatic("onPause", Context);    
	}
    
	public static void onKillProcess()
    {
       Agent.CallStatic("onKillProcess", Context);    
    }



    #endregion


}
