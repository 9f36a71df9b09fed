/*
 * Fills the upgrade list: UpgradeObjeckt groups one row's widgets and data, and UpgradeMng writes
 * nine rows from DataMng.FoodList for the current map on each enable or UpgradeDataInitEvent, then
 * saves. Each row becomes locked, gift or upgrade, with UpgradeCtrl.State 0, 1 or 2, from
 * FindFoodNumber and the food's FoodGift flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[Serializable]
public class UpgradeObjeckt
{    
    public Sprite Img;  
    public int ObjID;
    public Slider LevelBar;
    public Image FoodImage;    
    public Image MoneyImg;
    public Text FoodUpPrice;
    public GameObject Btt;    
    public GameObject FoodImg;
    public GameObject Information;
    public GameObject MaxLevelButton;
    public int Level;
}

public class UpgradeMng : MonoBehaviour
{    
    public UpgradeObjeckt[] Obj;    
    public Sprite GoldImg;
    public Sprite DiaImag;    
    public GameObject FoodList;
    public GameObject LastFoodList;

    // TruckUpgradeDataInitEvent redraws the list as opening it does.
    private void Awake()
    {
        EventMng.Instance.UpgradeDataInitEvent += OnEnable;
    }

    private void OnEnable()
    {
        EventMng.Instance.DogInit();
        // At eMap.Max the rows show Map05's foods, since 46 would point past the last food.
        if (DataMng.Instance.CurrentMap != eMap.Max)
            DataUpdate((int)DataMng.Instance.CurrentMap);
        else        
            DataUpdate((int)eMap.Map05);        
    }

    public void DataUpdate(int MapNumber)
    {
        // The list shown depends on CurrentMap, not on MapNumber.
        if (DataMng.Instance.CurrentMap != eMap.Max)
        {
            FoodList.SetActive(true);
            LastFoodList.SetActive(false);
        }
        else
        {
            FoodList.SetActive(false);
            LastFoodList.SetActive(true);
        }


        int Index = 0;
        // MapNumber 10 reads FoodList[9] to [17] into rows 0 to 8 with ids 10 to 18; indices of 45
        // and up are skipped.
        for (int i = MapNumber - 1; i < MapNumber + 8; i++)
        {
            if (i >= 45)
            {
                continue;
            }

            Food Data = DataMng.Instance.FoodList[i].GetComponent<FoodCtrl>().Data;
            DataApply(Index, i + 1, Data.mFoodimg, Data.Level, Data.MaxLevel, Data.UpgradePrice, Data.ID);                   
            Index++;
        }
        SaveLoadMng.Instance.Save();
    }

    /// <summary>
    /// Gift receives the food's Data.ID and only sizes the empty price label in the gift case.
    /// </summary>
    void DataApply(int index,int FoodId, Sprite img, int Level, int MaxLevel,int Upprice,int Gift)
    {
        Obj[index].Img = img;
        Obj[index].ObjID = FoodId;
        Obj[index].LevelBar.minValue = 1;
        Obj[index].LevelBar.maxValue = MaxLevel;
        Obj[index].LevelBar.value = Level;
        Obj[index].FoodImage.sprite = img;
        Obj[index].Level = Level;
        // At or past MaxLevel the upgrade button gives way to the max-level one.
        if (Level >= MaxLevel)
        {
            Obj[index].Btt.SetActive(false);
            Obj[index].MaxLevelButton.SetActive(true);
        }
        else
        {
            Obj[index].Btt.SetActive(true);
            Obj[index].MaxLevelButton.SetActive(false);
        }

        // Ids up to FindFoodNumber count as found; FoodGift is 0-based, hence ObjID - 1.
        if (Obj[index].ObjID <= DataMng.Instance.FindFoodNumber)
        {
            Obj[index].FoodImage.color = new Color(1, 1, 1, 1);
            if (DataMng.Instance.FoodGift[Obj[index].ObjID - 1])
            {
                Obj[index].FoodUpPrice.text = " " + Upprice.ToString();
                // Width is 12.5 per digit plus 4: a price of 1500 gives 54 by 25.
                Obj[index].FoodUpPrice.GetComponent<RectTransform>().sizeDelta = new Vector2(Upprice.ToString().Length * 12.5f + 4f, 25);
                Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleOn;
                Obj[index].FoodImg.GetComponent<FoodImageSizePath>().SizePath();
                Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 2;
                Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(true);
                Obj[index].MoneyImg.enabled = true;                 
                Obj[index].MoneyImg.sprite = GoldImg;
                Obj[index].MoneyImg.GetComponent<RectTransform>().sizeDelta = new Vector2(35,30);
                Obj[index].MoneyImg.transform.localScale = new Vector3(1, 1, 1);
                Obj[index].Information.SetActive(true);
                return;
            }
            else
            {
                Obj[index].FoodUpPrice.text = string.Empty;
                Obj[index].FoodUpPrice.GetComponent<RectTransform>().sizeDelta = new Vector2(Gift.ToString().Length * 12.5f + 4f, 25);
                Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleGift;
                Obj[index].FoodImg.GetComponent<FoodImageSizePath>().SizePath();
                // The gift state hides the price and the money icon.
                Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 1;
                Obj[index].MoneyImg.enabled = false;
                Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(true);
                Obj[index].Information.SetActive(true);
                return;
            }
        }
        else
        {
            // Unfound foods are tinted black, with a locked button and its first child and the
            // information hidden.
            Obj[index].FoodImage.color = new Color(0, 0, 0, 1);
            Obj[index].Btt.GetComponent<Image>().sprite = DataMng.Instance.ImageUpgleLock;
            Obj[index].FoodImg.GetComponent<FoodImageSizePath>().SizePath();
            Obj[index].Btt.GetComponent<UpgradeCtrl>().State = 0;
            Obj[index].Btt.transform.GetChild(0).gameObject.SetActive(false);
            Obj[index].Information.SetActive(false);
            return;
        }
    }
}
