/*
 * On each enable, shows the next blender offer and the food offer and initialises the shop dog.
 * BlenderActive goes through indices 1 to 4 and activates the diamond and gold offers for the
 * first blender that is found but not owned, then stops, so it adds one pair per call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiaShopCtrl : MonoBehaviour
{
    public List<GameObject> Blender;
    public List<GameObject> GoldBlender;
    public GameObject Food;


    private void OnEnable()
    {
        BlenderActive();
        FoodActive();
        EventMng.Instance.DogInit();
    }

    public void BlenderActive()
    {
        // Index 0 is skipped, and Blender[i-1] pairs with BlenderHave[i]; e.g. if blender 2 is
        // found but unowned, Blender[1] and GoldBlender[1] are shown.
        for (int i = 1; i < 5; i++)
        {
            if (DataMng.Instance.BlenderHave[i] == false && DataMng.Instance.FindFrom[i] == true)
            {
                Blender[i - 1].SetActive(true);
                GoldBlender[i - 1].SetActive(true);
                break;
            }
        }
    }

    public void FoodActive()
    {
        Food.SetActive(true);
    }

}
