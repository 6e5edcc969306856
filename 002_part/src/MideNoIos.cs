using System.Runtime.InteropServices;
using UnityEngine;

public class MideNoIos
{
#if UNITY_IOS
    [DllImport("__Internal")] private static extern void MideNoPrepareImpact(int style);
    [DllImport("__Internal")] private static extern void MideNoPrepareNotification();
    [DllImport("__Internal")] private static extern void MideNoPrepareSelection();
    [DllImport("__Internal")] private static extern void MideNoImpactOccurred(int style);
    [DllImport("__Internal")] private static extern void MideNoNotificationOccurred(int type);
    [DllImport("__Internal")] private static extern void MideNoSelectionChanged();
#endif
    
    public static void ImpactOccurred(MideNo.ImpactFeedbackStyle style) {

    }

    public static void NotificationOccurred(MideNo.NotificationFeedbackStyle style) {

    }

    public static void SelectionChanged() {

    }
}
