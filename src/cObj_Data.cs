/// <summary>
/// Serializable record pairing an object id with its purchase price.
/// </summary>
[System.Serializable]
public class cObj_Data
{
    public int              Obj_Id;
    public int              Buy_Price;
}
