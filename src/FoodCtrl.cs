/*
 * Drives one food item on the board. On enable it picks its food data. It jumps in from the spawn
 * point, then wanders in small steps every two seconds and hops side to side during fever. When a
 * drag is released over another food with the same ID, the two merge. The two coroutine handles,
 * mMyMoveUpdate and mMyFiverUpdate, are swapped by ReStartMoveUpdate and OldFoodFiverOn, which
 * FoodMng's fever end and start events call. mTouch tracks the drag: DoPause sets Moved, and
 * DoReStart sets Ended or Canceled. Only Ended lets OnTriggerStay2D merge, and FoodMng.isAddOn
 * limits each release to one merge until TouchEnd reopens it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FoodCtrl : MonoBehaviour
{
    SpriteRenderer mMySpriteRenderer;
    BoxCollider2D mMyBoxCollider;

    public Food Data;

    /// <summary>
    /// Cached yield instructions: MoveUpdate waits the 2 s one between wander steps, and UpgradeCo
    /// waits the end-of-frame one before rescaling.
    /// </summary>
    WaitForSeconds mMyCoroutineTime;
    WaitForEndOfFrame mMyCoroutineDelay;
    /// <summary>
    /// Handles to the running wander and fever coroutines, kept so StopCoroutine can stop that
    /// exact instance; each restart builds a fresh iterator so the coroutine begins again from its
    /// first line.
    /// </summary>
    IEnumerator mMyMoveUpdate;
    IEnumerator mMyFiverUpdate;


    /// <summary>
    /// The current move or jump tween and the breathing-scale tween; each is killed before a new
    /// movement or rescale so the old tween does not keep driving the transform.
    /// </summary>
    Tween mFoodMoving;
    Tween mFoodScale;

    Vector3 mMovePosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Drag state: Canceled is idle, Moved is held by a finger or the magnet, and Ended is just
    /// released and able to merge until TouchEnd resets it.
    /// </summary>
    TouchPhase mTouch;

    /// <summary>
    /// True while a wall jump is in flight; MoveUpdate skips its wander steps until the jump's
    /// OnComplete clears it.
    /// </summary>
    bool misJumping;
    /// <summary>
    /// Set once the entry jump has landed, or after 3 s in MoveUpdate. DoPause, FiverUpdate and
    /// ComeBackHome wait on it, and Push and DifficulPush clear it.
    /// </summary>
    public bool IsFirstJumping;
    public bool IsMagnetTarget;

    public Transform Shadow;
    /// <summary>
    /// Position recorded by DoPause when the food is picked up; WallJumpingAppear moves the food
    /// back there when a drop is rejected.
    /// </summary>
    Vector3 mTouchPos;
    /// <summary>
    /// Builds both coroutine iterators once, places the food at the spawn point (0, -2.7) and
    /// subscribes to FoodMng's fever start and end events; because those events can fire while this
    /// object is inactive, both handlers check activeSelf first.
    /// </summary>
    void Awake()
    {
        mMySpriteRenderer = GetComponent<SpriteRenderer>();
        mMyBoxCollider = GetComponent<BoxCollider2D>();
        mMyCoroutineTime = new WaitForSeconds(2.0f);
        mMyCoroutineDelay = new WaitForEndOfFrame();
        mMyMoveUpdate = MoveUpdate();
        mMyFiverUpdate = FiverUpdate();
        transform.position = new Vector3(0, -2.7f, 0);
        FoodMng.Instance.FiverEvent += new FoodMng.StartFiverEvent(OldFoodFiverOn);
        FoodMng.Instance.FiverEndEvent += new FoodMng.StartFiverEvent(ReStartMoveUpdate);
    }
    /// <summary>
    /// Resets drag and jump state on every activation, then chooses the food: a roll of 0..99 below
    /// FoodMutation takes FoodList[CurrentMap], otherwise FoodList[CurrentMap - 1]. Example: with
    /// FoodMutation 10, a roll of 7 gives the first entry and a roll of 50 the second.
    /// </summary>
    private void OnEnable()
    {
        mTouch = TouchPhase.Canceled;
        misJumping = false;
        IsMagnetTarget = false;
        IsFirstJumping = false;

        int TempRandomNumber = Random.Range(0, 100);

        if (TempRandomNumber < DataMng.Instance.FoodMutation)
        {
            Data = DataMng.Instance.FoodList[(int)DataMng.Instance.CurrentMap].GetComponent<FoodCtrl>().Data;
        }
        else
        {
            Data = DataMng.Instance.FoodList[(int)DataMng.Instance.CurrentMap - 1].GetComponent<FoodCtrl>().Data;
        }

        if (IsFirstJumping == true)
        {
            ReStartMoveUpdate();
        }

        // Copies sprite, collider size, sorting order, scale and shadow placement from the chosen
        // template so a reused object takes on its new food's look.
        mMySpriteRenderer.sprite = Data.mFoodimg;
        mMyBoxCollider.size = Data.Colider.size;
        mMySpriteRenderer.sortingOrder = Data.LayerNumber;
        transform.localScale = Data.LocalSacle;
        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;
    }
    /// <summary>
    /// Sets this item to FoodList[Id] directly, without the random choice, and applies the same
    /// visuals as OnEnable; drag and jump state are left unchanged.
    /// </summary>
    public void WantFood(int Id)
    {
        Data = DataMng.Instance.FoodList[Id].GetComponent<FoodCtrl>().Data;
        mMySpriteRenderer.sprite = Data.mFoodimg;
        mMyBoxCollider.size = Data.Colider.size;
        mMySpriteRenderer.sortingOrder = Data.LayerNumber;
        transform.localScale = Data.LocalSacle;
        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;
    }
    /// <summary>
    /// Entry jump from the spawn point to a random spot in x -1.5..1.5 and y -3..0.6. On landing it
    /// starts the wander, or the fever hop if FiverOn is set, and only then marks IsFirstJumping.
    /// </summary>
    public void FirstJumpingAppear()
    {
        transform.position = new Vector3(0, -2.7f, 0);
        Vector3 TempPos = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), 0);

        // Rerolls while the target lies in the spawn zone; the y < 0.6 check
        // never fails because Random.Range(-3, 0.6) returns a value below 0.6.
        while (isSpawnZone(TempPos) && TempPos.y < 0.6f)
        {
            TempPos = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), 0);
        }

        // Jump power 3, one bounce, 1 s; the tween is stored in mFoodMoving so Push or a later
        // move can kill it mid-flight.
        mFoodMoving = transform.DOJump(TempPos, 3f, 1, 1f, false).OnComplete(delegate
        {
            // The callback does nothing if the object was deactivated during the jump, since
            // StartCoroutine fails on an inactive object.
            if (gameObject.activeSelf == true)
            {
                if (DataMng.Instance.FiverOn == false)
                {
                    ReStartMoveUpdate();
                }
                else
                {
                    OldFoodFiverOn();
                }
                IsFirstJumping = true;
            }
        });
    }
    /// <summary>
    /// Moves the food back over 1 s to mTouchPos, killing any running move first. On arrival, a
    /// food that was held by the magnet returns to idle and its wander is restarted; other foods
    /// keep their current state.
    /// </summary>
    public void WallJumpingAppear()
    {
        misJumping = true;
        FoodMng.Instance.PopSound();
        mFoodMoving.Kill();

        mFoodMoving = transform.DOMove(mTouchPos, 1f, false).OnComplete(delegate
        {
            misJumping = false;
            if (IsMagnetTarget == true)
            {
                IsMagnetTarget = false;
                IsFirstJumping = true;
                mTouch = TouchPhase.Canceled;
                ReStartMoveUpdate();
            }
        });
    }
    /// <summary>
    /// Works like WallJumpingAppear, but it jumps to a fresh random spot in the play area instead
    /// of the pick-up point. MoveUpdate uses it for a food resting in the spawn zone, and DoReStart
    /// uses it for a wrong food dropped on the customer.
    /// </summary>
    public void WallJumpingAppearOriginal()
    {    
        misJumping = true;
        FoodMng.Instance.PopSound();
        mFoodMoving.Kill();

        Vector3 TempPos = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), 0);

        // Rerolls until the target is outside the spawn zone, so the food never lands on the
        // spawn area.
        while (isSpawnZone(TempPos) == true)
        {
            TempPos = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-3f, 0.6f), 0);
        }

        mFoodMoving = transform.DOJump(TempPos, 3f, 1, 1f, false).OnComplete(delegate
        {
            misJumping = false;
            if (IsMagnetTarget)
            {
                IsMagnetTarget = false;
                IsFirstJumping = true;
                mTouch = TouchPhase.Canceled;
                ReStartMoveUpdate();
            }
        });
    }

    /// <summary>
    /// Plays the merge effect at this food once the game is back in Home mode and the entry jump
    /// has landed; ComeBackHome polls both conditions each frame.
    /// </summary>
    public void StartDust()
    {
        StartCoroutine(ComeBackHome());
    }
    IEnumerator ComeBackHome()
    {
        while (DataMng.Instance.CurrentGameMode != eGameMode.Home)
        {
            yield return null;
        }
        while (IsFirstJumping == false)
        {
            yield return null;
        }
        // Effect point is half the x scale to the right and 0.6 below the food. Example: position
        // (0.4, -1) with scale 0.8 gives (0.8, -1.6).
        DataMng.Instance.EffectMng.Effect_FoodMix(new Vector3(transform.position.x + transform.localScale.x * 0.5f, transform.position.y - 0.6f, 0f));
    }
    /// <summary>
    /// Waits up to 3 s for the entry jump, then treats it as landed. After that, every 2 s, an idle
    /// food that is not wall-jumping while in Home mode is nudged by up to ±0.2 in x and y, with a
    /// scale pulse.
    /// </summary>
    IEnumerator MoveUpdate()
    {
        float TempTime = 0;

        while (IsFirstJumping == false)
        {
            TempTime += Time.deltaTime;
            if(TempTime >= 3f) // Need in the Set Position
            {
                IsFirstJumping = true;
                break;
            }
            yield return null;
        }

        while (true)
        {   
            yield return mMyCoroutineTime;
            if (mTouch == TouchPhase.Canceled && misJumping == false && DataMng.Instance.CurrentGameMode == eGameMode.Home)
            {
                int TempNum = (int)DataMng.Instance.CurrentMap;
                // Only IDs in [CurrentMap, CurrentMap + 9) wander. Example: CurrentMap 10 lets IDs
                // 10 through 18 move, and ID 19 stays put.
                if ((Data.ID >= TempNum) && (Data.ID < TempNum + 9))
                {
                    // A food resting in the spawn zone has no ±0.2 step out of it: it jumps out.
                    if (isSpawnZone(transform.position) == true)
                    {
                        WallJumpingAppearOriginal();
                        continue;
                    }

                    mMovePosition = new Vector3((transform.position.x + Random.Range(-0.2f, 0.2f)), (transform.position.y + Random.Range(-0.2f, 0.2f)), 0);

                    // Rerolls the step while it would land in the spawn zone; the food itself is
                    // outside the zone here, so nearby valid steps exist.
                    while(isSpawnZone(mMovePosition) == true)
                    {
                        mMovePosition = new Vector3((transform.position.x + Random.Range(-0.2f, 0.2f)), (transform.position.y + Random.Range(-0.2f, 0.2f)), 0);
                    }

                    // Clamps the target to x -1.5..1.5 and y -3..0.7. Example: a rolled x of 1.62
                    // becomes 1.5.
                    if(mMovePosition.x > 1.5f)
                    {
                        mMovePosition.x = 1.5f;
                    }
                    else if(mMovePosition.x < -1.5f)
                    {
                        mMovePosition.x = -1.5f;
                    }

                    if (mMovePosition.y > 0.7f)
                    {
                        mMovePosition.y = 0.7f;
                    }
                    else if (mMovePosition.y < -3f)
                    {
                        mMovePosition.y = -3f;

                    }

                    // The 2 s move fills the 2 s wait before the next step. Meanwhile the scale
                    // dips by 0.02 over 1 s and returns to LocalSacle over the next 1 s.
                    mFoodMoving = transform.DOMove(mMovePosition, 2f, false);
                    mFoodScale = transform.DOScale(new Vector3(Data.LocalSacle.x - 0.02f, Data.LocalSacle.y - 0.02f,1), 1f).OnComplete(delegate
                    {
                        mFoodScale = transform.DOScale(new Vector3(Data.LocalSacle.x, Data.LocalSacle.y, 1), 1f);
                    });
                   
                }
            }
        }
    }
    /// <summary>
    /// Fever-start handler: stops both coroutines and starts a fresh fever hop; ignored while
    /// inactive.
    /// </summary>
    public void OldFoodFiverOn()
    {
        if (gameObject.activeSelf == true)
        {
            StopCoroutine(mMyMoveUpdate);
            StopCoroutine(mMyFiverUpdate);
            mMyFiverUpdate = FiverUpdate();
            StartCoroutine(mMyFiverUpdate);
        }
    }
    /// <summary>
    /// Fever-end handler and general restart: stops whichever coroutine is running and starts a
    /// fresh wander; ignored while inactive.
    /// </summary>
    public void ReStartMoveUpdate()
    {
        if (gameObject.activeSelf == true)
        {
            StopCoroutine(mMyMoveUpdate);
            StopCoroutine(mMyFiverUpdate);
            mMyMoveUpdate = MoveUpdate();
            StartCoroutine(mMyMoveUpdate);
        }
        
    }

    /// <summary>
    /// Waits for the entry jump and stops the current move. It then hops 0.1 right or left
    /// alternately every 0.4 s, starting in a random direction, until FiverOn turns false. Each
    /// 0.35 s hop ends before the next starts, so the food swings between its start point and one
    /// 0.1 away.
    /// </summary>
    IEnumerator FiverUpdate()
    {
        while (IsFirstJumping == false)
        {
            yield return null;
        }
        mFoodMoving.Kill();

        bool Right;

        switch (Random.Range(0, 2))
        {
            case 0:
                {
                    Right = false;
                    break;
                }
            case 1:
                {
                    Right = true;
                    break;
                }
            default:
                {
                    Right = true;
                    break;
                }
        }

        float HopTime = 0.35f;

        WaitForSeconds TempTime = new WaitForSeconds(0.4f);
        while (DataMng.Instance.FiverOn)
        {
            if (Right == true)
            {
                transform.DOJump(transform.position + Vector3.right * 0.1f, 0.2f, 1, HopTime);
                Right = false;
            }
            else
            {
                transform.DOJump(transform.position + Vector3.left * 0.1f, 0.2f, 1, HopTime);
                Right = true;
            }
            yield return TempTime;
        }
    }

    /// <summary>
    /// Merges on release. While this food is Ended and overlaps another Food of the same ID, the
    /// other food is removed (Push, or DifficulPush during a festival) and this one upgrades.
    /// Clearing isAddOn right after blocks any other merge, including the partner's own trigger
    /// callback, until TouchEnd or a stage finish reopens it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(mTouch == TouchPhase.Ended && collision.transform.CompareTag("Food"))
        {
            if (FoodMng.Instance.isAddOn == false) return;
            if (collision.transform.GetComponent<FoodCtrl>().Data.ID == Data.ID)
            {
                // Same-ID pairs at ID 63 are left as they are and do not merge.
                if (Data.ID == 63) // Max Sizir
                {
                    return;
                }

                if (DataMng.Instance.IsFestival == false)
                {

                    collision.transform.GetComponent<FoodCtrl>().Push();
                }
                else
                {
                    collision.transform.GetComponent<FoodCtrl>().DifficulPush();
                }
                Upgrade();
                FoodMng.Instance.isAddOn = false;
            }
        }
    }
    /// <summary>
    /// Stops all motion, clears drag, jump and magnet state, then hands the object to FoodMng.Add.
    /// </summary>
    public void Push()
    {
        StopCoroutine(mMyMoveUpdate);
        StopCoroutine(mMyFiverUpdate);
        mFoodMoving.Kill();
        mTouch = TouchPhase.Canceled;
        IsFirstJumping = false;
        IsMagnetTarget = false;
        misJumping = false;
        FoodMng.Instance.Add(gameObject);
    }
    /// <summary>
    /// Same reset as Push, but the food is also put back at the spawn point and handed to
    /// FoodMng.NoFiverAdd instead of Add.
    /// </summary>
    public void DifficulPush()
    {
        StopCoroutine(mMyMoveUpdate);
        StopCoroutine(mMyFiverUpdate);
        mFoodMoving.Kill();
        mTouch = TouchPhase.Canceled;
        IsFirstJumping = false;
        IsMagnetTarget = false;
        misJumping = false;

        transform.position = new Vector3(0, -2.7f, 0);
        FoodMng.Instance.NoFiverAdd(gameObject);
    }
    /// <summary>
    /// Starts UpgradeCo only while active, since a coroutine cannot start on an inactive object.
    /// </summary>
    public void Upgrade()
    {
        if (gameObject.activeSelf == true)
        {
            StartCoroutine(UpgradeCo());
        }
    }

    /// <summary>
    /// Plays the merge effect, then replaces Data with FoodList[Data.ID] as the upgraded food and
    /// applies its sprite, collider and sorting order at once.
    /// </summary>
    IEnumerator UpgradeCo()
    {
        DataMng.Instance.EffectMng.Effect_FoodMix(new Vector3(transform.position.x + transform.localScale.x * 0.5f, transform.position.y - 0.6f, 0f));
   
        // Up Data
        Data = DataMng.Instance.FoodList[Data.ID].GetComponent<FoodCtrl>().Data;

        
        mMySpriteRenderer.sprite = Data.mFoodimg;

        mMyBoxCollider.size = Data.Colider.size;
        mMySpriteRenderer.sortingOrder = Data.LayerNumber;

        // The wander is stopped and the scale pulse killed so it cannot overwrite the new scale;
        // scale and shadow are applied after the end-of-frame wait.
        StopCoroutine(mMyMoveUpdate);
        mFoodScale.Kill();
        yield return mMyCoroutineDelay;
        
        transform.localScale = Data.LocalSacle;
        Shadow.localPosition = Data.ShadowPos;
        Shadow.localScale = Data.ShadowSize;

        // A popup is shown when the new ID is above FindFoodNumber.
        if (Data.ID > DataMng.Instance.FindFoodNumber) // 새로운 음식을 만들었을 때 팝업(도감처럼)
        {
            EventMng.Instance.PopUp(Data.ID);
        }

        // A finished dish is ID CurrentMap + 9; ID 46 (eMap.Max) while stage 5 is still locked also
        // finishes the stage.
        if((Data.ID == ((int)DataMng.Instance.CurrentMap + 9) && DataMng.Instance.CurrentMap != eMap.Max) || (!DataMng.Instance.FindFrom[5] && Data.ID == (int)eMap.Max))// 샌드위치가 만들어졌을 때 다음 스테이지로 이동
        {
            // Pooling this food stops its TouchEnd, so the merge window is reopened here.
            FoodMng.Instance.isAddOn = true;
            if (DataMng.Instance.IsFestival == false)
            {
                Push();
            }
            else
            {
                DifficulPush();
            }

            EventMng.Instance.NextStage();
        }

        // A magnet-held food goes back to its pick-up point after upgrading.
        if(IsMagnetTarget == true)
        {
            WallJumpingAppear();
        }

        // Push or DifficulPush above may have deactivated this object; StartCoroutine would throw
        // on an inactive object. During fever the food keeps its hop, and the fever's end starts
        // the wander.
        if (gameObject.activeSelf == true && DataMng.Instance.FiverOn == false)
        {
            mMyMoveUpdate = MoveUpdate();
            StartCoroutine(mMyMoveUpdate);
        }

        // Sound and save run after every upgrade, including one that finishes the stage.
        SoundMng.Instance.Play_Food_Mix();
        // Data Save
        SaveLoadMng.Instance.FoodSave(); 
    }
    
    /// <summary>
    /// Drop handler. A release outside x -2..2, y -3.8..1 or inside the spawn zone is rejected; any
    /// other release enters Ended for 0.3 s so OnTriggerStay2D can merge. With isDifficultImage
    /// set, dropping the food whose ID equals DifficultFoodNumber on the customer zone pays Price
    /// (Price × 2 in a festival) and removes it. Any other food dropped there jumps away and angers
    /// the customer.
    /// </summary>
    public void DoReStart()
    {
        if(gameObject.activeSelf == false)
        {
            return;
        }

        if (transform.position.y > 1f || transform.position.y < -3.8f || transform.position.x < -2f || transform.position.x > 2f || isSpawnZone(transform.position) == true)
        {
            if (DataMng.Instance.isDifficultImage == true)
            {
               
                if (isCustomerZone(transform.position) == true && DataMng.Instance.DifficultFoodNumber == Data.ID)
                {
                    if (DataMng.Instance.IsFestival == false)
                    {
                        // Outside a festival IsDifficult is cleared as well; during a festival it
                        // is left as it is.
                        DataMng.Instance.IsDifficult = false;
                        EventMng.Instance.DifficultOff();
                        DataMng.Instance.Customer.Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0f), Data.Price, 1);
                    }
                    else
                    {
                        EventMng.Instance.DifficultOff();
                        DataMng.Instance.Customer.Customer_Pick_MoneyUp(new Vector3(0.75f, 2.66f, 0f), Data.Price * 2, 1);
                    }

                    DifficulPush();
                }
                else
                {
                    if(isCustomerZone(transform.position) == true)
                    {
                        WallJumpingAppearOriginal();
                        mTouch = TouchPhase.Canceled;
                        EventMng.Instance.CustomerAngry();
                    }
                    else
                    {
                        WallJumpingAppear();
                        mTouch = TouchPhase.Canceled;
                    }
                }
            }
            else
            {
                WallJumpingAppear();
                mTouch = TouchPhase.Canceled;
            }
        }
        else
        {
            mTouch = TouchPhase.Ended;
            StartCoroutine(TouchEnd());
        }
    }

    /// <summary>
    /// Freezes the food for a magnet pull: kills the move, stops the wander and marks it Moved, so
    /// both the wander step and the merge check skip it.
    /// </summary>
    public void IsMagnetOn()
    {
        mFoodMoving.Kill();
        StopCoroutine(mMyMoveUpdate);
        mTouch = TouchPhase.Moved;
    }
    /// <summary>
    /// Pick-up handler, ignored until the entry jump has landed. It records the position for
    /// WallJumpingAppear and marks the food held.
    /// </summary>
    public void DoPause()
    {
        if(gameObject.activeSelf == false || IsFirstJumping == false)
        {
            return;
        }
    
        mTouchPos = transform.position;
        mFoodMoving.Kill();
        mTouch = TouchPhase.Moved;
    }
    /// <summary>
    /// After 0.3 s it ends the merge window and reopens FoodMng.isAddOn, whether or not a merge
    /// happened.
    /// </summary>
    IEnumerator TouchEnd()
    {
        yield return new WaitForSeconds(0.3f);
        // A food picked up again within the 0.3s stays held.
        if (mTouch == TouchPhase.Ended)
            mTouch = TouchPhase.Canceled;
        FoodMng.Instance.isAddOn = true;
    }

    /// <summary>
    /// Spawn zone is the strip with x in (-0.8, 1.1) and y below -2.25, which contains the spawn
    /// point (0, -2.7).
    /// </summary>
    bool isSpawnZone(Vector3 Pos)
    {
        if (Pos.x > -0.8f && Pos.x < 1.1f && Pos.y < -2.25f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Customer drop area is x in (-0.5, 2.5) and y in (1.5, 3.2), with every bound exclusive.
    /// </summary>
    bool isCustomerZone(Vector3 Pos)
    {
        if (Pos.x > -0.5f && Pos.x < 2.5f && Pos.y > 1.5f && Pos.y < 3.2f)
        {
            return true;
        }
        return false;
    }
}
