using UnityEngine;
using DG.Tweening;

public class DustMoveCtrl : MonoBehaviour
{
    public GameObject Parrent;
    public Vector3 mFristPos;

    private SpriteRenderer mSprite;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = Parrent.transform.position + mFristPos;
        mSprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Drifts 0.01 up and right every frame, so the speed depends on frame rate. z is forced to
        // 0.
        transform.position = new Vector3(transform.position.x + 0.01f, transform.position.y + 0.01f, 0.0f);
        // Once fully faded, it snaps back to the parent plus the start offset.
        if (mSprite.color.a <= 0)
        {
            transform.position = Parrent.transform.position + mFristPos;
        }
    }
}
