/*
 * Keeps every food on the field in one of six per-area lists, reuses removed foods through a queue
 * instead of destroying them, and lets the player drag a food with the mouse at home. Take is the
 * only way a food is placed: it pulls from the pool or instantiates, activates, sets visibility
 * and counts the food, and pop and FoodLoad build on it. Add and NoFiverAdd do the reverse: they
 * take the food out of whichever list holds it and park it inactive in the pool. Add also raises
 * FiverEvent when Fiver.FiverValueUp returns true. Every change ends with FoodSizeTextChange so
 * that the counter text follows CurrentFoodSize.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes, pools and drags the field's foods; FoodCurrentList[i] holds stage i's foods (5 is the last area).
/// </summary>
public class FoodMng : MonoBehaviour
{
    static FoodMng _instance;
    public static FoodMng Instance
    {
        get
        {
            // Unity's bool conversion is false for a destroyed object as well as null, so a
            // destroyed instance triggers a fresh FindObjectOfType search; otherwise the cached
            // one is returned.
            if (!_instance)
                _instance = FindObjectOfType(typeof(FoodMng)) as FoodMng;
            return _instance;
        }
    }

    /// <summary>
    /// FiverEvent is raised by Add and FiverStart, and FiverEndEvent only by MoveReStart.
    /// </summary>
    public delegate void StartFiverEvent();
    public event StartFiverEvent FiverEvent;
    public event StartFiverEvent FiverEndEvent;

    public GameObject FoodPrefab;
    public FiverCtrl Fiver;
    public List<GameObject>[] FoodCurrentList;
    /// <summary>
    /// Take and NoFiverAdd change each entry in step with FoodCurrentList, so CurrentFoodSize[i]
    /// matches FoodCurrentList[i].Count while nothing else writes either.
    /// </summary>
    public int[] CurrentFoodSize;
    public bool isAddOn = true;

    /// <summary>
    /// Holds only deactivated foods; no food GameObject is ever destroyed here.
    /// </summary>
    Queue<GameObject> mPool = new Queue<GameObject>();
    /// <summary>
    /// Set only between a mouse press on a first-jumping food and the release.
    /// </summary>
    FoodCtrl mDragFood;

    void Awake()
    {
        FoodCurrentList = new List<GameObject>[6];
        for (int i = 0; i < 6; i++)
            FoodCurrentList[i] = new List<GameObject>();
        CurrentFoodSize = new int[6];
    }

    void Update()
    {
        Vector3 Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the dragged food on the z = 0 plane the 2D colliders are tested in.
        Pos.z = 0;
        if (Input.GetMouseButtonDown(0) && DataMng.Instance.CurrentGameMode == eGameMode.Home)
        {
            Collider2D Hit = Physics2D.OverlapPoint(Pos);
            // Only a food whose IsFirstJumping is true can be picked up; any other hit leaves
            // mDragFood unchanged.
            if (Hit != null && Hit.transform.CompareTag("Food") && Hit.GetComponent<FoodCtrl>().IsFirstJumping)
            {
                mDragFood = Hit.GetComponent<FoodCtrl>();
                // Each DoPause here is matched by the DoReStart on release.
                mDragFood.DoPause();
            }
        }
        if (mDragFood == null)
            return;
        if (Input.GetMouseButton(0))
            mDragFood.transform.position = Pos;
        if (Input.GetMouseButtonUp(0))
        {
            mDragFood.DoReStart();
            mDragFood = null;
        }
    }

    // A pooled food comes back through SetActive(true), so its OnEnable picks the kind again.
    GameObject Take(int MapIndex, bool isShow)
    {
        // The pool is used before a new copy of FoodPrefab is made.
        GameObject Food = mPool.Count > 0 ? mPool.Dequeue() : Instantiate(FoodPrefab);
        Food.SetActive(true);
        Show(Food, isShow);
        FoodCurrentList[MapIndex].Add(Food);
        CurrentFoodSize[MapIndex]++;
        return Food;
    }

    public void pop()
    {
        Take(DataMng.Instance.CurrentMapConverter(), true).GetComponent<FoodCtrl>().FirstJumpingAppear();
        PopSound();
        EventMng.Instance.FoodSizeTextChange();
    }

    public void FoodLoad(int FoodNumber, int MapIndex, bool isBuy)
    {
        // The food is visible and hittable only when it belongs to the shown area and the game is
        // at home, so foods loaded for other areas start hidden. The saved number is shifted down
        // by one, so an ID of 3 becomes WantFood(2).
        FoodCtrl Food = Take(MapIndex, MapIndex == DataMng.Instance.CurrentMapConverter() && DataMng.Instance.CurrentGameMode == eGameMode.Home).GetComponent<FoodCtrl>();
        Food.WantFood(FoodNumber - 1);
        Food.FirstJumpingAppear();
        if (isBuy)
            Food.StartDust();
        EventMng.Instance.FoodSizeTextChange();
    }

    public void Add(GameObject Food)
    {
        NoFiverAdd(Food);
        if (Fiver.FiverValueUp())
            FiverEvent?.Invoke();
    }

    public void NoFiverAdd(GameObject Food)
    {
        // All six lists are scanned because the caller does not say the area; Remove returns false
        // where the food is absent, so only the list that held it loses a count.
        for (int i = 0; i < FoodCurrentList.Length; i++)
        {
            if (FoodCurrentList[i].Remove(Food))
                CurrentFoodSize[i]--;
        }
        // Deactivated before queuing so that Take's SetActive(true) runs the food's OnEnable
        // again.
        Food.SetActive(false);
        mPool.Enqueue(Food);
        EventMng.Instance.FoodSizeTextChange();
    }

    // Hides without SetActive so the foods keep their kind; no collider, so no merge with shown ones.
    public void SpriteActive(bool isTrue)
    {
        // Only the shown area's foods are switched; the other areas keep their own visibility.
        foreach (GameObject Food in FoodCurrentList[DataMng.Instance.CurrentMapConverter()])
            Show(Food, isTrue);
    }

    void Show(GameObject Food, bool isTrue)
    {
        Food.GetComponent<SpriteRenderer>().enabled = isTrue;
        Food.GetComponent<FoodCtrl>().Shadow.GetComponent<SpriteRenderer>().enabled = isTrue;
        Food.GetComponent<BoxCollider2D>().enabled = isTrue;
    }

    public void PopSound()
    {
        SoundMng.Instance.Play_Pop();
    }

    public void FiverStart()
    {
        Fiver.FiverStart();
        // Raises FiverEvent directly, with no FiverValueUp check.
        FiverEvent?.Invoke();
    }

    public void MoveReStart()
    {
        FiverEndEvent?.Invoke();
    }
}
