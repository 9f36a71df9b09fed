/// <summary>
/// Per-object upgrade figures: base spec, spec added per level, upgrade price and maximum level.
/// </summary>
[System.Serializable]
public class cObj_UpgradeData
{
    public int              Obj_Id;
    public int              Base_Spec;
    public int              Upgrade_Spec;
    public int              Upgrade_Price;
    public int              Max_Level;
}
