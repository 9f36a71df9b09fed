/*
 * Shows one of six shop dialogue lines, TextData entries 50 to 55, chosen at random each time the
 * object is enabled and drawn in the current DataMng font.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DiaShopTalkCtrl : MonoBehaviour
{
    private Text mMyText;
    private List<string> TalkContents;

    private void Awake()
    {
        mMyText = GetComponent<Text>();
        TalkContents = new List<string>();
        TalkContents.Add(DataMng.Instance.TextData[50]);
        TalkContents.Add(DataMng.Instance.TextData[51]);
        TalkContents.Add(DataMng.Instance.TextData[52]);
        TalkContents.Add(DataMng.Instance.TextData[53]);
        TalkContents.Add(DataMng.Instance.TextData[54]);
        TalkContents.Add(DataMng.Instance.TextData[55]);
    }

    private void OnEnable()
    {
        mMyText.font = DataMng.Instance.MyFont;

        // The lines are re-read on every enable, not only in Awake, so changes to TextData appear
        // the next time the object is enabled.
        TalkContents[0] = DataMng.Instance.TextData[50];
        TalkContents[1] = DataMng.Instance.TextData[51];
        TalkContents[2] = DataMng.Instance.TextData[52];
        TalkContents[3] = DataMng.Instance.TextData[53];
        TalkContents[4] = DataMng.Instance.TextData[54];
        TalkContents[5] = DataMng.Instance.TextData[55];

        // Random.Range with int bounds excludes the upper bound, so this picks index 0 to 5.
        mMyText.text = TalkContents[Random.Range(0, TalkContents.Count)];
    }
}
