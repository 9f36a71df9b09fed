using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On each ad offer. An offer that timed out is put back as the scene placed it.
/// </summary>
public class MoviePaticleCtrl : MonoBehaviour
{
    Vector3 mFristPos;

    void Awake()
    {
        mFristPos = transform.position;
    }

    public void ActiveButton()
    {
        GetComponent<Button>().interactable = true;
        transform.position = mFristPos;
    }
}
