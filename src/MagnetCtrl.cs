using UnityEngine;

// Shell until its issue fills it.
public class MagnetCtrl : MonoBehaviour
{
    public void MagnetRewald() { }
}
