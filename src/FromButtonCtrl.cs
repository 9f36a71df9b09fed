/*
 * Stage button. It stays visible only if that stage's FindFrom flag is set, and in Home mode it
 * switches the stage, mixer and blender to it. ColorChange keeps it white in Home mode. In Food
 * mode it is greyed unless the current map is FromNumber × 9 + 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class FromButtonCtrl : MonoBehaviour
{
    public eMap From;
    public int FromNumber;

    private Image _Image;
    private void Awake()
    {
        _Image = GetComponent<Image>();
    }
    private void Start()
    {
        // Locked stages hide their button; FromBackGroundPath runs in both cases.
        if (DataMng.Instance.FindFrom[FromNumber] == true)
        {
            EventMng.Instance.FromActive(From);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        EventMng.Instance.FromBackGroundPath();
    }

    public void ColorChange()
    {
        switch (DataMng.Instance.CurrentGameMode)
        {
            case eGameMode.Home:
                {
                    _Image.color = new Color32(255, 255, 255, 255);
                    break;
                }
            case eGameMode.Food:
                {
                    // Example: FromNumber 2 stays white only when CurrentMap is 19.
                    if (DataMng.Instance.CurrentMap == ((eMap)(FromNumber * 9) + 1))
                    {
                        _Image.color = new Color32(255, 255, 255, 255);
                    }
                    else
                    {
                        _Image.color = new Color32(90, 90, 90, 255);
                    }
                    break;
                }
        }
    }
    public void ButtonDown()
    {
        // An active difficult request in Home mode blocks the stage change and angers the
        // customer.
        if (DataMng.Instance.IsDifficult == true && (DataMng.Instance.CurrentGameMode == eGameMode.Home)) 
        {
            EventMng.Instance.CustomerAngry();
            EventMng.Instance.TostMesseage_FestivalFailure();
            return;
        }
        // Fever, fight, an open popup, the magnet or a festival each block the button with no
        // message.
        if (DataMng.Instance.FiverOn == true || DataMng.Instance.FightOn == true || DataMng.Instance.PopUp.activeSelf == true|| DataMng.Instance.IsMagnet == true || DataMng.Instance.IsFestival == true)
        {
            return;
        }

        ColorChange();
        // Only Home mode acts; the Food, Truck and Shop cases do nothing.
        switch (DataMng.Instance.CurrentGameMode)
        {
            case eGameMode.Home:
                {
                    EventMng.Instance.ChangeStage(From);
   
                    EventMng.Instance.ChangeMixer(From);
                    DataMng.Instance.BlenderObj.FromInit();
   
                    EventMng.Instance.FoodSizeTextChange();
             
                    break;
                }
            case eGameMode.Food:
                {

                    break;
                }
            case eGameMode.Truck:
                {

                    break;
                }
            case eGameMode.Shop:
                {

                    break;
                }

        }
    }
}
