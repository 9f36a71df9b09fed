using System.Collections.Generic;
using UnityEngine;

// Shell until its issue fills it.
public class FoodMng : MonoBehaviour
{
    static FoodMng _instance;
    public static FoodMng Instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType(typeof(FoodMng)) as FoodMng;
            return _instance;
        }
    }

    public delegate void StartFiverEvent();
    public event StartFiverEvent FiverEvent;
    public event StartFiverEvent FiverEvent2;

    public List<GameObject>[] FoodCurrentList;
    public int[] CurrentFoodSize;
    public bool isAddOn = true;

    public void pop() { }
    public void Add(GameObject Food) { }
    public void NoFiverAdd(GameObject Food) { }
    public void SpriteActive(bool isTrue) { }
    public void FoodLoad(int FoodNumber, int MapIndex, bool isBuy) { }
    public void PopSound() { }
    public void FiverStart() { }
    public void MoveReStart() { }
}
