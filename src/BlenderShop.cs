/*
 * Sells one blender for diamonds (ButtonDown) or for gold (GoldBlenderButtonDown). Both paths mark
 * the blender owned in DataMng.BlenderHave by ObjNumber, log the purchase, deduct the price
 * through EventMng and refresh the mixer for the current map. They then re-run
 * DiaShopCtrl.BlenderActive to reveal the next blender offer, save, and hide both this offer and
 * BroObj. If the balance is too low, the angry dog reaction plays and no state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlenderShop : MonoBehaviour
{
    public Text PriceText;
    /// <summary>
    /// One value serves both purchase methods and is shown in PriceText; whether it means diamonds
    /// or gold depends on which method the UI button calls.
    /// </summary>
    public int Price;
    /// <summary>
    /// Values 1 to 4 map to BlenderHave indices 1 to 4 and to the BLENDER2 to BLENDER5 log events;
    /// index 0 is never set here.
    /// </summary>
    public int ObjNumber;
    public DiaShopCtrl ShopCtrl;
    /// <summary>
    /// Deactivated together with this object after a successful purchase.
    /// </summary>
    public GameObject BroObj;

    void Start()
    {
        PriceText.text = Price.ToString();
    }

    public void ButtonDown()
    {
        if (DataMng.Instance.Dia >= Price)
        {
            switch (ObjNumber)
            {
                case 1:
                    DataMng.Instance.BlenderHave[1] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER2_BUY);
                    break;

                case 2:
                    DataMng.Instance.BlenderHave[2] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER3_BUY);
                    break;

                case 3:
                    DataMng.Instance.BlenderHave[3] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER4_BUY);
                    break;
                case 4:
                    DataMng.Instance.BlenderHave[4] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER5_BUY);
                    break;
            }

            // DiaChange takes a signed delta, so the price is negated; e.g. Price 30 with 100
            // diamonds leaves 70.
            EventMng.Instance.DiaChange(-Price);
            EventMng.Instance.ChangeMixer(DataMng.Instance.CurrentMap);
            EventMng.Instance.DogProdStart();
            // Runs after BlenderHave is set, so its loop passes over this blender and activates
            // the next one that is found but not owned; Save comes after every state change so the
            // saved data holds the new ownership and balance.
            ShopCtrl.BlenderActive();
            SaveLoadMng.Instance.Save();
            BroObj.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            EventMng.Instance.DogAngryProdStart();
        }
    }

    public void GoldBlenderButtonDown()
    {
        // Mirrors ButtonDown, but checks and spends DataMng.Money through MoneyChange instead of
        // diamonds.
        if (DataMng.Instance.Money >= Price)
        {
            switch (ObjNumber)
            {
                case 1:
                    DataMng.Instance.BlenderHave[1] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER2_BUY);
                    break;

                case 2:
                    DataMng.Instance.BlenderHave[2] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER3_BUY);
                    break;

                case 3:
                    DataMng.Instance.BlenderHave[3] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER4_BUY);
                    break;
                case 4:
                    DataMng.Instance.BlenderHave[4] = true;
                    FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.BLENDER5_BUY);
                    break;
            }

            EventMng.Instance.MoneyChange(-Price);
            EventMng.Instance.ChangeMixer(DataMng.Instance.CurrentMap);
            EventMng.Instance.DogProdStart();
            ShopCtrl.BlenderActive();
            SaveLoadMng.Instance.Save();
            BroObj.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            EventMng.Instance.DogAngryProdStart();
        }
    }
}
