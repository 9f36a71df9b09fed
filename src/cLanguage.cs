/*
 * One localized text entry, an integer ID with its string.
 */
using UnityEngine;

[System.Serializable]
public class cLanguage
{
    public int              ID;
    public string           Value;
}
