using UnityEngine;

// Shell until its issue fills it.
public class MoneyEffectMng : MonoBehaviour
{
    public void PoP(int Kind, Vector3 Pos, int Value) { }
    public void MoneyOff() { }
    public void Effect_DiaPick(Vector3 Pos) { }
    public void Effect_FoodMix(Vector3 Pos) { }
}
