/*
 * Tab button that switches game mode in two stages. ButtonDown stores this button's mode in
 * CurrentGameMode. ButtonUp is subscribed to EventMng.ButtonClickEvent so that every tab receives
 * it: the tab whose mode matches shows its scene, and the others reset their sprite and hide their
 * scene. Both stages return early while a fight, fever, magnet, popup, tutorial or festival is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCtrl : MonoBehaviour
{
    private Image mMyImage;
    public eGameMode MyGameMode;
    public GameObject MyScene;
    // Start is called before the first frame update
    void Start()
    {
        mMyImage = GetComponent<Image>();
        // Subscribed in Start, so a ButtonClickEvent raised before this tab's Start does not reach
        // it.
        EventMng.Instance.ButtonClickEvent += ButtonUp;
    }

    public void ButtonDown()
    {
        if (DataMng.Instance.FightOn || DataMng.Instance.FiverOn || DataMng.Instance.IsMagnet || DataMng.Instance.PopUp.activeSelf || DataMng.Instance.CurrentGameMode == eGameMode.Tutorial || DataMng.Instance.IsFestival)
            return;

        // This stored mode is what later decides, in each tab's ButtonUp, which tab activates and
        // which ones deactivate.
        DataMng.Instance.CurrentGameMode = MyGameMode;       
        if (MyGameMode == eGameMode.Home)
        {
            SoundMng.Instance.Play_UI_Bell();           
        }
        else
                    mMyImage.sprite = DataMng.Instance.ImageOff;
    }

    private void ButtonUp()
    {
        // The click sound plays before the blocking check, so it is heard even when the switch is
        // refused.
        SoundMng.Instance.Play_UI_Nomal();
        if (DataMng.Instance.FightOn || DataMng.Instance.FiverOn || DataMng.Instance.IsMagnet || DataMng.Instance.PopUp.activeSelf || DataMng.Instance.CurrentGameMode == eGameMode.Tutorial || DataMng.Instance.IsFestival)
        {
            return;
        }
        // Only the tab matching the new mode enters here; e.g. after Food is pressed, the Food tab
        // shows its scene and the other tabs take the else branch.
        if (DataMng.Instance.CurrentGameMode == MyGameMode)
        {
            EventMng.Instance.FromColorChange();
            mMyImage.sprite = DataMng.Instance.ImageActive;
            MyScene.SetActive(true);

            if (MyGameMode != eGameMode.Home)
            {
                DataMng.Instance.EffectMng.MoneyOff();
                EventMng.Instance.HomeObjecktActive(false);
            }
            else
            {
                EventMng.Instance.HomeObjecktActive(true);
            }

            // The From object is visible only on the Home and Food tabs.
            if (MyGameMode == eGameMode.Home || MyGameMode == eGameMode.Food)
                DataMng.Instance.From.SetActive(true);
            else
                DataMng.Instance.From.SetActive(false);
                        
        }
        else
        {
            // On deactivation the Home tab goes back to its bell sprite and the other tabs go back
            // to the normal on sprite.
            if (MyGameMode == eGameMode.Home)
            {
    
                    mMyImage.sprite = DataMng.Instance.Image_Bell;

            }
            else
            {
                mMyImage.sprite = DataMng.Instance.ImageOn;
            }

            MyScene.SetActive(false);
        }
    }
}
