/*
 * Runs the festival offer. On enable an NPC slides in over 2 s, and its speech bubble shows the
 * festival price for the current map. Button_True pays and starts the festival if money is enough.
 * Button_False, or a failed payment, closes the offer and starts a cooldown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FoodSizeOverTextCtrl : MonoBehaviour
{
    public GameObject Npc;
    public GameObject NpcTalk;

    public Text FestivalPriceText;

    private void OnEnable()
    {
        // The NPC is placed in screen coordinates, so the world points (10, -1.5) and (0, -1.5)
        // are converted before use.
        Npc.transform.position = Camera.main.WorldToScreenPoint(new Vector3(10, -1.5f, 0));
        Vector3 TempPos = Camera.main.WorldToScreenPoint(new Vector3(0, -1.5f, 0));
        FestivalPriceText.font = DataMng.Instance.MyFont;
        FestivalPriceText.text = DataMng.Instance.TextData[86]+ DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()].ToString() + DataMng.Instance.TextData[25];

        // The speech bubble appears only after the NPC arrives.
        Npc.transform.DOMove(TempPos, 2f).OnComplete(delegate
        {
            NpcTalk.SetActive(true);
        });
    }

    public void Button_True()
    {
        // The price is checked against Money before MoneyChange subtracts it, so the balance does
        // not go below zero here.
        if(DataMng.Instance.Money >= DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()])
        {
            DataMng.Instance.FestivalBackGround.SetActive(true);
            EventMng.Instance.MoneyChange(-DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()]);
            DataMng.Instance.IsFestival = true;
            DataMng.Instance.Customer.FestivalStart();
            EventMng.Instance.Festival.SetActive(false);
            NpcTalk.SetActive(false);
            this.gameObject.SetActive(false);
            FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.FESTIVAL_START, -1);
        }
        else
        {
            // On too little money it shows the failure toast, then closes exactly as a decline, so
            // the cooldown starts too.
            EventMng.Instance.TostMesseage_BuyFailure();
            Button_False();
        }     
    }
    public void Button_False()
    {
        EventMng.Instance.GranfartehrCoolTimeStart();
        EventMng.Instance.IsGranfaterOn = false;
        NpcTalk.SetActive(false);
        this.gameObject.SetActive(false);

    }
}
