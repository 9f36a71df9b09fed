using UnityEngine;

// Shell until its issue fills it.
public class PopUpCtrl : MonoBehaviour
{
    public void PopUpUpdate(Sprite Img, string Name, string Story) { }
}
