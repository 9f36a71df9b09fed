/// <summary>
/// Serializable record pairing a shop upgrade id with its float base spec.
/// </summary>
[System.Serializable]
public class cShop_Data
{
    public int              Upgrade_Id;
    public float            Base_Spec;
}
