/*
 * Moves the minigame guide back and forth along x between -1.91 and 1.91 at MiniGameMng's
 * GuideSpeed, and on a click while CreateOn is set plays the pan turn animation; FoodCreate passes
 * straight through to the manager's FoodCreate.
 */
using UnityEngine;

public class GuideMove: MonoBehaviour
{
    private Animator mMyAni;
    private bool misLeft;
    public MiniGameMng Mng;
    public Sprite FristPanImg;
    public RuntimeAnimatorController AnimatorController;       
    private void OnEnable()
    {
        // Each enable restarts leftward with the first pan sprite and the assigned animator
        // controller.
        misLeft = true;
        mMyAni = GetComponent<Animator>();
        mMyAni.runtimeAnimatorController = AnimatorController;
        GetComponent<SpriteRenderer>().sprite = FristPanImg;
    }

    public void FoodCreate()
    {
        Mng.FoodCreate();
    }

    private void Update()
    {        
        if (Input.GetMouseButtonDown(0) && MiniGameMng.Instance.CreateOn)
        {
            // Clearing CreateOn blocks clicks until the dropped piece rests and MiniGameObjCtrl
            // sets it again.
            MiniGameMng.Instance.CreateOn = false;
            mMyAni.Play("Mini_Pan_Turn");
        }
        if (misLeft)
        {            
            transform.Translate(Vector3.left * MiniGameMng.Instance.GuideSpeed * Time.deltaTime);
            if (transform.position.x < -1.91f)
                misLeft = false;
        }

        else
        {            
            transform.Translate(Vector3.right * MiniGameMng.Instance.GuideSpeed * Time.deltaTime);
            if (transform.position.x > 1.91f)
                misLeft = true;
        }
    }

}
