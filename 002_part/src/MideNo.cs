using System.Runtime.InteropServices;
using UnityEngine;

public class MideNo
{

    /// <summary>
    /// Set to true to display debug messages in the logs.
    /// </summary>
    public static bool _DEBUG = false;

public enum ImpactFeedbackStyle
	{
		Heavy = 0,
		Medium = 1,
    Light = 2,
    Rigid = 3,
    Soft = 4
	}

public enum NotificationFeedbackStyle
	{
		Error = 0,
		Success = 1,
		Warning = 2
	}

    public static void DoImpact(ImpactFeedbackStyle impactType)
    {
        if (_DEBUG)
            Debug.Log("[haptics] DoImpact " + impactType.ToString());

#if UNITY_IOS
        MideNoIos.ImpactOccurred(impactType);
#elif UNITY_ANDROID 
        AndroidJavaClass jc = new AndroidJavaClass("com.velvoro.haptics.NativeHaptics");
        jc.CallStatic<bool>("vibrateOneShotEffect", GetAndroidImpact(impactType), 255);
#endif
    }

    public static void DoNotification(NotificationFeedbackStyle notificationType)
    {
        if (_DEBUG)
            Debug.Log("[haptics] DoNotification " + notificationType.ToString());

#if UNITY_IOS
        MideNoIos.NotificationOccurred(notificationType);
#elif UNITY_ANDROID 
        AndroidJavaClass jc = new AndroidJavaClass("com.velvoro.haptics.NativeHaptics");
        jc.CallStatic<bool>("vibrateOneShotEffect", GetAndroidNotification(notificationType), 255);
#endif
    }


    static long GetAndroidImpact(ImpactFeedbackStyle impactType)
    {
        switch(impactType)
        {
            case ImpactFeedbackStyle.Heavy:
                return 12;
            case ImpactFeedbackStyle.Medium:
                return 8;
            case ImpactFeedbackStyle.Light:
                return 4;
            case ImpactFeedbackStyle.Rigid:
                return 8;
            case ImpactFeedbackStyle.Soft:
                return 4;

            default:
                return 4;
        }
    }

    static long GetAndroidNotification(NotificationFeedbackStyle notificationType)
    {
        switch(notificationType)
        {
            case NotificationFeedbackStyle.Error:
                return 12;
            case NotificationFeedbackStyle.Warning:
                return 8;
            case NotificationFeedbackStyle.Success:
                return 4;

            default:
                return 4;
        }
    }

    public static void NeverCalled()
    {
#if UNITY_IOS
        Vibrate();
        iVibrate();
        iOSHapticsVibrate(1);
#endif
    }

#if UNITY_IOS
    [DllImport ("__Internal")] private static extern void Vibrate();
    [DllImport ("__Internal")] private static extern void iVibrate();
    [DllImport ("__Internal")] private static extern void iOSHapticsVibrate (int style);
#endif

}
