using System.Collections.Generic;

/// <summary>
/// DataMng's progress as SaveLoadMng writes it; dictionaries as key/value lists, foods as number/stage lists.
/// </summary>
[System.Serializable]
public class cSaveData
{
    public int Money, Dia;
    public List<int> FoodLevelKey, FoodLevelValue, UpgradeLevelKey, UpgradeLevelValue;
    public bool[] BlenderHave, FindFrom, TruckUpgle;
    public float FiverEndTime, FoodMutation, FiverOnSize, CustomerTime, MagnetCoolTime;
    public int FindFoodNumber;
    public eMap CurrentMap;
    public int TutorialProgress, UserPickCharagerNumber;
    public List<bool> FoodGift;
    public bool[] Dia_Pan_Have;
    public int CurrentPan;
    public float FiverBar;
    public bool IsDifficult;
    public int DifficultFoodNumber;
    public List<int> FoodNumber = new List<int>();
    public List<int> FoodMap = new List<int>();
}
