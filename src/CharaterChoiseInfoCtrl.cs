/*
 * Highlights one character option when pressed: its portrait goes to full brightness and its talk
 * and info panels show, while the other option's portrait is dimmed to grey and its panels are
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class CharaterChoiseInfoCtrl : MonoBehaviour
{
    public GameObject MyCharaterImage;
    public GameObject MyTalkImage;
    public GameObject MyInfoImage;

    public GameObject NextCharaterImage;
    public GameObject NextTalkImage;
    public GameObject NextInfoImage;

    public void ButtonDown()
    {
        MyCharaterImage.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        MyTalkImage.SetActive(true);
        MyInfoImage.SetActive(true);

        // 75 of 255 per channel darkens the portrait to about 30% brightness and keeps it fully
        // opaque.
        NextCharaterImage.GetComponent<Image>().color = new Color32(75, 75, 75, 255);
        NextTalkImage.SetActive(false);
        NextInfoImage.SetActive(false);
    }
}
