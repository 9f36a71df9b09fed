/*
 * Plays the stack sound once, on the burger top's first 2D collision after each enable; enabling
 * also turns it upright.
 */
using UnityEngine;

public class MiniBurgerTop : MonoBehaviour
{
    private bool IsFristCollision;

    private void OnEnable()
    {
        IsFristCollision = false;
        transform.rotation = Quaternion.identity;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (!IsFristCollision)
        {
            IsFristCollision = true;
            SoundMng.Instance.Play_Mini_Stack();
        }
    }
}
