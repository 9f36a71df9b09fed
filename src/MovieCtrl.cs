using System.Collections;
using UnityEngine;

/// <summary>
/// Remembers which ad offer was taken and pays its reward once the ad has set IsRewald.
/// </summary>
public class MovieCtrl : MonoBehaviour
{
    bool mIsDia;
    bool mIsMagnet;

    // Box (true) or dog (false); an older magnet choice is cleared.
    public void SetIsDia(bool isDia)
    {
        mIsDia = isDia;
        mIsMagnet = false;
    }

    public void SetIsMagnet(bool isMagnet)
    {
        mIsMagnet = isMagnet;
    }

    /// <summary>
    /// Only one reward waits at a time. ShowAd may already have set IsRewald before this call.
    /// </summary>
    public void MovieStart()
    {
        StopAllCoroutines();
        StartCoroutine(RewaldWait());
    }

    IEnumerator RewaldWait()
    {
        while (!DataMng.Instance.IsRewald)
            yield return null;

        DataMng.Instance.IsRewald = false;

        if (mIsMagnet)
            EventMng.Instance.MagnetRewald();
        else if (mIsDia)
            EventMng.Instance.BoxRewald();
        else
            EventMng.Instance.DogRewald();
    }
}
