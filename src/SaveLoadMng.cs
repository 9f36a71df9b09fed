using UnityEngine;

// Shell until its issue fills it.
public class SaveLoadMng : MonoBehaviour
{
    static SaveLoadMng _instance;
    public static SaveLoadMng Instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType(typeof(SaveLoadMng)) as SaveLoadMng;
            return _instance;
        }
    }
    public bool Load() { return false; }
    public void Save() { }
    public void FoodSave() { }
}
