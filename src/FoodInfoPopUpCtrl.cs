/*
 * Fills the food info popup with a sprite, name, story, price, level and progress bar, plays the
 * popup sound, and hides itself through PopUpEnd. One overload copies a given slider's range and
 * value. The other shows level 1 with a full bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodInfoPopUpCtrl : MonoBehaviour
{
    public Image img;
    public Text NameText;
    public Text InfoText;
    public Text PriceText;
    public Text LevelText;
    public Slider MySlider;

    /// <summary>
    /// Applies the shared font to name, info and price each time the popup opens.
    /// </summary>
    private void OnEnable()
    {
        NameText.font = DataMng.Instance.MyFont;
        InfoText.font = DataMng.Instance.MyFont;
        PriceText.font = DataMng.Instance.MyFont;
    }
    public void PopUpUpdate(Sprite NewImage, string _NameText, string _InfoText, int Level, int Price, Slider _slider)
    {
        SoundMng.Instance.Play_UI_PopUp();
        img.sprite = NewImage;
        // SizePath runs after the new sprite is assigned.
        img.gameObject.GetComponent<FoodImageSizePath>().SizePath();
        NameText.text = _NameText;
        InfoText.text = _InfoText;
        PriceText.text = Price.ToString();
        LevelText.text = Level.ToString();

        // Copies min, max and value from the passed slider; that slider itself is left unchanged.
        MySlider.minValue = _slider.minValue;
        MySlider.maxValue = _slider.maxValue;
        MySlider.value = _slider.value;
    }
    /// <summary>
    /// Overload without level data: shows level 1 and a full bar of 10 out of 10.
    /// </summary>
    public void PopUpUpdate(Sprite NewImage, string _NameText, string _InfoText, int Price)
    {
        SoundMng.Instance.Play_UI_PopUp();
        img.sprite = NewImage;
        img.gameObject.GetComponent<FoodImageSizePath>().SizePath();
        NameText.text = _NameText;
        InfoText.text = _InfoText;
        PriceText.text = Price.ToString();
        LevelText.text = 1.ToString();

        MySlider.minValue = 0;
        MySlider.maxValue = 10;
        MySlider.value = 10;
    }
    public void PopUpEnd()
    {
        this.gameObject.SetActive(false);
    }
}
