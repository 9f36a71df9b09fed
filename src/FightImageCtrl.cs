/*
 * On enable, shows a random fight portrait from DataMng.FightImg at its native size and sets the
 * NPC name label. Portrait 0 is mirrored horizontally and named with text entry 34, and portrait 1
 * keeps normal scale and uses entry 35.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightImageCtrl : MonoBehaviour
{
    public Text NpcName;
    private void OnEnable()
    {
        NpcName.font = DataMng.Instance.MyFont;

        int RandNumber = Random.Range(0, DataMng.Instance.FightImg.Length);
        GetComponent<Image>().sprite = DataMng.Instance.FightImg[RandNumber];
        GetComponent<Image>().SetNativeSize();

        // Only indices 0 and 1 set the scale and name, so for any other index the previous scale
        // and name text stay in place.
        switch (RandNumber)
        {
            case 0:
                transform.localScale = new Vector3(-1, 1, 1);
                NpcName.text = DataMng.Instance.TextData[34];
                break;
            case 1:
                transform.localScale = new Vector3(1, 1, 1);
                NpcName.text = DataMng.Instance.TextData[35];
                break;
        }
    }

}
