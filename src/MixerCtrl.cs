using UnityEngine;
using UnityEngine.UI;

// Shell until its issue fills it.
public class MixerCtrl : MonoBehaviour
{
    public Image Flavor;
    public void Mixer_Click_Down() { }
    public void FromInit() { }
}
