using UnityEngine;

// Shell until its issue fills it.
public class MoviePaticleCtrl : MonoBehaviour
{
    public void ActiveButton() { }
}
