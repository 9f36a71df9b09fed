/*
 * Runs the burger-stacking minigame: Pool[0] rides the pan, and FoodCreate drops it, moves it to
 * mCurrentPool and readies the next, raising score and guide speed. MiniGameObjCtrl reports back
 * through Instance, setting CreateOn when a piece rests and IsGameEnd when one hits Finish.
 * FixedUpdate turns that flag into the end sequence of score post, camera pull-back and result
 * popup, from which the player can screenshot, retry through MovieRewald or leave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MiniGameMng : MonoBehaviour
{
    /// <summary>
    /// Found by searching the loaded scene on first use, and searched again while null or
    /// destroyed.
    /// </summary>
    private static MiniGameMng _instance;
    
    public static MiniGameMng Instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType(typeof(MiniGameMng)) as MiniGameMng;

            return _instance;
        }
    }

    public Text ScoreText;

    public GameObject Guide;
    public GameObject BurgerBrade;
    public GameObject GameCamera;
    public GameObject GameEndBar;
    public GameObject[] PrefapList;

    /// <summary>
    /// Set by MiniGameObjCtrl at Finish; FixedUpdate consumes it once and sets GameEnd, which stops
    /// FixedUpdate for the rest of the round.
    /// </summary>
    public bool IsGameEnd; 
    public bool GameEnd;   
    public float GuideSpeed;

    /// <summary>
    /// Pieces dropped this round; Pool holds waiting pieces, with Pool[0] the one on the pan.
    /// </summary>
    public List<GameObject> mCurrentPool;
    public List<GameObject> Pool;

    public int mCreateSize;
    public GameObject PanFood;
    public GameObject PopUp;

    public GameObject ScreenShot;

    public int Clear;    
    public int reward;    

    public ScreenShotCtrl cScreenShot;
    public bool IsFristScreenShot;

    
    /// <summary>
    /// True when a drop is allowed; GuideMove clears it on click and MiniGameObjCtrl sets it when
    /// the dropped piece rests.
    /// </summary>
    public bool CreateOn;
    Vector3 mGameEndBarFristPos;

    public GameObject MovieButton;
    public bool MovieOn;
    public Image FadeImg;
    private void Awake()
    {
        mCurrentPool = new List<GameObject>();
        Pool = new List<GameObject>();

        // 30 pieces from the first 12 prefabs, since integer Random.Range excludes 12; PrefapList
        // needs at least 12 entries.
        for (int Index = 0; Index < 30; Index++)
        {
            GameObject Food = Instantiate(PrefapList[Random.Range(0, 12)]);
            Food.transform.position = PanFood.transform.position;
            Food.SetActive(false);
            Pool.Add(Food);
        }

        mGameEndBarFristPos = GameEndBar.transform.position;
    }
    private void OnEnable()
    {
        ReStart();
    }
    /// <summary>
    /// Reads reward and Clear from DataMng; the pan piece gets no gravity, no collider and quarter
    /// scale so it only follows PanFood.
    /// </summary>
    public void ReStart()
    {
        mCreateSize = 0;
        GuideSpeed = 2;
        IsGameEnd = false;
        GameEnd = false;
        CreateOn = true;
        MovieOn = true;

        reward = DataMng.Instance.reward;
        Clear = DataMng.Instance.Clear;

        ScoreText.gameObject.SetActive(true);
        PopUp.SetActive(false);
        BurgerBrade.SetActive(false);

        IsFristScreenShot = false;
        GameCamera.transform.position = new Vector3(0, 0, -10);
        GameEndBar.transform.position = mGameEndBarFristPos;
        Guide.SetActive(true);

        Pool[0].SetActive(true);
        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0;
        Pool[0].GetComponent<BoxCollider2D>().enabled = false;
        Pool[0].transform.localScale = new Vector3(.25f, .25f, 1);

        MovieButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        TextChange();
    }

    private void FixedUpdate()
    {
        if (GameEnd)
            return;

        Pool[0].transform.position = PanFood.transform.position;        

        if (IsGameEnd)
        {
            Guide.SetActive(false);
            BurgerBrade.transform.position = new Vector3(0, Guide.transform.position.y + 2, 0);
            BurgerBrade.SetActive(true);
            IsGameEnd = false;
            GameEnd = true;
            ScoreText.gameObject.SetActive(false);
            

            // The posted score already has one point taken off for each piece that reached Finish.
            // Only waiting pieces are hidden here; dropped ones stay.
            SocialMng.instance.PostScoreHamburger(mCreateSize);
            for (int index = 0; index < Pool.Count; index++)
                Pool[index].SetActive(false);
            StartCoroutine(GameEndStart());
        }
    }

    public void TextChange()
    {
        ScoreText.text = mCreateSize.ToString() + " / " + Clear.ToString();
    }

    /// <summary>
    /// The pan piece gets gravity and collider, grows to 0.75 over one second and is marked isFire
    /// so its rest check can release CreateOn.
    /// </summary>
    public void FoodCreate()
    {
        if (IsGameEnd)
            return;

        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 1;
        Pool[0].transform.DOScale(new Vector3(0.75f, 0.75f, 1), 1f);
        Pool[0].GetComponent<MiniGameObjCtrl>().isFire = true;
        Pool[0].GetComponent<BoxCollider2D>().enabled = true;
        mCurrentPool.Add(Pool[0]);
        Pool.RemoveAt(0);

        // An empty pool gets a fresh random piece set up for the pan; otherwise the next pooled
        // piece is reset to the pan pose.
        if (Pool.Count <= 0)
        {
            GameObject Food = Instantiate(PrefapList[Random.Range(0, 12)]);
            Food.transform.position = PanFood.transform.position;
            Food.GetComponent<BoxCollider2D>().enabled = false;
            Food.GetComponent<Rigidbody2D>().gravityScale = 0;
            Food.transform.localScale = new Vector3(.25f, .25f, 1);
            Food.transform.eulerAngles = new Vector3(0, 0, 0);
            Food.SetActive(true);

            Pool.Add(Food);
        }
        else
        {
            Pool[0].transform.position = PanFood.transform.position;
            Pool[0].GetComponent<BoxCollider2D>().enabled = false;
            Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0;
            Pool[0].transform.localScale = new Vector3(.25f, .25f, 1);
            Pool[0].transform.eulerAngles = new Vector3(0, 0, 0);
            Pool[0].SetActive(true);
        }

        // Each drop adds one point and 0.25 speed: from 2, the fourth drop makes it 3.
        mCreateSize++;
        TextChange();
        GuideSpeed = GuideSpeed + 0.25f;
        SoundMng.Instance.Play_Mini_Swing();        
    }

    /// <summary>
    /// Fades to black over a second, destroys every piece, restores DataMng's home UI with its own
    /// fade from black and unloads MiniGameScene; the popup hides at once.
    /// </summary>
    public void MiniGameEndButton()
    {
        FadeImg.gameObject.SetActive(true);

        FadeImg.DOFade(1, 1f).OnComplete(() =>
        {
            DataMng.Instance.Home.SetActive(true);
            BurgerBrade.SetActive(false);

            for (int index = 0; index < mCurrentPool.Count; index++)
            {
                mCurrentPool[index].SetActive(false);
                Pool.Add(mCurrentPool[index]);
            }

            for (int index = 0; index < Pool.Count; index++)
                Destroy(Pool[index].gameObject);

            System.GC.Collect();
            DataMng.Instance.FadeImg.SetActive(true);

            DataMng.Instance.FadeImg.GetComponent<Image>().color = new Color(0, 0, 0, 1);

            FadeImg.gameObject.SetActive(false);
            DataMng.Instance.FightOn = false;
            DataMng.Instance.Fight.SetActive(false);
            DataMng.Instance.UiAll.SetActive(true);
            DataMng.Instance.CurrentGameMode = eGameMode.Home;
            EventMng.Instance.FightStart();

            SoundMng.Instance.Stop_Mini_Bgm();

            DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(0, 1f);
            SceneManager.UnloadSceneAsync("MiniGameScene");
        });

        PopUp.SetActive(false);
    }

    /// <summary>
    /// One ad attempt per round: shown or not, the button greys and MovieOn goes false.
    /// </summary>
    public void MovieReStart()
    {
        if (!MovieOn)
        {
            return;
        }

        if (UnityAdsMng.instance.ShowMovieChek())
        {
            UnityAdsMng.instance.ShowAd();
            MovieButton.GetComponent<Image>().color = new Color32(193, 193, 193, 255);
            MovieOn = false;
        }
        else
        {
            EventMng.Instance.TostMesseage_MovieFaliure();
            MovieButton.GetComponent<Image>().color = new Color32(193, 193, 193, 255);
            MovieOn = false;
        }
    }

    IEnumerator GameEndStart()
    {
        yield return new WaitForSeconds(1f);

        // Pulls the camera back by 1.7 times its height: y = 6, z = -10 ends at z = -20.2 after
        // three seconds.
        GameCamera.transform.DOMoveZ(GameCamera.transform.position.z + (GameCamera.transform.position.y * -1.7f), 3f).OnComplete(() =>
        {
            PopUp.SetActive(true);

            if (mCreateSize >= Clear)
            {
                MovieButton.GetComponent<Image>().color = new Color32(193, 193, 193, 255);
                MovieOn = false;
            }
            else
            {
                if (MovieOn)
                {
                    MovieButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                }
                else
                {
                    MovieButton.GetComponent<Image>().color = new Color32(193, 193, 193, 255);
                }
            }
        });
    }

    IEnumerator ScreenShotProd()
    {
        // Hidden before the end-of-frame waits so the screen read by ScreenShotCtrl leaves the
        // popup out.
        PopUp.SetActive(false);

        yield return new WaitForEndOfFrame();
        cScreenShot.CaptureStart();

        yield return new WaitForEndOfFrame();
        ScreenShot.SetActive(true);
    }
    
    public void ScreenShot_Start()
    {
        // Makes MiniGamePopUpTextCtrl skip sounds and reward when ScreenShot_End shows the popup
        // again.
        IsFristScreenShot = true;
        StartCoroutine(ScreenShotProd());
    }

    public void ScreenShot_End()
    {
        PopUp.SetActive(true);
        ScreenShot.SetActive(false);
    }

    /// <summary>
    /// Restarts in place: dropped pieces return to the end of Pool; unlike ReStart it keeps reward,
    /// Clear and MovieOn, so the ad stays spent.
    /// </summary>
    public void MovieRewald()
    {
        BurgerBrade.SetActive(false);

        for (int index = 0; index < mCurrentPool.Count; index++)
        {
            mCurrentPool[index].SetActive(false);
            Pool.Add(mCurrentPool[index]);
        }
        mCurrentPool.Clear();

        mCreateSize = 0;
        GuideSpeed = 2;
        IsGameEnd = false;
        GameEnd = false;        
        CreateOn = true;

        ScoreText.gameObject.SetActive(true);
        PopUp.SetActive(false);
        BurgerBrade.SetActive(false);

        IsFristScreenShot = false;
        GameCamera.transform.position = new Vector3(0, 0, -10);
        GameEndBar.transform.position = mGameEndBarFristPos;
        Guide.SetActive(true);

        Pool[0].SetActive(true);
        Pool[0].GetComponent<Rigidbody2D>().gravityScale = 0;
        Pool[0].GetComponent<BoxCollider2D>().enabled = false;
        Pool[0].transform.localScale = new Vector3(.25f, .25f, 1);

        TextChange();
    }
}
