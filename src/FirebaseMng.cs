using UnityEngine;

// Shell until its issue fills it.
public class FirebaseMng : MonoBehaviour
{
    public static FirebaseMng instance;
    public enum FBEventType
    {
        BLENDER2_BUY, BLENDER3_BUY, BLENDER4_BUY, BLENDER5_BUY, FOOD_BUY,
        PLACE1_OPEN, PLACE2_OPEN, PLACE3_OPEN, PLACE4_OPEN, PLACE5_OPEN, FESTIVAL_START
    }
    public void FirebaseLog(FBEventType Type) { }
    public void FirebaseLog(FBEventType Type, int Value) { }
}
