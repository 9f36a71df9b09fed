using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The blender: a tap makes a food on a stage whose blender is owned, while the field has room.
/// </summary>
public class MixerCtrl : MonoBehaviour
{
    public Image Flavor;

    Vector3 mScale;
    Tween mMix;

    void Start()
    {
        mScale = transform.localScale;
        EventMng.Instance.ChangeMixer(DataMng.Instance.CurrentMap);
    }

    public void Mixer_Click_Down()
    {
        if (!DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()])
            return;

        if (EventMng.Instance.FoodSizeOver())
        {
            EventMng.Instance.TostMesseage_FoodOverSize();
            return;
        }

        FoodMng.Instance.pop();
        // Mixing effect: the blender swells and settles back.
        FromInit();
        transform.localScale = mScale * 1.1f;
        mMix = transform.DOScale(mScale, 0.2f);
    }

    public void FromInit()
    {
        mMix.Kill();
        transform.localScale = mScale;
    }
}
