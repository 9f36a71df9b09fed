/*
 * Gallery of foods past ID 45. On enable it whitens one image per found food beyond 45, and
 * PopUpActive opens the info popup for a found food.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LastFoodUpgradeCtrl : MonoBehaviour
{
    public List<Image> FoodImageList;
    public GameObject PopUpObj;

    private void OnEnable()
    {
        // Example: FindFoodNumber 48 whitens images 0 through 2; at 45 or below none change.
        int LastFindFoodNumber = DataMng.Instance.FindFoodNumber - 45;
        for (int  i= 0; i < LastFindFoodNumber; i++)
        {
            FoodImageList[i].color = Color.white;
        }
    }
    /// <summary>
    /// number is a food ID: FoodList is read at number - 1 and FoodData at number, and IDs above
    /// FindFoodNumber do nothing.
    /// </summary>
    public void PopUpActive(int number)
    {
        if (number <= DataMng.Instance.FindFoodNumber)
            {
            PopUpObj.GetComponent<FoodInfoPopUpCtrl>().PopUpUpdate(DataMng.Instance.FoodList[number - 1].GetComponent<FoodCtrl>().Data.mFoodimg, DataMng.Instance.FoodData[number].Name, DataMng.Instance.FoodData[number].Story, DataMng.Instance.FoodList[number - 1].GetComponent<FoodCtrl>().Data.Price);
            PopUpObj.SetActive(true);
        }
    }
}
