/*
 * Sends analytics events through Firebase Analytics, each named by its enum value's text,
 * optionally with one integer parameter called value.
 */
using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Analytics events, logged by their enum names.
/// </summary>
public class FirebaseMng : MonoBehaviour
{
    public static FirebaseMng instance;
    public enum FBEventType
    {
        BLENDER2_BUY, BLENDER3_BUY, BLENDER4_BUY, BLENDER5_BUY, FOOD_BUY,
        PLACE1_OPEN, PLACE2_OPEN, PLACE3_OPEN, PLACE4_OPEN, PLACE5_OPEN, FESTIVAL_START
    }

    void Awake()
    {
        // The static instance is whichever FirebaseMng woke last.
        instance = this;
    }

    public void FirebaseLog(FBEventType Type)
    {
        FirebaseAnalytics.LogEvent(Type.ToString());
    }

    public void FirebaseLog(FBEventType Type, int Value)
    {
        FirebaseAnalytics.LogEvent(Type.ToString(), "value", Value);
    }
}
