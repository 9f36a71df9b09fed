/*
 * Serializable per-food record. Price, upgrade cost and level are computed on each read from its
 * data records and the shared level table in DataMng.
 */
using UnityEngine;

[System.Serializable]
public class Food
{
    public Sprite                   mFoodimg;
    public BoxCollider2D            Colider;
    public Vector2                  LocalSacle;
    public Vector2                  ShadowPos;
    public Vector2                  ShadowSize;
    public cObj_Data                Data;
    public cObj_UpgradeData         UpgleData;
    public int                      LayerNumber;

    // Get
    public int ID
    {
        get
        {
            return Data.Obj_Id;
        }
    }

    public int Price
    {
        get
        {
            // With base 10, step 5 and level 3, the price is 10 + 5 × 2 = 20.
            return UpgleData.Base_Spec + (UpgleData.Upgrade_Spec * (Level - 1));
        }
    }

    public int UpgradePrice
    {
        get
        {
            // With buy price 100, step 50 and level 2, the cost is 100 + 50 × 2 = 200.
            return Data.Buy_Price + UpgleData.Upgrade_Price * Level;
        }
    }

    public int Level
    {
        get
        {
            // The stored level is capped at Max_Level. The lookup throws if the ID is not in
            // FoodLevel.
            if (DataMng.Instance.FoodLevel[Data.Obj_Id] >= UpgleData.Max_Level)
                return UpgleData.Max_Level;
            else
                return DataMng.Instance.FoodLevel[Data.Obj_Id];
        }
    }

    public int MaxLevel
    {
        get
        {
            return UpgleData.Max_Level;
        }
    }
}
