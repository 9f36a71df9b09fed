/*
 * Diamond shop entry for a food. One frame after enable it reads the latest found food number,
 * shows that food's sprite and quoted name, and hides itself if no food has been found yet.
 * Pressing buy spends 20 diamonds and loads that food through FoodMng, or plays the angry dog
 * reaction when fewer than 20 diamonds are held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiaShopFoodCtrl : MonoBehaviour
{
    public Image FoodImg;
    public int FoodNumber;
    public DiaShopCtrl ShopCtrl;

    public Text Info;

    private void OnEnable()
    {
        StartCoroutine(TextRender());
    }

    public void Button_Down()
    {      
        if (DataMng.Instance.Dia >= 20)
        {
            SoundMng.Instance.Play_UI_Buy();
            EventMng.Instance.DiaChange(-20);
            EventMng.Instance.DogProdStart();
            FoodMng.Instance.FoodLoad(FoodNumber, DataMng.Instance.CurrentMapConverter(FoodNumber),true);
            FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.FOOD_BUY, DataMng.Instance.FindFoodNumber);
        }
        else
        {
            EventMng.Instance.DogAngryProdStart();
        }
    }

    private IEnumerator TextRender()
    {
        // Reading is deferred by one frame, so FoodNumber keeps its earlier value until this
        // coroutine resumes.
        yield return null;
        FoodNumber = DataMng.Instance.FindFoodNumber;

        // Caps the number at 45; e.g. a found number of 50 still shows and sells food 45.
        if (FoodNumber >= 45)
        {
            FoodNumber = 45;
        }
        if (FoodNumber == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // FoodList is indexed by number minus one while FoodData uses the number itself; e.g.
            // food 45 reads FoodList[44] and FoodData[45].
            GameObject FoodObj = DataMng.Instance.FoodList[FoodNumber - 1];
            FoodImg.sprite = FoodObj.GetComponent<SpriteRenderer>().sprite;
            FoodImg.gameObject.GetComponent<FoodImageSizePath>().SizePath();
            Info.text = '\u0022' + DataMng.Instance.FoodData[FoodNumber].Name + '\u0022' + DataMng.Instance.TextData[65];
            Debug.Log(('\u0022' + DataMng.Instance.FoodData[FoodNumber].Name + '\u0022' + DataMng.Instance.TextData[65]));
        }
    }
} 
