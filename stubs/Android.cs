// Stand-in for Unity's Android bridge and the Java side behind it: the game's activity (share, feedback,
// purchase, ads and rank board SDKs) and Umeng's UMGameAgent. Every call is printed with its arguments;
// the activity answers openShare with ShareCallBackSuccess and purchases with PayFailed (never paid) on
// the object named EasySDK, as UnitySendMessage would.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string path;

        public AndroidJavaObject(string className) { path = className; }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
            if (methodName == "openShare") UnitySendMessage("ShareCallBackSuccess", "");
            if (methodName == "purchases") UnitySendMessage("PayFailed", "unpaid");
        }

        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(path + "." + fieldName); }

        public void Dispose() { }

        public override string ToString() { return path; }

        void Print(string methodName, object[] args) { Debug.Log(path + "." + methodName + "(" + string.Join(", ", args) + ")"); }

        static void UnitySendMessage(string methodName, string message)
        {
            GameObject target = GameObject.Find("EasySDK");
            if (target != null) target.SendMessage(methodName, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UMGameAnalyticsLibForAndroid
{
    public static class UMGameAnalyticsTool
    {
        public static void Init(UnityEngine.AndroidJavaClass agent) { UnityEngine.Debug.Log("UMGameAnalyticsTool.Init(" + agent + ")"); }
    }
}
