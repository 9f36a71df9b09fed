using UnityEngine;

// Shell until its issue fills it.
public class UpgradeCtrl : MonoBehaviour
{
    public int State;
}
