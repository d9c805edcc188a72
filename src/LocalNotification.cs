/*
 * On start, schedules a repeating Android notification by calling a static Java receiver method
 * with the inspector-set title, text and current Unity activity.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour {

    public static LocalNotification instance;

    public string gameName;
    public string descriptionText;

    private void Start()
    {
        SetNotificationWithRepeat();
        // Assigned after scheduling, so the static reference stays null while that call runs.
        instance = this;
    }

    public void SetNotificationWithRepeat()
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject alarmReceiver = new AndroidJavaObject("com.myawesomenotifications.AlarmReceiver");
        alarmReceiver.CallStatic("setNotificationWithThreeDayRepetition", gameName, descriptionText, currentActivity);
    }
}
