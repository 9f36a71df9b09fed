/*
 * Drives the customer sprite at the counter: Active(true) fades and hops in a new random customer,
 * and Active(false) fades the current one out. In difficult mode it also picks a requested food
 * and stores its ID in DataMng.DifficultFoodNumber. Half a second later DiffcultEventLoad shows a
 * speech bubble with that food's sprite, and DifficultEventOff, subscribed to EventMng, hides the
 * bubble. imgNumber is the shared index that keeps the happy and normal images of the same
 * customer in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CustomerCtrl : MonoBehaviour
{
    private SpriteRenderer mMysprite;
    private CustomerFoodSizePath mFoodPath;
    public GameObject Customer_Talk_Line;
    public GameObject Customer_Food;
    /// <summary>
    /// One cached 0.5 second wait, reused by every DiffcultEventLoad call.
    /// </summary>
    private WaitForSeconds mTime;
    private int imgNumber;

    private void Awake()
    {
        mMysprite = GetComponent<SpriteRenderer>();
        mFoodPath = Customer_Talk_Line.GetComponent<CustomerFoodSizePath>();
        mTime = new WaitForSeconds(0.5f);
        EventMng.Instance.DifficultEventOff += DifficultEventOff;
    }

    private void OnEnable()
    {
        transform.position = new Vector3(1.9f, 1.9f, 90.0f);
    }

    public void SpriteChange(float alpa)
    {          
        // Random.Range with int bounds excludes the upper bound, so this picks 0 to 14 and the
        // image lists need at least 15 entries.
        imgNumber = Random.Range(0, 15);
        mMysprite.sprite = DataMng.Instance.CustomerImageList[imgNumber];

        mMysprite.color = new Color(1, 1, 1, alpa);
    }

    public void SpriteImgChange(int CustomerNumber)
    {      
        imgNumber = CustomerNumber;   
        mMysprite.sprite = DataMng.Instance.CustomerImageList[CustomerNumber];
    }
    public void SpriteImgChange()
    {       
        // Each level from CurrentMapConverter uses a fixed customer from DifficulCustomer; any
        // value outside 0 to 4 leaves the sprite as it is.
        switch (DataMng.Instance.CurrentMapConverter())
        {                  
            case 0:
                SpriteImgChange(DataMng.Instance.DifficulCustomer[0]);
                break;
                
            case 1:
                SpriteImgChange(DataMng.Instance.DifficulCustomer[1]);           
                break;
            
            case 2:
                SpriteImgChange(DataMng.Instance.DifficulCustomer[2]);
                break;

            case 3:
                SpriteImgChange(DataMng.Instance.DifficulCustomer[3]);
                break;

            case 4:
                SpriteImgChange(DataMng.Instance.DifficulCustomer[4]);
                break;            
        }
    }
    public void Active(bool isTrue)
    {
        // While a food request bubble is up, Active does nothing in either direction.
        if (DataMng.Instance.IsCustomerFoodTalk)
            return;

        if (isTrue)
        {
            transform.position = new Vector3(1.9f, 1.9f, 90.0f);

            imgNumber = Random.Range(0,15);
            // Draws again until the customer differs from the previous one, so the same face never
            // appears twice in a row.
            while (DataMng.Instance.CustomerNumber == imgNumber)
            {
                imgNumber = Random.Range(0, 15);
            }

            DataMng.Instance.CustomerNumber = imgNumber;

            if (DataMng.Instance.IsDifficult)
            {
                int FoodNumber = (int)DataMng.Instance.CurrentMap;
                int FoodIndex;

                if (DataMng.Instance.IsFestival == false)
                {
                    // With CurrentMap value 3, this draws a FoodList index from 2 to 6, while the
                    // festival branch below draws from 2 to 4.
                    FoodIndex = Random.Range(FoodNumber-1, FoodNumber+4);                
                    SpriteImgChange();
                }
                else
                {
                    mMysprite.sprite = DataMng.Instance.CustomerImageList[imgNumber];
                    FoodIndex = Random.Range(FoodNumber - 1, FoodNumber + 2);
                }

                // Stores the food's data ID, not its list index.
                DataMng.Instance.DifficultFoodNumber = DataMng.Instance.FoodList[FoodIndex].GetComponent<FoodCtrl>().Data.ID;
                DifficultLoadDelay(DataMng.Instance.DifficultFoodNumber);
            }
            else
            {
                mMysprite.sprite = DataMng.Instance.CustomerImageList[imgNumber];
            }


            // The fade-in and one small hop from x 1.9 to 1.6 both take 0.5 seconds, the same as
            // the wait before the food bubble appears.
            mMysprite.DOFade(1.0f, 0.5f);
            transform.DOJump(new Vector3(1.6f, 1.9f, 90.0f),0.1f,1, 0.5f);
        }
        else
        {
            mMysprite.DOFade( 0.0f, 0.5f).
                OnComplete(() => 
                {
                    // After the fade-out the customer rests at x 1.6; OnEnable and Active(true)
                    // move it back to 1.9 for the next entrance.
                    transform.position = new Vector3(1.6f, 1.9f, 90.0f);
                });
        }
    }

    public IEnumerator DiffcultEventLoad(int FoodNumber)
    {
        
        yield return mTime;
        // Setting this flag makes Active return early until other code clears it.
        DataMng.Instance.IsCustomerFoodTalk = true;
        Customer_Talk_Line.SetActive(true);
        Customer_Food.SetActive(true);
        DataMng.Instance.isDifficultImage = true;

        int Foodnum = FoodNumber;
        if (FoodNumber == 0)
        {
            DataMng.Instance.DifficultFoodNumber = 1;
            Foodnum = 1;
        }

        // Indexes FoodList by ID minus one, so ID 5 selects FoodList[4]; an ID of 0 was raised to
        // 1 above so the index stays at 0 or more.
        mFoodPath.FoodSpriteChange(DataMng.Instance.FoodList[Foodnum-1].GetComponent<SpriteRenderer>().sprite);
    }

    public void HappayImage()
    {
        mMysprite.sprite = DataMng.Instance.CustomerHappayImageList[imgNumber];
    }

    public void NomalImage()
    {
        mMysprite.sprite = DataMng.Instance.CustomerImageList[imgNumber];
    }

    public void DifficultLoadDelay(int FoodNumber)
    {
        // StartCoroutine cannot run on an inactive object, so the food request is skipped while
        // the customer is hidden.
        if (gameObject.activeSelf == true)
        {
            StartCoroutine(DiffcultEventLoad(FoodNumber));
        }
    }


    public void DifficultEventOff()
    {
        Customer_Talk_Line.SetActive(false);
        Customer_Food.SetActive(false);
        DataMng.Instance.isDifficultImage = false;
    }

}
