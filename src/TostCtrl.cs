using System.Collections;
using UnityEngine;

/// <summary>
/// On each toast under "Toast": a toast that has been up for a short time hides itself and lets the
/// next toast show (EventMng.IsText).
/// </summary>
public class TostCtrl : MonoBehaviour
{
    private void OnEnable()
    {
        // The toast functions turn it off and on again, which starts the time over.
        StartCoroutine(TostEnd());
    }

    IEnumerator TostEnd()
    {
        yield return new WaitForSeconds(1.5f);
        EventMng.Instance.IsText = false;
        gameObject.SetActive(false);
    }
}
