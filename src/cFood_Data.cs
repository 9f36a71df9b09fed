/// <summary>
/// Serializable record of one food's ID, Name and Story text.
/// </summary>
[System.Serializable]
public class cFood_Data
{
    public int              ID;
    public string           Name;
    public string           Story;
}
