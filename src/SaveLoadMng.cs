/*
 * Persists DataMng's progress and the field's foods as one JSON object in a file under
 * persistentDataPath. Load copies the file into mData and then into DataMng; Save copies DataMng
 * into mData and writes the file; FoodSave first rebuilds the two matched food lists from FoodMng
 * and then calls Save. The dictionaries are stored as matching key and value lists, because
 * JsonUtility does not serialize Dictionary. mData is shared, so foods read by Load are what Start
 * replays through FoodLoad.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps DataMng's progress and the field's foods in SaveData.json; the saved foods come back at Start.
/// </summary>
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

    /// <summary>
    /// Kept between calls: Save rewrites the whole object, so the food lists last set by Load or
    /// FoodSave are written again on every plain Save.
    /// </summary>
    cSaveData mData = new cSaveData();

    string FilePath
    {
        get { return Application.persistentDataPath + "/SaveData.json"; }
    }

    void Start()
    {
        // FoodNumber[i] and FoodMap[i] describe the same food, so an ID at index i is rebuilt in
        // area FoodMap[i]; isBuy is false, so loaded foods show no dust.
        for (int i = 0; i < mData.FoodNumber.Count; i++)
            FoodMng.Instance.FoodLoad(mData.FoodNumber[i], mData.FoodMap[i], false);
        EventMng.Instance.FoodSizeTextChange();
    }

    // Called from DataMng.Awake, so it reads only the file and DataMng.
    public bool Load()
    {
        // A missing file returns false and leaves every DataMng value as it was.
        if (!File.Exists(FilePath))
            return false;

        // A read error or malformed JSON is not caught here and propagates to the caller.
        mData = JsonUtility.FromJson<cSaveData>(File.ReadAllText(FilePath));
        DataMng Data = DataMng.Instance;
        Data.Money = mData.Money;
        Data.Dia = mData.Dia;
        // Each load starts from a new dictionary; key i gets value i, a repeated key keeps its
        // later value, and the value list must be at least as long as the key list.
        Data.FoodLevel = new Dictionary<int, int>();
        for (int i = 0; i < mData.FoodLevelKey.Count; i++)
            Data.FoodLevel[mData.FoodLevelKey[i]] = mData.FoodLevelValue[i];
        Data.UpgradeLevel = new Dictionary<int, int>();
        for (int i = 0; i < mData.UpgradeLevelKey.Count; i++)
            Data.UpgradeLevel[mData.UpgradeLevelKey[i]] = mData.UpgradeLevelValue[i];
        Data.BlenderHave = mData.BlenderHave;
        Data.FindFrom = mData.FindFrom;
        Data.TruckUpgle = mData.TruckUpgle;
        Data.FiverEndTime = mData.FiverEndTime;
        Data.FoodMutation = mData.FoodMutation;
        Data.FiverOnSize = mData.FiverOnSize;
        Data.CustomerTime = mData.CustomerTime;
        Data.MagnetCoolTime = mData.MagnetCoolTime;
        Data.FindFoodNumber = mData.FindFoodNumber;
        Data.CurrentMap = mData.CurrentMap;
        Data.TutorialProgress = mData.TutorialProgress;
        Data.UserPickCharagerNumber = mData.UserPickCharagerNumber;
        Data.FoodGift = mData.FoodGift;
        Data.Dia_Pan_Have = mData.Dia_Pan_Have;
        Data.CurrentPan = mData.CurrentPan;
        Data.FiverBar = mData.FiverBar;
        Data.IsDifficult = mData.IsDifficult;
        Data.DifficultFoodNumber = mData.DifficultFoodNumber;
        return true;
    }

    public void Save()
    {
        DataMng Data = DataMng.Instance;
        mData.Money = Data.Money;
        mData.Dia = Data.Dia;
        // Keys and Values of the same unchanged Dictionary enumerate in matching order, which is
        // what lets Load pair index i with index i.
        mData.FoodLevelKey = new List<int>(Data.FoodLevel.Keys);
        mData.FoodLevelValue = new List<int>(Data.FoodLevel.Values);
        mData.UpgradeLevelKey = new List<int>(Data.UpgradeLevel.Keys);
        mData.UpgradeLevelValue = new List<int>(Data.UpgradeLevel.Values);
        mData.BlenderHave = Data.BlenderHave;
        mData.FindFrom = Data.FindFrom;
        mData.TruckUpgle = Data.TruckUpgle;
        mData.FiverEndTime = Data.FiverEndTime;
        mData.FoodMutation = Data.FoodMutation;
        mData.FiverOnSize = Data.FiverOnSize;
        mData.CustomerTime = Data.CustomerTime;
        mData.MagnetCoolTime = Data.MagnetCoolTime;
        mData.FindFoodNumber = Data.FindFoodNumber;
        mData.CurrentMap = Data.CurrentMap;
        mData.TutorialProgress = Data.TutorialProgress;
        mData.UserPickCharagerNumber = Data.UserPickCharagerNumber;
        mData.FoodGift = Data.FoodGift;
        mData.Dia_Pan_Have = Data.Dia_Pan_Have;
        mData.CurrentPan = Data.CurrentPan;
        mData.FiverBar = Data.FiverBar;
        mData.IsDifficult = Data.IsDifficult;
        mData.DifficultFoodNumber = Data.DifficultFoodNumber;
        // The whole file is overwritten each time; nothing from an earlier write is merged.
        File.WriteAllText(FilePath, JsonUtility.ToJson(mData));
    }

    // The foods go in the same file; the progress is written with them.
    public void FoodSave()
    {
        mData.FoodNumber.Clear();
        mData.FoodMap.Clear();
        // Foods are written area by area in list order, and FoodMap records each one's area next
        // to its ID.
        for (int i = 0; i < 6; i++)
        {
            foreach (GameObject Food in FoodMng.Instance.FoodCurrentList[i])
            {
                mData.FoodNumber.Add(Food.GetComponent<FoodCtrl>().Data.ID);
                mData.FoodMap.Add(i);
            }
        }
        Save();
    }
}
