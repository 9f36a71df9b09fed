/*
 * Wraps the list in an object, because JsonUtility cannot read a bare top-level array.
 */
using System.Collections.Generic;

[System.Serializable]
public class cFood_DataList
{
    public List<cFood_Data> List;
}
