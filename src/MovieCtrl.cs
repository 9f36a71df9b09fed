using UnityEngine;

// Shell until its issue fills it.
public class MovieCtrl : MonoBehaviour
{
    public void SetIsDia(bool isDia) { }
    public void SetIsMagnet(bool isMagnet) { }
    public void MovieStart() { }
}
