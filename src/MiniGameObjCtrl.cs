/*
 * Controls one stacking piece: a coroutine checks each physics step and, once a fired piece has
 * exactly zero velocity, makes it kinematic and sets the manager's CreateOn. Collisions with food
 * raise the camera and play the stack sound once; reaching Finish ends the round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MiniGameObjCtrl : MonoBehaviour
{
    bool isSound;
    private Rigidbody2D myRigid;
    public bool isFire;
    WaitForFixedUpdate myUpdate;

    private void Awake()
    {
        myRigid = transform.GetComponent<Rigidbody2D>();
        myUpdate = new WaitForFixedUpdate();
    }

    private void OnEnable()
    {
        isSound = true;
        isFire = false;
        myRigid.bodyType = RigidbodyType2D.Dynamic;
        StartCoroutine(CollisionCheck());
    }

    IEnumerator CollisionCheck()
    {
        while (true)
        {
            yield return myUpdate;

            // The pan piece has isFire false, so only dropped pieces end this loop.
            if (myRigid.velocity == Vector2.zero && isFire)
            {
                myRigid.bodyType = RigidbodyType2D.Kinematic;
                MiniGameMng.Instance.CreateOn = true;
                break;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Food"))
        {
            // Camera at 3 and piece at 2: 2 > 1.5, so the camera tweens to 4.5.
            if (transform.position.y > MiniGameMng.Instance.GameCamera.transform.position.y - 1.5f)
            {
                MiniGameMng.Instance.GameCamera.transform.DOMoveY(MiniGameMng.Instance.GameCamera.transform.position.y + 1.5f, 1);
            }

            if (isSound)
            {
                SoundMng.Instance.Play_Mini_Stack();
                isSound = false;
            }
        }
        else if (collision.transform.CompareTag("Finish"))
        {
            if (!MiniGameMng.Instance.GameEnd)
            {
                MiniGameMng.Instance.IsGameEnd = true;
                gameObject.SetActive(false);
            }
            else
                gameObject.SetActive(false);

            // Every piece reaching Finish costs a point, even after the end; this text lacks the "
            // / Clear" that TextChange writes.
            MiniGameMng.Instance.mCreateSize--;
            MiniGameMng.Instance.ScoreText.text = MiniGameMng.Instance.mCreateSize.ToString();
        }
    }
}
