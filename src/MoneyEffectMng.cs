using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pays gold (kind 1) or gems (kind 2) with a rising, fading icon; shows the gem pick and food mix effects.
/// </summary>
public class MoneyEffectMng : MonoBehaviour
{
    public GameObject MoneyEffect;
    public GameObject DiaPickEffect;
    public GameObject FoodMixEffect;

    List<SpriteRenderer> mEffect = new List<SpriteRenderer>();
    List<Tween> mMove = new List<Tween>();
    List<Tween> mFade = new List<Tween>();
    IEnumerator mDiaPick, mFoodMix;

    public void PoP(int Kind, Vector3 Pos, int Value)
    {
        if (Kind == 1)
            EventMng.Instance.MoneyChange(Value);
        else
            EventMng.Instance.DiaChange(Value);

        // An effect is reused only once hidden, and hiding kills its tweens first.
        int i = mEffect.FindIndex(e => !e.gameObject.activeSelf);
        if (i < 0)
        {
            i = mEffect.Count;
            mEffect.Add(Instantiate(MoneyEffect).GetComponent<SpriteRenderer>());
            mMove.Add(null);
            mFade.Add(null);
        }
        SpriteRenderer Effect = mEffect[i];
        Effect.sprite = Kind == 1 ? DataMng.Instance.ImageGold : DataMng.Instance.ImageDia;
        Effect.color = Color.white;
        Effect.transform.position = Pos;
        Effect.gameObject.SetActive(true);
        mMove[i] = Effect.transform.DOMoveY(Pos.y + 0.5f, 0.5f);
        mFade[i] = Effect.DOFade(0, 0.5f).OnComplete(() => Effect.gameObject.SetActive(false));
    }

    public void MoneyOff()
    {
        for (int i = 0; i < mEffect.Count; i++)
        {
            mMove[i].Kill();
            mFade[i].Kill();
            mEffect[i].gameObject.SetActive(false);
        }
    }

    public void Effect_DiaPick(Vector3 Pos)
    {
        mDiaPick = EffectStart(DiaPickEffect, Pos, mDiaPick);
    }

    public void Effect_FoodMix(Vector3 Pos)
    {
        mFoodMix = EffectStart(FoodMixEffect, Pos, mFoodMix);
    }

    // A new call restarts the effect, so the older call can't hide it early.
    IEnumerator EffectStart(GameObject Effect, Vector3 Pos, IEnumerator Old)
    {
        if (Old != null)
            StopCoroutine(Old);
        IEnumerator Co = EffectShow(Effect, Pos);
        StartCoroutine(Co);
        return Co;
    }

    IEnumerator EffectShow(GameObject Effect, Vector3 Pos)
    {
        Effect.transform.position = Pos;
        Effect.SetActive(false);
        Effect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        Effect.SetActive(false);
    }
}
