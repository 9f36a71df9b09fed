using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// For MagnetCoolTime seconds, pulls one pair of same foods together at a time and merges them
/// through FoodCtrl's magnet path.
/// </summary>
public class MagnetCtrl : MonoBehaviour
{
    public void MagnetRewald()
    {
        StartCoroutine(MagnetOn());
    }

    IEnumerator MagnetOn()
    {
        DataMng.Instance.IsMagnet = true;
        FoodCtrl Mover = null;

        // A new pair starts only after the last mover has merged and jumped back.
        for (DataMng.Instance.MagnetTimeRemaining = DataMng.Instance.MagnetCoolTime; DataMng.Instance.MagnetTimeRemaining > 0; DataMng.Instance.MagnetTimeRemaining -= Time.deltaTime)
        {
            if (!isBusy(Mover))
                Mover = Pull();
            yield return null;
        }

        while (isBusy(Mover))
            yield return null;

        DataMng.Instance.IsMagnet = false;
    }

    /// <summary>
    /// The mover pauses and flies onto the waiting food; DoReStart there opens the merge window.
    /// </summary>
    FoodCtrl Pull()
    {
        List<GameObject> List = FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()];
        for (int i = 0; i < List.Count; i++)
        {
            FoodCtrl Mover = List[i].GetComponent<FoodCtrl>();
            if (!isReady(Mover))
                continue;
            for (int j = i + 1; j < List.Count; j++)
            {
                FoodCtrl Target = List[j].GetComponent<FoodCtrl>();
                if (!isReady(Target) || Target.Data.ID != Mover.Data.ID)
                    continue;

                Mover.DoPause();
                Mover.IsMagnetTarget = true;
                Target.IsMagnetOn();
                Mover.transform.DOMove(Target.transform.position, 0.5f).OnComplete(Mover.DoReStart);
                return Mover;
            }
        }
        return null;
    }

    // The mover is done once it has jumped back (or was pooled).
    bool isBusy(FoodCtrl Mover)
    {
        return Mover != null && Mover.IsMagnetTarget && Mover.gameObject.activeSelf;
    }

    // Landed foods only; 63 never merges.
    bool isReady(FoodCtrl Food)
    {
        return Food.gameObject.activeSelf && Food.IsFirstJumping && Food.Data.ID != 63;
    }
}
