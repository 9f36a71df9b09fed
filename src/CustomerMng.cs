/*
 * Runs the customer loop: two customer objects take turns being shown, and each turn pays out the
 * price of a random food from the current map's list. It also runs the festival countdown with a
 * running money total. Start creates two customers and two money objects. It subscribes
 * DifficultEventOff to EventMng and starts SwapEvent. If difficult mode is already on, it also
 * loads a food number. The SwapEvent enumerator is kept in mSwapEvent so that DifficultEventOff
 * can stop that exact run and start a fresh one. mCustomerCtrl is reordered on every turn, so its
 * indexes do not always match mCustomerList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomerMng : MonoBehaviour
{

    public GameObject       Customer;
    public GameObject       Money;

    private GameObject[]    mCustomerList;
    /// <summary>
    /// Controllers for the two customers. Element 1 is the customer currently shown, because each
    /// turn activates element 0 and then swaps the two.
    /// </summary>
    private CustomerCtrl[]  mCustomerCtrl;
    public GameObject[]     MoneyList;

    /// <summary>
    /// The running SwapEvent instance. It must be set by Start before DifficultEventOff can stop
    /// it.
    /// </summary>
    IEnumerator             mSwapEvent;

    public Text             FestivalTime;
    public Text             FestivalPrice;




    /// <summary>
    /// Festival balance. It starts at minus the festival price and grows with each payout.
    /// </summary>
    float FestivalMoney;

    // Use this for initialization
    void Start()
    {
        mCustomerList   = new GameObject[2];
        mCustomerCtrl   = new CustomerCtrl[2];
        MoneyList       = new GameObject[2];

        mCustomerList[0] = Instantiate(Customer);
        mCustomerList[1] = Instantiate(Customer);
        MoneyList[0] = Instantiate(Money);
        MoneyList[1] = Instantiate(Money);

        mCustomerCtrl[0] = mCustomerList[0].GetComponent<CustomerCtrl>();
        mCustomerCtrl[1] = mCustomerList[1].GetComponent<CustomerCtrl>();

        // Each customer gets a different starting sprite index (0 and 1).
        mCustomerCtrl[0].SpriteChange(0);
        mCustomerCtrl[1].SpriteChange(1);

        EventMng.Instance.DifficultEventOff += DifficultEventOff;


        // The enumerator is stored rather than passed straight in, so StopCoroutine can later
        // target this run.
        mSwapEvent = SwapEvent();
        StartCoroutine(mSwapEvent);

        if (DataMng.Instance.IsDifficult)
        {
            
            EventMng.Instance.DifficulLoad();
            // Only the second customer's image is changed for difficult mode.
            mCustomerList[1].GetComponent<CustomerCtrl>().SpriteImgChange();

            // The food number is accepted only in [CurrentMap, CurrentMap + 9), using the enum's
            // int value. For Map02 (10) that is 10 to 18. Otherwise the map's own int value is used.
            if (DataMng.Instance.DifficultFoodNumber < (int)DataMng.Instance.CurrentMap + 9 &&
                DataMng.Instance.DifficultFoodNumber >= (int)DataMng.Instance.CurrentMap)
            {
                
                mCustomerList[0].GetComponent<CustomerCtrl>().DifficultLoadDelay
                    (DataMng.Instance.DifficultFoodNumber);
            }
            else
            { 
                // An out-of-range saved food number is replaced by the map's own int value.
                mCustomerList[0].GetComponent<CustomerCtrl>().DifficultLoadDelay((int)DataMng.Instance.CurrentMap);
            }
        }




    }

    IEnumerator FestivalCustomerDifficultTime()
    {
        // The festival lasts 60 seconds of frame time.
        float CurrentTime   = 60.0f;

        SoundMng.Instance.Pause_HomeBgm();

        FestivalPrice.gameObject.SetActive(true);
        FestivalTime.gameObject.SetActive(true);

        while (true)
        {
            // IsDifficult is set again every frame, so anything that clears it during the festival
            // is overridden until the timer runs out.
            DataMng.Instance.IsDifficult = true;

            CurrentTime -= Time.deltaTime;
            // Shows two decimals, for example 59.98. The last value shown can be slightly below
            // zero.
            FestivalTime.text = CurrentTime.ToString("0.00");

            // The loop ends on the first frame where the time reaches zero or less.
            if (CurrentTime <= 0)
                break;

            yield return null;
        }

        // The teardown below hides the festival UI, clears the festival and difficult flags,
        // starts the grandfather cooldown, and resumes the BGM paused at the start.
        FestivalTime.gameObject.SetActive(false);
        FestivalPrice.gameObject.SetActive(false);

        DataMng.Instance.IsFestival = false;

        EventMng.Instance.GranfartehrCoolTimeStart();
        EventMng.Instance.IsGranfaterOn = false;

        DataMng.Instance.IsDifficult = false;
        DataMng.Instance.isDifficultImage = false;

        EventMng.Instance.DifficultOff();

        DataMng.Instance.FestivalBackGround.SetActive(false);

        SoundMng.Instance.Play_HomeBgm();
    }

    public void FestivalStart()
    {
        // With a festival price of 500 for this map, the balance starts at -500 and shows "-500".
        // The index comes from CurrentMapConverter (0 to 5).
        FestivalMoney = -DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()];
        FestivalPrice.text = FestivalMoney.ToString();


        // This coroutine is not stored, so nothing here can stop it early.
        StartCoroutine(FestivalCustomerDifficultTime());
        // Restarts the swap cycle, so the first festival customer waits a full interval.
        DifficultEventOff();

        DataMng.Instance.isDifficultImage = false;
    }

    IEnumerator SwapEvent()
    {
        while (true)
        { 
            // Each turn waits CustomerTime in total: half here and half after the happy image.
            yield return new WaitForSeconds(DataMng.Instance.CustomerTime * 0.5f);
            // Also waits on whatever EventMng.isEvent returns, so turns pause while it is running.
            yield return EventMng.Instance.isEvent();

            // While the difficult image is shown, turns are skipped, but the waits above still
            // repeat.
            if (DataMng.Instance.isDifficultImage)
                continue;

            // Random.Range with ints excludes the upper bound. With 9 foods it gives 0 to 8. With
            // 0 foods it gives 0, and the guard below then skips the payout.
            int TempIndex = Random.Range(0, FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count);


            // Payouts happen only in Home mode and only when the current map has at least one
            // food.
            if (FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count > 0 &&
                DataMng.Instance.CurrentGameMode == eGameMode.Home)
            {
                int Index = 0;
                GameObject Tempobj = null;
                // The collection is walked rather than indexed, so reaching position TempIndex
                // costs up to Count steps.
                foreach (var i in FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()])
                {
                    if (Index == TempIndex)
                    {
                        Tempobj = i;
                        break;
                    }
                    Index++;
                }
                
                mCustomerCtrl[1].HappayImage();

                yield return new WaitForSeconds(DataMng.Instance.CustomerTime * 0.5f);

                // The payout is shown at a fixed world position, using the chosen food's current
                // price.
                Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0.0f), Tempobj.GetComponent<FoodCtrl>().Data.Price, 0);

                // The shown customer hides and the other appears. After the swap, element 1 again
                // refers to the visible one.
                mCustomerCtrl[0].Active(true);
                mCustomerCtrl[1].Active(false);
                CustomerSwap();

                if (DataMng.Instance.IsCustomerFoodTalk)
                {
                    mCustomerCtrl[0].NomalImage();
                    mCustomerCtrl[1].NomalImage();
                }
            }
        }
    }

    public void Customer_Pick_MoneyUp(Vector3 Pos, int Price, int index)
    {
        // 특이사항 돈이 필요없거나 돈이 있더라도 이펙트를 넣을수 있기 때문에 돈텍스트 메니저가 아닌 여기서 처리해줌
        if(DataMng.Instance.IsFestival)
        {
            // For example, -500 plus a price of 120 gives -380. A positive balance gets a "+"
            // prefix, and zero shows "0".
            FestivalMoney += Price;
            if(FestivalMoney > 0)
                FestivalPrice.text = "+" + FestivalMoney.ToString();
            else
                FestivalPrice.text = FestivalMoney.ToString() ;
        }
        // The money text and the pop effect happen on every payout, festival or not.
        EventMng.Instance.MoneyUpTextChange(Price, Pos);
        DataMng.Instance.EffectMng.PoP(1, Pos, Price);
    }

    void CustomerSwap()
    {
        // Only the controller references swap. mCustomerList keeps its creation order.
        CustomerCtrl TempCtrl       = mCustomerCtrl[0];
        mCustomerCtrl[0]            = mCustomerCtrl[1];
        mCustomerCtrl[1]            = TempCtrl;
    }

    public void SpriteActive(bool isTrue)
    {
        mCustomerList[0].SetActive(isTrue);
        mCustomerList[1].SetActive(isTrue);

        // Only the money sprites' renderers are toggled. The money objects themselves stay active.
        MoneyList[0].GetComponent<SpriteRenderer>().enabled = isTrue;
        MoneyList[1].GetComponent<SpriteRenderer>().enabled = isTrue;
    }

    public void DifficultEventOff()
    {
        // 잠시 고객 음식얘기를 꺼준다
        DataMng.Instance.IsCustomerFoodTalk = false;

        // Performs the same hand-over as one swap turn, then restarts SwapEvent so its waiting
        // starts over.
        mCustomerCtrl[0].Active(true);
        mCustomerCtrl[1].Active(false);
        CustomerSwap();

        StopCoroutine(mSwapEvent);
        mSwapEvent = SwapEvent();
        StartCoroutine(mSwapEvent);
    }
}
