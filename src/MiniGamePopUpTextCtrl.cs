/*
 * Fills the result popup on enable with DataMng's font, score against Clear, and win or lose text
 * from fixed TextData indices and icon, winning when mCreateSize >= Clear.
 */
using UnityEngine;
using UnityEngine.UI;


public class MiniGamePopUpTextCtrl : MonoBehaviour
{
    public Text ClearSize;
    public Text ClearTalk;
    public Text BttText;

    public Image IconImage;
    public Sprite WinImage;
    public Sprite LoseImage;

    private void OnEnable()
    {
        ClearSize.font = DataMng.Instance.MyFont;
        ClearTalk.font = DataMng.Instance.MyFont;
        BttText.font = DataMng.Instance.MyFont;

        ClearSize.text = MiniGameMng.Instance.mCreateSize + " / " + MiniGameMng.Instance.Clear;
        if (MiniGameMng.Instance.mCreateSize >= MiniGameMng.Instance.Clear)
        {
            // Once a screenshot is taken, later showings skip the sound and the reward passed to
            // EventMng.DiaChange.
            if (!MiniGameMng.Instance.IsFristScreenShot)
            {
                SoundMng.Instance.Play_Mini_Win();
                EventMng.Instance.DiaChange(MiniGameMng.Instance.reward);
            }

            ClearTalk.text = DataMng.Instance.TextData[ 42];
            BttText.text = DataMng.Instance.TextData[44];
            IconImage.sprite = WinImage;
        }
        else
        {
            if (!MiniGameMng.Instance.IsFristScreenShot)
            {
                SoundMng.Instance.Play_Mini_Lose();
            }
         
            BttText.text = DataMng.Instance.TextData[45];
            ClearTalk.text = DataMng.Instance.TextData[43];
            IconImage.sprite = LoseImage;
        }
    }
}
