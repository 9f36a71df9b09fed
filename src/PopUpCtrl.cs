/*
 * Fills the discovery popup for one food: plays the popup sound, gives the name and story texts
 * DataMng's font, then sets the sprite, name and story it is handed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The discovery popup of a newly made food.
/// </summary>
public class PopUpCtrl : MonoBehaviour
{
    public Image FoodImage;
    public Text NameText;
    public Text StoryText;

    public void PopUpUpdate(Sprite Img, string Name, string Story)
    {
        SoundMng.Instance.Play_UI_PopUp();
        NameText.font = DataMng.Instance.MyFont;
        StoryText.font = DataMng.Instance.MyFont;
        FoodImage.sprite = Img;
        NameText.text = Name;
        StoryText.text = Story;
    }
}
