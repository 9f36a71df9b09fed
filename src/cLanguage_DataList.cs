/*
 * Wrapper object so JsonUtility can parse the text entry list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class cLanguage_DataList
{
    public List<cLanguage> List;
}
