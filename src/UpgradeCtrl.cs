/*
 * Handles an upgrade slot's two buttons: ButtonDown claims a gift or buys a level, and
 * InfoButtonDown fills the food info popup. ObjID indexes the tables differently: for ObjID 4,
 * FoodList[3] and FoodGift[3] are used, but FoodLevel[4] and FoodData[4]. A claim or purchase ends
 * with TruckUpgradeDataInitEvent so the slots are rebuilt. A locked slot, a food at MaxLevel or
 * too little money returns before that.
 */
using UnityEngine;

/// <summary>
/// On an upgrade slot's button. State 0 locked, 1 gift, 2 upgrade, set by UpgradeMng.DataApply.
/// </summary>
public class UpgradeCtrl : MonoBehaviour
{
    public int State;
    public UpgradeMng Mng;
    public int Index;

    public void ButtonDown()
    {
        int ObjID = Mng.Obj[Index].ObjID;
        Food Data = DataMng.Instance.FoodList[ObjID - 1].GetComponent<FoodCtrl>().Data;

        if (State == 1)
        {
            // A claimed gift turns the slot into its upgrade state.
            DataMng.Instance.FoodGift[ObjID - 1] = true;
        }
        else if (State == 2 && Data.Level < Data.MaxLevel)
        {
            // Too little money only triggers the angry reaction; nothing is spent or changed.
            if (DataMng.Instance.Money < Data.UpgradePrice)
            {
                EventMng.Instance.DogAngryProdStart();
                return;
            }

            EventMng.Instance.MoneyChange(-Data.UpgradePrice);
            // The ObjID key must already be in FoodLevel, because ++ on a Dictionary indexer reads
            // the value before writing it.
            DataMng.Instance.FoodLevel[ObjID]++;
            SoundMng.Instance.Play_UI_Upgrade_Truck();
            EventMng.Instance.DogProdStart();

            // The flag is also stored in PlayerPrefs, outside SaveData.json, so the achievement is
            // posted only once.
            if (!DataMng.Instance.Achievement_FristTruckUpgle)
            {
                SocialMng.instance.PostAchievements("YOUR_ACHIEVEMENT_ID_FIRST_TRUCK_UPGRADE");
                DataMng.Instance.Achievement_FristTruckUpgle = true;
                PlayerPrefs.SetInt("FristTruckUpgle", 1);
            }
        }
        else
        {
            return;
        }

        EventMng.Instance.TruckUpgradeDataInitEvent();
    }

    public void InfoButtonDown()
    {
        UpgradeObjeckt Obj = Mng.Obj[Index];
        Food Data = DataMng.Instance.FoodList[Obj.ObjID - 1].GetComponent<FoodCtrl>().Data;
        DataMng.Instance.FoodInfoPopUp.SetActive(true);
        DataMng.Instance.FoodInfoPopUp.GetComponent<FoodInfoPopUpCtrl>().PopUpUpdate
            (Data.mFoodimg, DataMng.Instance.FoodData[Obj.ObjID].Name, DataMng.Instance.FoodData[Obj.ObjID].Story, Data.Level, Data.Price, Obj.LevelBar);
    }
}
