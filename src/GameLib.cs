/*
 * Static bridge from Unity to an Android Java class. Each call opens the class named by
 * JniPackageName, invokes one static method, and disposes the reference when its using block ends.
 * When IsDebug is set the native calls are skipped, and MessageHint prints to the Unity console
 * instead.
 */
using UnityEngine;

/// <summary>
/// 游戏库:提供调用jni的相关函数
/// </summary>

public class GameLib
{
    public const string JniPackageName = "cn.ht.tools.GameJni";

    /// <summary>
    /// Set true to run off-device. Every method here then returns before touching Java, except
    /// MessageHint, which falls back to Debug.Log.
    /// </summary>
    public static bool IsDebug = false;
    /// <summary>
    /// 展示广告
    /// </summary>
    public static void ShowAD()
    {
        if (IsDebug) return;
        // Reports a ShowAD event with argument "1" through the native event log before asking Java
        // to show the ad.
        AddGameEvent(Enum_GameLogEvent.ShowAD, "1");
        using (AndroidJavaClass jc = new AndroidJavaClass(JniPackageName))
        {
            jc.CallStatic("ShowAd");
        }
    }
    /// <summary>
    /// 显示消息内容
    /// </summary>
    /// <param name="msg"></param>
    public static void MessageHint(string msg)
    {
        if (IsDebug)
        {
            Debug.Log(msg);
            return;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass(JniPackageName))
        {
            jc.CallStatic("MessageHint",msg);
        }
    }

    /// <summary>
    /// 日志输出
    /// </summary>
    /// <param name="type"></param>
    /// <param name="arg"></param>
    public static void AddGameEvent(Enum_GameLogEvent type ,string arg = "")
    {
        // Maps the four listed event values to their enum names and forwards them to the string
        // overload. A value that matches no case sends nothing.
        switch (type)
        {
            case Enum_GameLogEvent.StartApp:
                AddGameEvent(Enum_GameLogEvent.StartApp.ToString(), arg);
                break;
            case Enum_GameLogEvent.StartGame:
                AddGameEvent(Enum_GameLogEvent.StartGame.ToString(), arg);
                break;
            case Enum_GameLogEvent.GameOver:
                AddGameEvent(Enum_GameLogEvent.GameOver.ToString(), arg);
                break;
            case Enum_GameLogEvent.ShowAD:
                AddGameEvent(Enum_GameLogEvent.ShowAD.ToString(), arg);
                break;
        }
    }
    public static void AddGameEvent(string eventName ,string arg)
    {
        if (IsDebug) return;
        using (AndroidJavaClass jc = new AndroidJavaClass(JniPackageName))
        {
            jc.CallStatic("addGameEvent", eventName, arg);
        }
    }
    /// <summary>
    /// 反馈信息
    /// </summary>
    public static void Feedback()
    {
        if (IsDebug) return;
        using (AndroidJavaClass jc = new AndroidJavaClass(JniPackageName))
        {
            jc.CallStatic("StartFeedbackActivity");
        }
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public static void ExitGame()
    {
        if (IsDebug) return;
        using (AndroidJavaClass jc = new AndroidJavaClass(JniPackageName))
        {
            jc.CallStatic("ExitGame");
        }
    }

    public static void Share(string text)
    {
        if (IsDebug) return;
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // Reads UnityPlayer's static currentActivity field and calls the instance method Test
            // on it with no arguments.
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("Test");
            }
        }
    }
}
