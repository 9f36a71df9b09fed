/*
 * Runs the home screen's timed events, rewards and UI feedback from one scene component that is
 * reached through the static Instance. Start launches a set of coroutines: a customer-dispute
 * loop, a fight loop, a rotating ad-offer loop and an auto-pop loop. Each loop waits for its
 * interval and then for the blocking states in DataMng (popups, fights, festival, fever, magnet)
 * to clear, before it raises a flag or shows an object. Button handlers stop or restart those
 * coroutines through the IEnumerator fields that hold them. Stage changes, the ending screen, the
 * pan shop, dog reactions and toast messages all read and write the shared state in DataMng and
 * FoodMng, then save through SaveLoadMng.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;



public class EventMng : MonoBehaviour
{

    [SerializeField] public UnityEngine.UI.Text MoneyUpText;
    [SerializeField] public UnityEngine.UI.Text FoodCountText;

    /// <summary>
    /// Built once in Start as a 5-second wait. Every event loop yields it after its blocking
    /// checks, so it adds a fixed pause before the final condition test.
    /// </summary>
    private WaitForSeconds mDelay; //지연시간 넣는 변수

    /// <summary>
    /// Holds whichever dog reaction coroutine (happy or angry) last started, so a new reaction can
    /// stop the old one before its 1-second reset runs.
    /// </summary>
    private IEnumerator mDogProd; //강아지 메서드 코루틴

    [SerializeField] public GameObject Dog;
    [SerializeField] public GameObject DogHappy;
    [SerializeField] public GameObject DogAngry;
    [SerializeField] public GameObject DogIdle;

    [SerializeField] public Image Dog_Orig;

    [SerializeField] public Sprite Dog_IdleImage;
    [SerializeField] public Sprite Dog_AngryImage;

    //캐릭터 이미지
    [SerializeField] public GameObject Profill_Image;
    //캐릭터 싸움 이미지
    [SerializeField] public GameObject Fight_Image;
    //식당
    [SerializeField] public GameObject FoodRoom_Image;


    //현재 동네 배경화면
    [SerializeField] public Sprite[] BackGroundImage;
    //배경화면 바꾸는 모델
    [SerializeField] public SpriteRenderer[] BackGroundModel;

    //무비 컨트롤러
    [SerializeField] public MovieCtrl MovieController;

    //엔딩 스프라이트 이미지
    [SerializeField] public Sprite[] EndingImageList;
    //엔딩 보여줄 오비젝트
    [SerializeField] public GameObject EndingObj;
    [SerializeField] public UnityEngine.UI.Image EndingImage;
    [SerializeField] public UnityEngine.UI.Text EndingText;

    [SerializeField] public GameObject HandleAnimation;

    //다이아 획득 장소 아이콘
    [SerializeField] public Transform Dia_100;
    [SerializeField] public Transform Dia_200;
    [SerializeField] public Transform Dia_500;

    // 게임 나감
    [SerializeField] public GameObject QuitView;

    [SerializeField] public GameObject Angry;

    //피드아웃 텍스트
    [SerializeField] public GameObject FoodOverText;
    //스크린샷 텍스트
    [SerializeField] public GameObject ScreenShotText;
    //실패 텍스트
    [SerializeField] public GameObject BuyFailureText;
    //축재실패 텍스트
    [SerializeField] public GameObject FestivalFailureText;
    //광고실패 텍스트
    [SerializeField] public GameObject MovieFailureText;


	/// <summary>
	/// Cached by the Instance getter after the first FindObjectOfType lookup.
	/// </summary>
	static EventMng _instance;
    // 외부 호출(비디오, 드론 공장, 책씀)
    public delegate void ClikEvent();
    /// <summary>
    /// These events are invoked without a null check, so at least one handler must be subscribed
    /// before the matching method runs. Invoking an event with no subscribers throws a
    /// NullReferenceException.
    /// </summary>
    public event ClikEvent ButtonClickEvent;

    // 소비자 분쟁 이벤트 될 때
    public delegate void DifficultOnEvent();
    /// <summary>
    /// Raised by DifficultOff before the dispute loop is restarted.
    /// </summary>
    public event DifficultOnEvent DifficultEventOff;

    // 스타트에서 한 번, 음식이 업데이트 될 때마다
    public delegate void UiChange();
    /// <summary>
    /// Raised after every money, diamond or dispute change, so subscribers can redraw counters from
    /// DataMng.
    /// </summary>
    public event UiChange UiChangeEvent;

    /// <summary>
    /// Raised by TruckUpgradeDataInitEvent, which then saves.
    /// </summary>
    public event UiChange UpgradeDataInitEvent;

    //게임 시작 다시 시작에서 호출 될 경우
    public event UiChange UiAllChange;

    /// <summary>
    /// Set while the ending screen fades in. EndingEnd ignores calls until the 2.5-second backdrop
    /// fade completes and clears it.
    /// </summary>
    bool mIsEnding;

    // Start is called before the first frame update
    void Start()
    {
        //페이드 인
        DataMng.Instance.FadeImg.GetComponent<Image>().DOFade(0, 1.0f).OnComplete(() =>
        {
            // Once the fade image reaches alpha 0 after 1 second, it is switched off.
            DataMng.Instance.FadeImg.SetActive(false);
        });
        

        // Startup order: the dispute and fight loops are stored in fields before they start, so
        // later code can stop them. The ad cycle begins with the box offer, and auto-pop runs for
        // the life of the component.
        DifficultUpdate = DifficultCustomer();
        FightUpdate = Fight();
        StartCoroutine(DifficultUpdate);
        StartCoroutine(FightUpdate);
        MovieStart();

        StartCoroutine(AutoPop());

        mDelay = new WaitForSeconds(5);

        Dia_Pan_Load();

        IsText = false;
    }

    // 안드로이드에서 escape key로 쓸 수 있는 back버튼이 escape key임
    void Update()
    {
        // GetKeyDown fires once per press. Repeated presses only keep the quit view active.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitView.SetActive(true);
        }
    }

    //디버깅 용
    public void TestDifficult()
    {
        // Debug shortcut with the same guards as the dispute loop: home mode, at least one food on
        // the current map, and a blender owned for that map.
        if (DataMng.Instance.CurrentGameMode != eGameMode.Home)
            return;

        //음식이 0개 일 때, 컨버터 칸막이 안차있으면 리턴
        if (FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count <= 0)
            return;
        if (!DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()])
            return;

        // The scheduled loop is stopped so it cannot raise a second dispute on top of this forced
        // one.
        StopCoroutine(DifficultUpdate);
        DataMng.Instance.IsDifficult = true;
    }

    public void TestFight()
    {
        // Forces the fight immediately. The two-minute loop is stopped first, and FightStart has
        // to be called to schedule fights again.
        StopCoroutine(FightUpdate);
        DataMng.Instance.FightOn = true;
        DataMng.Instance.Fight.SetActive(true);
    }

    public void TestNextStage()
    {
        NextStage();
    }

    public void TestNextPopUp()
    {
        // Stops incrementing at 63. Below that, it moves to the next food number and shows its
        // popup.
        if (DataMng.Instance.FindFoodNumber == 63)
            return;

        DataMng.Instance.FindFoodNumber += 1;
        PopUp(DataMng.Instance.FindFoodNumber);
    }

    /// <summary>
    /// These three fields hold the running dispute, fight and ad-offer coroutines. StopCoroutine
    /// needs the same IEnumerator instance that was started, so every restart goes through these
    /// fields.
    /// </summary>
    private IEnumerator DifficultUpdate;
    private IEnumerator FightUpdate;
    private IEnumerator MovieUpdate;
    /// <summary>
    /// Adds 10,000,000 to money and to diamonds. Each call raises UiChangeEvent and saves once.
    /// </summary>
    public void TestMoneyUp()
    {
        MoneyChange(10000000);
        DiaChange(10000000);

    }

    /// <summary>
    /// Used when a dispute is restored. The waiting loop is stopped and the flag is set directly,
    /// so the dispute appears without the 60-second wait. DifficultOff restarts the loop later.
    /// </summary>
    public void DifficulLoad() // 코루틴 시작이 있는 load다.
    {
        StopCoroutine(DifficultUpdate);
        DataMng.Instance.IsDifficult = true;
    }

    //소비자 분쟁을 나타낼 때
    private IEnumerator DifficultCustomer()
    {
        // One pass takes at least 65 seconds: the 60-second wait, any time spent in isEvent, then
        // the 5-second mDelay. After a successful trigger the loop ends, and it stays ended until
        // DifficultOff starts a new one.
        while (true)
        {
            //1분마다 시작
            yield return new WaitForSeconds(60.0f);
            // Yielding a nested IEnumerator makes this coroutine resume only after isEvent
            // finishes, that is, once every popup and event has closed.
            yield return isEvent();
            // mDelay is assigned in Start after this coroutine is launched. That only works
            // because the first 60 second wait ends long after Start has finished.
            yield return mDelay;
            //음식이 0개 일 때, 컨버터 칸막이 안차있으면 리턴
            if (DataMng.Instance.CurrentGameMode != eGameMode.Home || FoodMng.Instance.FoodCurrentList[DataMng.Instance.CurrentMapConverter()].Count <= 0 || !DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()] 
                || Granfartehr.activeSelf == true || DataMng.Instance.CurrentMap == eMap.Max)
            {
                // Any failed condition restarts the full 60-second wait instead of retrying on the
                // next frame.
                continue;
            }
            else
            {
                // Setting the flag is the only output of this loop. Other code watches IsDifficult
                // to show the dispute.
                DataMng.Instance.IsDifficult = true;
                break;
            } 
        }
    }

    //이벤트중일 때 굴리지 않는다.
    public IEnumerator isEvent()
    {
        // Checks once per frame. If nothing blocks, it breaks on the first check and the caller
        // resumes in the same frame. The grandfather object is checked here too, so every caller
        // also waits out the grandfather event.
        while(true)
        {
            if (DataMng.Instance.FightOn == false && DataMng.Instance.IsFestival == false &&
                    DataMng.Instance.PopUp.activeSelf == false && DataMng.Instance.MoviePopUp.activeSelf == false &&
                    DataMng.Instance.FoodInfoPopUp.activeSelf == false && DataMng.Instance.IsFestival == false &&
                    Granfartehr.activeSelf == false)
            {
                break;
            }
            else
            {
                yield return null;
            }
        }
       

    }

    /// <summary>
    /// Yields frame by frame while the magnet reward is active. Only the fight loop waits on it.
    /// </summary>
    public IEnumerator isMagnet()
    {
        while (true)
        {
            if (DataMng.Instance.IsMagnet == false)
            {
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    //2분마다 시작
    private IEnumerator Fight()
    {
        // Same pattern as the dispute loop with a 120-second period. Fever and the magnet must
        // also be over, and the player needs at least 1000 money. Example: with 999 money the
        // fight is skipped and the next chance comes 120 seconds later.
        while (true)
        {
            yield return new WaitForSeconds(120f);
            yield return isEvent();
            yield return isFiver();
            yield return isMagnet();
            yield return mDelay;
            //미니게임 or 이벤트 중 패스

            

            if (DataMng.Instance.CurrentGameMode != eGameMode.Home || DataMng.Instance.Money < 1000)
            {
                continue;
            }
            else
            {
                // The loop ends here. FightStart has to be called to schedule the next fight.
                DataMng.Instance.FightOn = true;
                DataMng.Instance.Fight.SetActive(true);
                break;
            }
        }
    }

    //2분마다 시작
    private IEnumerator Movie()
    {
        // Two phases. First, every 120 seconds it tries to show the ad box, provided an ad can be
        // shown and the game is in home mode. Then it gives the player 30 seconds, counted per
        // frame, before the box hides itself.
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while (true)
        {
            yield return new WaitForSeconds(120f);
            yield return isEvent();
            yield return isFiver();
            yield return mDelay;
            // 광고가 실패할 경우 다시 while
            if (!UnityAdsMng.instance.ShowMovieChek())
                continue;
            // A failed ad check or a non-home mode both restart the full 120-second wait.
            if (DataMng.Instance.CurrentGameMode != eGameMode.Home)
            {
                continue;
            }
            else
            {
                DataMng.Instance.Movie.SetActive(true);
                SoundMng.Instance.Play_Gift();
                break;
            }
        }

        // Adds each frame's deltaTime until the total reaches 30 seconds. Example: at 60 fps that
        // is about 1800 frames. MovieBoxTouchDown stops this coroutine, so a touch ends the
        // countdown before the box auto-hides.
        while (true)
        {
            CurrentTime += Time.deltaTime;
            //광고 선택 지점
            if (CurrentTime >= EndTime)
            {
                // No touch came: the box hides, its button is reset, and the cycle moves on to the
                // dog offer. This coroutine stops itself through MovieUpdate right before
                // MovieDogStart reassigns that field.
                DataMng.Instance.Movie.SetActive(false);
                DataMng.Instance.Movie.GetComponent<MoviePaticleCtrl>().ActiveButton();
                StopCoroutine(MovieUpdate);
                MovieDogStart();
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    //2분마다 시작
    private IEnumerator MovieDog()
    {
        // Second offer in the Movie, MovieDog, MovieMagnet rotation. It has the same timing as
        // Movie, but it also skips the Max map and leads to the magnet offer when its 30 seconds
        // run out.
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while (true)
        {
            yield return new WaitForSeconds(120f);
            yield return isEvent();
            yield return isFiver();
            yield return mDelay;
            // 광고가 실패할 경우 다시 while
            if (!UnityAdsMng.instance.ShowMovieChek())
                continue;
            // Besides home mode, this offer is never shown on the Max map.
            if (DataMng.Instance.CurrentGameMode != eGameMode.Home || DataMng.Instance.CurrentMap == eMap.Max)
            {
                continue;
            }
            else
            {
                DataMng.Instance.MovieDog.SetActive(true);
                SoundMng.Instance.Play_Gift();
                break;
            }
        }

        while (true)
        {
            CurrentTime += Time.deltaTime;
            //광고 선택 지점
            if (CurrentTime >= EndTime)
            {
                // Timeout path: the dog offer hides and the magnet offer is scheduled next.
                DataMng.Instance.MovieDog.SetActive(false);
                DataMng.Instance.MovieDog.GetComponent<MoviePaticleCtrl>().ActiveButton();
                StopCoroutine(MovieUpdate);
                MovieMagnetStart();
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    //2분마다 시작
    private IEnumerator MovieMagnet()
    {
        // Last offer in the rotation, with the same 120-second and 30-second timing. On timeout it
        // wraps around to the box offer through MovieStart.
        float CurrentTime = 0.0f;
        float EndTime = 30.0f;

        while (true)
        {
            yield return new WaitForSeconds(120f);
            yield return isEvent();
            yield return isFiver();
            yield return mDelay;
            // 광고가 실패할 경우 다시 while
            if (!UnityAdsMng.instance.ShowMovieChek())
                continue;
            if (DataMng.Instance.CurrentGameMode != eGameMode.Home)
            {
                continue;
            }
            else
            {
                DataMng.Instance.MovieMagnet.SetActive(true);
                SoundMng.Instance.Play_Gift();
                break;
            }
        }

        while (true)
        {
            CurrentTime += Time.deltaTime;
            //광고 선택 지점
            if (CurrentTime >= EndTime)
            {
                // Closes the rotation by restarting the box offer.
                DataMng.Instance.MovieMagnet.SetActive(false);
                DataMng.Instance.MovieMagnet.GetComponent<MoviePaticleCtrl>().ActiveButton();
                StopCoroutine(MovieUpdate);
                MovieStart();
                break;
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// The three start methods each replace MovieUpdate with a new offer coroutine. MovieUpdate
    /// only refers to the latest one, so an offer already running is not stopped by these calls.
    /// </summary>
    public void MovieStart()
    {
        MovieUpdate = Movie();
        StartCoroutine(MovieUpdate);
    }

    public void MovieDogStart()
    {
        MovieUpdate = MovieDog();
        StartCoroutine(MovieUpdate);
    }
    public void MovieMagnetStart()
    {
        MovieUpdate = MovieMagnet();
        StartCoroutine(MovieUpdate);
    }

    /// <summary>
    /// Schedules a new fight loop. The old FightUpdate reference is overwritten without being
    /// stopped.
    /// </summary>
    public void FightStart()
    {
        FightUpdate = Fight();
        StartCoroutine(FightUpdate);
    }

    // The fight screen's start button: leaves home and loads the minigame on top.
    public void FightGameStart()
    {
        // Home and the whole UI are hidden, and the mode is switched before the load starts. The
        // event loops check CurrentGameMode, so they stop triggering while the minigame scene is
        // loaded additively on top.
        DataMng.Instance.Home.SetActive(false);
        DataMng.Instance.UiAll.SetActive(false);
        DataMng.Instance.CurrentGameMode = eGameMode.MiniGame;
        SoundMng.Instance.Pause_HomeBgm();
        SoundMng.Instance.Play_Mini_Bgm();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MiniGameScene", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    //피버 중일 때 기다린다.
    private IEnumerator isFiver()
    {
        // Yields each frame while fever is on, and returns at once when it is off.
        while (true)
        {
            if (DataMng.Instance.FiverOn == false)
            {
                break;
            }
            else
            {
                yield return null;
            }
        }
    }


    // 소비자 분쟁 끌 때의 메서드 함수
    public void DifficultOff()
    {
        // Order matters: subscribers close the dispute and the UI is refreshed before a fresh
        // 60-second loop starts. Stopping the old reference first keeps at most one dispute loop
        // in that field.
        DifficultEventOff();
        UiChangeEvent();
        StopCoroutine(DifficultUpdate);
        DifficultUpdate = DifficultCustomer();
        StartCoroutine(DifficultUpdate);
    }
    // 비디오, 나중에 책 / 미니게임으로 넘어갈 때 이벤트
    public void buttonUp()
    {
        // Forwards a UI button press to every subscriber of ButtonClickEvent.
        ButtonClickEvent();
    }


    /// <summary>
    /// No-op on the Max map. Otherwise it advances by one stage, unlocks its album entry, moves the
    /// food, recalculates minigame level, handles the first-stage achievement and saves.
    /// </summary>
    public void NextStage()
    {
        if (DataMng.Instance.CurrentMap == eMap.Max) { return; }

        // If the next stage's album entry is not yet found, the ending screen opens. This runs
        // before the map shift, so Ending picks its image and text for the stage being finished.
        if (DataMng.Instance.FindFrom[DataMng.Instance.CurrentMapConverter() + 1] == false)
        {
            Ending();
        }

        // CurrentMap is shifted by 9 only for the calls up to the subtraction below. FromActive,
        // the FindFrom index and FoodMng therefore see the next stage, and then the current map is
        // put back.
        DataMng.Instance.CurrentMap += 9;
        FromActive(DataMng.Instance.CurrentMap);
        DataMng.Instance.FindFrom[DataMng.Instance.CurrentMapConverter()] = true;

        FoodMng.Instance.pop();
        FoodMng.Instance.SpriteActive(false);

        DataMng.Instance.CurrentMap -= 9;

        // Runs after the map is restored, so the count shown is for the current map.
        FoodSizeTextChange();

        //미니게임에 레벨을 주기위해서
        DataMng.Instance.MiniGameLevelUpdate();

        if (!DataMng.Instance.Achievement_FristNextStage)
        {
            //성과공유
            SocialMng.instance.PostAchievements("YOUR_ACHIEVEMENT_ID_FIRST_NEXT_STAGE");
            DataMng.Instance.Achievement_FristNextStage = true;
            PlayerPrefs.SetInt("FristNextStage",1);
        }

        // The achievement flag is saved through both PlayerPrefs and SaveLoadMng.
        SaveLoadMng.Instance.Save();

    }

    /// <summary>
    /// Sprites are hidden for the old map and shown for the new one. This order relies on
    /// FoodMng.SpriteActive using CurrentMap, which changes between the two calls.
    /// </summary>
    public void ChangeStage(eMap Stage)
    {
        //이전 스테이지의 음식리스트는 모두 끈다.
        FoodMng.Instance.SpriteActive(false);

        //배경전환
        DataMng.Instance.CurrentMap = Stage;

        //바꿔진 스테이지 음식 출력
        FoodMng.Instance.SpriteActive(true);


        // Updates the background and the album highlight for the new map before the save.
        FromBackGroundPath();

        SaveLoadMng.Instance.Save();
    }

    public void FromBackGroundPath()
    {
        // Both background renderers get the same sprite. Map01 through Max map to indices 0
        // through 5 in BackGroundImage and in the album highlight. Any other value changes
        // nothing.
        switch (DataMng.Instance.CurrentMap)
        {
            case eMap.Map01:
                BackGroundModel[0].sprite = BackGroundImage[0];
                BackGroundModel[1].sprite = BackGroundImage[0];
                FromImagePath(0);
                break;
            case eMap.Map02:
                BackGroundModel[0].sprite = BackGroundImage[1];
                BackGroundModel[1].sprite = BackGroundImage[1];
                FromImagePath(1);
                break;
            case eMap.Map03:
                BackGroundModel[0].sprite = BackGroundImage[2];
                BackGroundModel[1].sprite = BackGroundImage[2];
                FromImagePath(2);
                break;
            case eMap.Map04:
                BackGroundModel[0].sprite = BackGroundImage[3];
                BackGroundModel[1].sprite = BackGroundImage[3];
                FromImagePath(3);
                break;
            case eMap.Map05:
                BackGroundModel[0].sprite = BackGroundImage[4];
                BackGroundModel[1].sprite = BackGroundImage[4];
                FromImagePath(4);
                break;
            case eMap.Max:
                BackGroundModel[0].sprite = BackGroundImage[5];
                BackGroundModel[1].sprite = BackGroundImage[5];
                FromImagePath(5);
                break;
        }
        
    }

    //사진첩 이미지
    public Sprite[] FromImageList;
    public Sprite[] FromChoiseImageList;
    public Image[] FromImageObj;

    //사진첩 이미지 바꾸는 기능
    public void FromImagePath(int FromNumber)
    {
        // Handles exactly six album slots. Example: FromNumber 2 gives slot 2 its highlighted
        // sprite and resets slots 0, 1, 3, 4 and 5. A FromNumber outside 0..5 leaves no slot
        // highlighted.
        for(int i=0; i<6; ++i)
        {
            //선택한 이미지만 색을 바꾸고 나머지는 원상복귀
            if(i == FromNumber)
            {
                FromImageObj[i].sprite = FromChoiseImageList[i];
            }
            else
            {
                FromImageObj[i].sprite = FromImageList[i];
            }

        }
    }

    public void ChangeMixer(eMap Stage)
    {
        // All five blenders are hidden first, so at most one stays visible after the switch.
        DataMng.Instance.BlenderData[0].Blender.SetActive(false);
        DataMng.Instance.BlenderData[1].Blender.SetActive(false);
        DataMng.Instance.BlenderData[2].Blender.SetActive(false);
        DataMng.Instance.BlenderData[3].Blender.SetActive(false);
        DataMng.Instance.BlenderData[4].Blender.SetActive(false);

        switch (Stage)
        {
            // 1단계
            case eMap.Map01:
                // Map01 always shows its blender with the normal flavour. Ownership is checked
                // only from Map02 on.
                DataMng.Instance.BlenderData[0].Blender.SetActive(true);
                DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[0].Blender_FlavorImage;
                break;
            // 2단계
            case eMap.Map02:
                DataMng.Instance.BlenderData[1].Blender.SetActive(true);
                // An owned blender shows its normal sprite and sets the shared flavour. An unowned
                // one shows its point sprite and leaves Flavor as the previous stage set it.
                if (DataMng.Instance.BlenderHave[1] == true)
                {
                    DataMng.Instance.BlenderData[1].Blender_Image.sprite = DataMng.Instance.BlenderData[1].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[1].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[1].Blender_Image.sprite = DataMng.Instance.BlenderData[1].Blender_PointImage;
                }
                break;
            // 3단계
            case eMap.Map03:
                DataMng.Instance.BlenderData[2].Blender.SetActive(true);
                if (DataMng.Instance.BlenderHave[2] == true)
                {
                    DataMng.Instance.BlenderData[2].Blender_Image.sprite = DataMng.Instance.BlenderData[2].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[2].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[2].Blender_Image.sprite = DataMng.Instance.BlenderData[2].Blender_PointImage;
                }
                break;
                // 4단계
            case eMap.Map04:
                DataMng.Instance.BlenderData[3].Blender.SetActive(true);
                if (DataMng.Instance.BlenderHave[3] == true)
                {
                    DataMng.Instance.BlenderData[3].Blender_Image.sprite = DataMng.Instance.BlenderData[3].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[3].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[3].Blender_Image.sprite = DataMng.Instance.BlenderData[3].Blender_PointImage;
                }
                break;
            // 5단계
            case eMap.Map05:
                DataMng.Instance.BlenderData[4].Blender.SetActive(true);
                if (DataMng.Instance.BlenderHave[4] == true)
                {
                    DataMng.Instance.BlenderData[4].Blender_Image.sprite = DataMng.Instance.BlenderData[4].Blender_OrignalImage;
                    DataMng.Instance.BlenderObj.Flavor = DataMng.Instance.BlenderData[4].Blender_FlavorImage;
                }
                else
                {
                    DataMng.Instance.BlenderData[4].Blender_Image.sprite = DataMng.Instance.BlenderData[4].Blender_PointImage;
                }
                break;
            // 6단계
            case eMap.Max:
                // The Max map shows no blender. These calls repeat the hiding done before the
                // switch.
                DataMng.Instance.BlenderData[0].Blender.SetActive(false);
                DataMng.Instance.BlenderData[1].Blender.SetActive(false);
                DataMng.Instance.BlenderData[2].Blender.SetActive(false);
                DataMng.Instance.BlenderData[3].Blender.SetActive(false);
                DataMng.Instance.BlenderData[4].Blender.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 맵 클릭시 다른 맵 오브젝트 끄고 켜는 기능
    /// </summary>
    public void HomeObjecktActive(bool isTrue)
    {
        // The dog is shown only when the home objects are hidden, and hidden when they are shown.
        // DogActive also resets it to the idle pose.
        FoodMng.Instance.SpriteActive(isTrue);
        DataMng.Instance.Customer.SpriteActive(isTrue);

        DataMng.Instance.HomeBackround_Fire.SetActive(isTrue);

        if (isTrue)
        {
            DogActive(false);
        }
        else
        {
            DogActive(true);
        }
        
        
    }

    /// <summary>
    /// Invokes UiAllChange for its subscribers.
    /// </summary>
    public void UiAllChangeStart()
    {
        UiAllChange();
    }

    /// <summary>
    /// 마트  OptionPopUp 팝업 끄고 키기
    /// </summary>
    public void OptionPopUpOn()
    {
        SoundMng.Instance.Play_UI_PopUp();
        DataMng.Instance.OptionPopUp.SetActive(true);
    }
    public void OptionPopUpOff()
    {
        DataMng.Instance.OptionPopUp.SetActive(false);
    }

    // 자식 오브젝트의 컬러를 바꿔준다.
    public List<FromButtonCtrl> FromCtrl;
    /// <summary>
    /// Calls ColorChange on every entry in FromCtrl, in list order.
    /// </summary>
    public void FromColorChange()
    {
        for(int i=0; i<FromCtrl.Count; ++i)
        {
            FromCtrl[i].ColorChange();
        }
    }

    /// <summary>
    /// 음식 팝업 키기, 끄기
    /// </summary>
    public void PopUp(int FoodNumber)
    {
        DataMng.Instance.PopUp.SetActive(true);
        // FoodList is read at FoodNumber - 1, while FoodData is indexed by the food number itself.
        // Example: food 3 takes its image from FoodList[2] and its name and story from
        // FoodData[3].
        DataMng.Instance.PopUp.GetComponent<PopUpCtrl>().PopUpUpdate
            (DataMng.Instance.FoodList[FoodNumber - 1].GetComponent<FoodCtrl>().Data.mFoodimg, DataMng.Instance.FoodData[FoodNumber].Name, DataMng.Instance.FoodData[FoodNumber].Story);

        // Stores the shown number as FindFoodNumber. TestNextPopUp builds on this value.
        DataMng.Instance.FindFoodNumber = FoodNumber;

        SocialMng.instance.PostScorePopular(FoodNumber);

        // Food number 3 or higher grants the achievement once. After that the saved flag blocks
        // it.
        if (DataMng.Instance.Achievement_TreeFood == false && FoodNumber >= 3)
        {
            //성과공유
            SocialMng.instance.PostAchievements("YOUR_ACHIEVEMENT_ID_THREE_FOOD");
            DataMng.Instance.Achievement_TreeFood = true;
            PlayerPrefs.SetInt("TreeFood", 1);
        }

        SaveLoadMng.Instance.Save();
    }



    public void PopUpEnd()
    {
        DataMng.Instance.PopUp.SetActive(false);
    }

  
    

    /// <summary>
    /// Raises UpgradeDataInitEvent and saves. A subscriber must be present.
    /// </summary>
    public void TruckUpgradeDataInitEvent()
    {
        UpgradeDataInitEvent();
        SaveLoadMng.Instance.Save();
    }

    // 사진첩 Active true로 바꿔주기
    public void FromActive(eMap CurrentMap)
    {
        // Only reveals album entries, it never hides them. Map01 through Max map to FromList 0
        // through 5.
        switch (CurrentMap)
        {
            case eMap.Map01:
                DataMng.Instance.FromList[0].SetActive(true);
                break;
            case eMap.Map02:
                DataMng.Instance.FromList[1].SetActive(true);
                break;
            case eMap.Map03:
                DataMng.Instance.FromList[2].SetActive(true);
                break;
            case eMap.Map04:
                DataMng.Instance.FromList[3].SetActive(true);
                break;
            case eMap.Map05:
                DataMng.Instance.FromList[4].SetActive(true);
                break;
            case eMap.Max:
                DataMng.Instance.FromList[5].SetActive(true);
                break;
        }
    }   

    //돈과 다이아가 변화할 때
    public void MoneyChange(int Value)
    {
        // Value may be negative for spending. No bounds check is made here, and each call
        // refreshes subscribers and saves.
        DataMng.Instance.Money += Value;
        UiChangeEvent();
        SaveLoadMng.Instance.Save();
    }
    public void DiaChange(int Value)
    {
        DataMng.Instance.Dia += Value;
        UiChangeEvent();
        SaveLoadMng.Instance.Save();
    }

    public void Uichange()
    {
        UiChangeEvent();
    }

    Tween mTextMove;
    Tween mTextFade;
    /// <summary>
    /// Any earlier float-up is stopped first, so rapid sales do not stack tweens on the same text.
    /// The move and the fade each last half of CustomerTime. An example is CustomerTime 2, which
    /// gives a 1 second rise of 0.5 units.
    /// </summary>
    public void MoneyUpTextChange(int Price, Vector3 Pos)
    {
        mTextMove.Kill();
        // The fade is completed, so its reset puts the text back before the next rise.
        mTextFade.Kill(true);

        MoneyUpText.enabled = true;
        // The color is reset to opaque black because the previous fade left alpha at 0.
        MoneyUpText.color = new Color(0,0,0, 1);
        MoneyUpText.text = "+ "+ Price;
        // The rise starts from wherever the text currently is. On completion, the fade callback
        // below puts it back at Pos.
        mTextMove = MoneyUpText.gameObject.transform.DOMoveY(MoneyUpText.gameObject.transform.position.y + 0.5f,DataMng.Instance.CustomerTime * 0.5f);
        mTextFade = MoneyUpText.DOFade(0, DataMng.Instance.CustomerTime * 0.5f).OnComplete(() =>
        {
            // Pos is applied only after the fade, so it sets the start point of the next rise, not
            // of this one.
            MoneyUpText.gameObject.transform.position = Pos;
            MoneyUpText.enabled = false;
        });
    }

    /// <summary>
    /// Shows "current/max" for the current map. Example: 8 of 10 gives "8/10" in white, and 10 of
    /// 10 gives "10/10" in red.
    /// </summary>
    public void FoodSizeTextChange()
    {
        int mapIndex = DataMng.Instance.CurrentMapConverter();
        int foodSize = FoodMng.Instance.CurrentFoodSize[mapIndex];
        int maxSize = DataMng.Instance.FoodCreatSize[mapIndex];
        FoodCountText.text = foodSize.ToString() + "/" + maxSize.ToString();
        
        if (foodSize >= maxSize)
        {
            FoodCountText.color = new Color(1, 0, 0);
        }
        else
        {
            FoodCountText.color = new Color(1, 1, 1);
        }
    }

    //피드가 다 찻을 때 먹으면 소비자 불만 온다.
    public bool FoodSizeOver()
    {
        // Returns true whenever the map is full, whether or not the grandfather event starts.
        // Example: 10 of 10 returns true, 9 of 10 returns false.
        int mapIndex = DataMng.Instance.CurrentMapConverter();
        int foodSize = FoodMng.Instance.CurrentFoodSize[mapIndex];
        int maxSize = DataMng.Instance.FoodCreatSize[mapIndex];
        
        if (foodSize >= maxSize)
        {
            // The grandfather event needs its cooldown flag, enough money for the current map's
            // festival price, and no festival, dispute, fight or popup.
            if(DataMng.Instance.IsGranfartehr &&
                DataMng.Instance.IsFestival == false &&
                DataMng.Instance.Money >= DataMng.Instance.FestivalPrice[DataMng.Instance.CurrentMapConverter()] &&
                DataMng.Instance.IsDifficult == false &&
                DataMng.Instance.FightOn == false &&
                DataMng.Instance.PopUp.activeSelf == false &&
                DataMng.Instance.MoviePopUp.activeSelf == false &&
                DataMng.Instance.FoodInfoPopUp.activeSelf == false)
            {
                GranfaterActive();
            }
            return true;
        }
        else
        {
            return false;
        }
        
    }

    /// <summary>
    /// The same fullness test without side effects. AutoPop uses it so that automatic pops never
    /// trigger the grandfather event.
    /// </summary>
    public bool AutoFoodSizeOver()
    {
        int mapIndex = DataMng.Instance.CurrentMapConverter();
        int foodSize = FoodMng.Instance.CurrentFoodSize[mapIndex];
        int maxSize = DataMng.Instance.FoodCreatSize[mapIndex];

        if (foodSize >= maxSize)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Set when the grandfather coroutine starts. Nothing in this class sets it back to false, so
    /// GranfaterActive starts the coroutine only while it is false.
    /// </summary>
    public bool IsGranfaterOn = false;
    public void GranfaterActive()
    {
        // While the dispute image flag is set, the festival failure toast is shown instead.
        if (DataMng.Instance.isDifficultImage == false)
        {
            if (IsGranfaterOn == false)
            {
                StartCoroutine(GranfaterActiveStart());
                IsGranfaterOn = true;
            }

        }
        else
        {
            TostMesseage_FestivalFailure();
        }


    }

    //코루틴이며 조건을 만족해도 바로일어나지 않는다.
    IEnumerator GranfaterActiveStart()
    {
        // The event only appears once isEvent finds no popup or event active, which may be later
        // than the moment the map filled up.
        yield return isEvent();
        Granfartehr.SetActive(true);
        Festival.SetActive(true);
        //두 개가 꺼질 때를 기다려야한다.
        DataMng.Instance.IsGranfartehr = false;
    }

    //할머니은 이벤트는 10분 마다 호출 가능함.
    public GameObject Granfartehr;
    /// <summary>
    /// Shown together with Granfartehr. isEvent and the dispute loop check Granfartehr.activeSelf,
    /// so both pause while it is visible.
    /// </summary>
    public GameObject Festival;

    /// <summary>
    /// Holds the running cooldown so a new start can cancel it.
    /// </summary>
    IEnumerator mGranfartehr;
    bool mIsGranfartehrCoolTime;
    IEnumerator GranfartehrCoolTime()
    {
        DataMng.Instance.IsGranfartehr = false;
        mIsGranfartehrCoolTime = true;
        // 600 seconds, so the grandfather event can come back 10 minutes after the last cooldown
        // start.
        yield return new WaitForSeconds(600);
        DataMng.Instance.IsGranfartehr = true;
        mIsGranfartehrCoolTime = false;
    }
    public void GranfartehrCoolTimeStart()
    {
        // A running cooldown is stopped and started again, so the 10 minutes always count from the
        // latest call.
        if(mIsGranfartehrCoolTime)
        {
            StopCoroutine(mGranfartehr);
            mGranfartehr = GranfartehrCoolTime();
            StartCoroutine(mGranfartehr);
        }
        else
        {
            mGranfartehr = GranfartehrCoolTime();
            StartCoroutine(mGranfartehr);
        }
       
    }

    /// <summary>
    /// 광고 터치 다운
    /// </summary>
    public void MovieBoxTouchDown()
    {
        // Opening the confirm popup stops the current offer's countdown, so the box does not
        // auto-hide while the player decides.
        DataMng.Instance.MoviePopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsDia(true);
        StopCoroutine(MovieUpdate);
    }

    public void MovieDogTouchDown()
    {
        DataMng.Instance.MovieDogPopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsDia(false);
        StopCoroutine(MovieUpdate);
    }

    public void MovieMagnetTouchDown()
    {
        DataMng.Instance.MovieMagnetPopUp.SetActive(true);
        SoundMng.Instance.Play_UI_PopUp();
        MovieController.SetIsMagnet(true);
        StopCoroutine(MovieUpdate);
    }
    
    public void MovieBoxTrue()
    {
        // Plays the ad and marks the reward as diamonds. The popup and the box close. The next
        // offer starts from BoxRewald or another path, not here.
        UnityAdsMng.instance.ShowAd();
        MovieController.SetIsDia(true);
        MovieController.MovieStart();
        DataMng.Instance.MoviePopUp.SetActive(false);
        DataMng.Instance.Movie.SetActive(false);
        
    }

    public void MovieDogTrue()
    {
        UnityAdsMng.instance.ShowAd();
        MovieController.SetIsDia(false);
        MovieController.MovieStart();
        DataMng.Instance.MovieDogPopUp.SetActive(false);
        DataMng.Instance.MovieDog.SetActive(false);
    }

    public void MovieMagnetTrue()
    {
        UnityAdsMng.instance.ShowAd();
        MovieController.SetIsMagnet(true);
        MovieController.MovieStart();
        DataMng.Instance.MovieMagnetPopUp.SetActive(false);
        DataMng.Instance.MovieMagnet.SetActive(false);
    }

    public void MovieBoxFalse()
    {
        DataMng.Instance.MoviePopUp.SetActive(false);
        DataMng.Instance.Movie.SetActive(false);
        // Declining skips straight to the dog offer with a fresh 120-second wait.
        MovieDogStart();
    }

    public void MovieDogFalse()
    {
        DataMng.Instance.MovieDogPopUp.SetActive(false);
        DataMng.Instance.MovieDog.SetActive(false);
        MovieMagnetStart();
    }

    public void MovieMagnetFalse()
    {
        DataMng.Instance.MovieMagnetPopUp.SetActive(false);
        DataMng.Instance.MovieMagnet.SetActive(false);
        MovieStart();
    }

    public void BoxRewald()
    {
        // The diamond effect plays at the box's position. The cycle then moves on to the dog
        // offer.
        DataMng.Instance.EffectMng.Effect_DiaPick(DataMng.Instance.Movie.transform.position);
        DataMng.Instance.EffectMng.PoP(2, DataMng.Instance.Movie.transform.position, 10);
        MovieDogStart();
    }

    public void DogRewald()
    {
        // The dog reward starts fever, which pauses the ad, fight and dispute loops. The magnet
        // offer is scheduled next.
        FoodMng.Instance.FiverStart();
        MovieMagnetStart();
    }

    public MagnetCtrl Magnet;

    public void MagnetRewald()
    {
        // The magnet reward is applied, and the rotation wraps back to the box offer.
        Magnet.MagnetRewald();
        MovieStart();
    }

    /// <summary>
    /// 강아지 애니메이션 및 대화
    /// StopCorutin을 박지 않으면 오류가 뜸 
    /// 뜻 : 실행 중인 한 코루틴을 중단(실행중인 함수의 정지)
    /// </summary>
    public void DogProdStart()
    {
        // Both dog reactions share mDogProd. Stopping it first means a quick second tap restarts
        // the 1-second happy pose, and a leftover coroutine cannot reset the sprite early.
        if(mDogProd == null)
        {
            mDogProd = DogProd();
            StartCoroutine(mDogProd);
        }
        else
        {
            StopCoroutine(mDogProd);
            mDogProd = DogProd();
            StartCoroutine(mDogProd);
        }

    }

    public void DogAngryProdStart()
    {
        // A buy-failure toast is shown together with the angry reaction. Its IsText guard keeps it
        // to one toast at a time.
        TostMesseage_BuyFailure();

        if (mDogProd == null)
        {
            mDogProd = DogAngryProd();
            StartCoroutine(mDogProd);
        }
        else
        {
            StopCoroutine(mDogProd);
            mDogProd = DogAngryProd();
            StartCoroutine(mDogProd);
        }
    }

    public void DogInit()
    {
        DogAngry.SetActive(false);
        DogHappy.SetActive(false);
    }

    /// <summary>
    /// Only the root object follows isOn. The pose always resets to idle.
    /// </summary>
    public void DogActive(bool isOn)
    {
        Dog.SetActive(isOn);
        DogIdle.SetActive(true);
        DogHappy.SetActive(false);
        DogAngry.SetActive(false);
    }

    /// <summary>
    /// Switches to the happy pose for 1 second, back to idle, then saves. Dog_Orig keeps the idle
    /// sprite throughout.
    /// </summary>
    IEnumerator DogProd() //반환형을 IEnumerator 사용
    {
        DogIdle.SetActive(false);
        DogAngry.SetActive(false);
        DogHappy.SetActive(true);
        Dog_Orig.sprite = Dog_IdleImage;
        yield return new WaitForSeconds(1.0f);
        DogHappy.SetActive(false);
        DogIdle.SetActive(true);
        Dog_Orig.sprite = Dog_IdleImage;
        SaveLoadMng.Instance.Save();
    }

    IEnumerator DogAngryProd() //반환형을 IEnumerator 사용
    {
        // Plays the empty sound, shows the angry pose and sprite for 1 second, then restores idle.
        // This reaction does not save.
        SoundMng.Instance.Play_UI_Empty();
        DogIdle.SetActive(false);
        DogHappy.SetActive(false); 
        DogAngry.SetActive(true);
        Dog_Orig.sprite = Dog_AngryImage;
        yield return new WaitForSeconds(1.0f);
        DogAngry.SetActive(false);
        DogIdle.SetActive(true);
        Dog_Orig.sprite = Dog_IdleImage;
    }

    //캐릭터 데이터 셋팅
    public void CharaterDataInit(Sprite IconImg, Sprite FightImg, Sprite FightNpcImg)
    {
        // The fight sprite is used for both the fight image and the food room image. The NPC fight
        // sprite goes into slot 0 of DataMng.FightImg.
        Profill_Image.GetComponent<Image>().sprite = IconImg;
        Fight_Image.GetComponent<Image>().sprite = FightImg;
        FoodRoom_Image.GetComponent<Image>().sprite = FightImg;

        // 스프라이트 설정에서 NativeSize 체크를 하면 자동으로 이미지가 잘리는 기능이 있는데,
        //그 기능의 기준점은 스프라이트 텍스쳐 해상도
        // 피벗 정보는 자르는 기준을 못하기 때문에 적절하게 이미지가 잘림
        // 그렇기 때문에 SetNativeSize() 로 이미지의 크기를 원본 사이즈로 변경시켜줘야한다
        Fight_Image.GetComponent<Image>().SetNativeSize();
        FoodRoom_Image.GetComponent<Image>().SetNativeSize();
        DataMng.Instance.FightImg[0] = FightNpcImg;

        Profill_Image.SetActive(true);
    }

    public void Ending()
    {
        // All three layers start fully transparent and fade in over 2.5 seconds. The backdrop
        // stops at 0.7 alpha, so the scene stays partly visible.
        mIsEnding = true;
        EndingObj.SetActive(true);
        // The image and text are chosen from the current map index, which NextStage has not yet
        // shifted when it calls this.
        EndingImage.sprite = EndingImageList[DataMng.Instance.CurrentMapConverter()];
        EndingText.font = DataMng.Instance.MyFont;
        EndingText.text = DataMng.Instance.TextData[EndingTextShow()];
        EndingObj.GetComponent<Image>().color = new Color(0, 0, 0,0);
        EndingImage.color = new Color(1, 1, 1, 0);
        EndingText.color = new Color(1, 1, 1, 0);
        EndingObj.GetComponent<Image>().DOFade(0.7f, 2.5f).OnComplete(() =>
        {
            mIsEnding = false;
        });
        EndingImage.DOFade(1.0f, 2.5f);
        EndingText.DOFade(1.0f, 2.5f);


    }

    /// <summary>
    /// Maps the current map index to a TextData index and logs the matching place-open event.
    /// Example: index 2 gives 89. Indices 0 through 4 give 87 through 91.
    /// </summary>
    public int EndingTextShow()
    {
        switch (DataMng.Instance.CurrentMapConverter())
        {
            case 0:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE1_OPEN,-1);
                return 87;
            case 1:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE2_OPEN, -1);
                return 88;
            case 2:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE3_OPEN, -1);
                return 89;
            case 3:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE4_OPEN, -1);
                return 90;
            case 4:
                FirebaseMng.instance.FirebaseLog(FirebaseMng.FBEventType.PLACE5_OPEN, -1);
                return 91;
            // Any other index returns 0 and logs nothing.
            default:
                return 0;
        }
    }

    public void EndingEnd()
    {
        // Ignored during the fade-in. After it, the fade-out runs for 2.5 seconds before the
        // callback below.
        if (mIsEnding == false)
        {
            EndingObj.GetComponent<Image>().DOFade(0, 2.5f).OnComplete(() =>
            {
                EndingObj.SetActive(false);
                // Moves the hint hand to the album entry of the next map. Example: map index 2
                // puts it at FromList[3] height, keeping its own x and setting z to 0. Index 5 or
                // any other value leaves the hand hidden.
                switch (DataMng.Instance.CurrentMapConverter())
                {
                    case 0:
                        HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[1].transform.position.y, 0);
                        HandleAnimation.SetActive(true);
                        break;
                    case 1:
                        HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[2].transform.position.y, 0);
                        HandleAnimation.SetActive(true);
                        break;
                    case 2:
                        HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[3].transform.position.y, 0);
                        HandleAnimation.SetActive(true);
                        break;
                    case 3:
                        HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[4].transform.position.y, 0);
                        HandleAnimation.SetActive(true);
                        break;
                    case 4:
                        HandleAnimation.transform.position = new Vector3(HandleAnimation.transform.position.x, DataMng.Instance.FromList[5].transform.position.y, 0);
                        HandleAnimation.SetActive(true);
                        break;

                }

            });
            EndingImage.DOFade(0, 2.5f);
            EndingText.DOFade(0, 2.5f);
        }
    }

    /// <summary>
    /// The three diamond rewards differ only in their anchor transform and amount: 100, 200 or 500.
    /// </summary>
    public void Buy_100_Dia_Rewald()
    {
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_100.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_100.position, 100);
    }

    public void Buy_200_Dia_Rewald()
    {
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_200.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_200.position, 200);
    }

    public void Buy_500_Dia_Rewald()
    {
        DataMng.Instance.EffectMng.Effect_DiaPick(Dia_500.position);
        DataMng.Instance.EffectMng.PoP(2, Dia_500.position, 500);
    }

    IEnumerator mCustomerAngryProd;
    bool mIsCustomerAngry;
    /// <summary>
    /// 출력시간 
    /// </summary>
    public void CustomerAngry()
    {
        // A running angry display is stopped, so repeated calls restart the full 1 second instead
        // of stacking.
        if(mIsCustomerAngry)
            StopCoroutine(mCustomerAngryProd);
        mCustomerAngryProd = CustomerAngryProd();
        StartCoroutine(mCustomerAngryProd);
    }

    IEnumerator CustomerAngryProd()
    {
        SoundMng.Instance.Play_UI_Empty();
        Angry.SetActive(true);
        // The flag is set only after the first lines run, and cleared when the second ends, so
        // CustomerAngry only stops a display that is still active.
        mIsCustomerAngry = true;
        yield return new WaitForSeconds(1.0f);
        Angry.SetActive(false);
        mIsCustomerAngry = false;

    }

    IEnumerator AutoPop()
    {
        while (true)
        {
            // AutoPopTime is read on every pass, so a changed value takes effect from the next
            // wait.
            yield return new WaitForSeconds(DataMng.Instance.AutoPopTime);

            // Clicks the mixer only in home mode, when the current map is not full, the blender is
            // owned, and the map is not Max.
            if (DataMng.Instance.CurrentGameMode == eGameMode.Home && !Instance.AutoFoodSizeOver() && DataMng.Instance.BlenderHave[DataMng.Instance.CurrentMapConverter()]
                && DataMng.Instance.CurrentMap != eMap.Max)
            {
                DataMng.Instance.BlenderObj.Mixer_Click_Down();
            }
        }
    }


    /// <summary>
    /// 토스트 메시지 함수들
    /// </summary>
    public void TostMesseage_FoodOverSize()
    {
        // Only one toast at a time. IsText is set here, and the toast's TostCtrl clears it when it ends.
        if (IsText)
            return;

        IsText = true;

        // Every toast uses FoodOverText's parent as its container, so the container is switched on
        // first.
        FoodOverText.transform.parent.gameObject.SetActive(true);
        // Switching the child off and then on restarts its enable-time behaviour, even if it was
        // left active.
        FoodOverText.SetActive(false);
        FoodOverText.SetActive(true);
    }

    //스크린 샷 찍고 저장됨
    public void TostMesseage_ScreenShot()
    {
        if (IsText)
            return;

        IsText = true;

        // Same as the food toast, with the screenshot text shown in the shared container.
        FoodOverText.transform.parent.gameObject.SetActive(true);
        ScreenShotText.SetActive(false);
        ScreenShotText.SetActive(true);
    }

    //짧을 때
    public void TostMesseage_BuyFailure()
    {
        if (IsText)
            return;

        IsText = true;

        FoodOverText.transform.parent.gameObject.SetActive(true);
        BuyFailureText.SetActive(false);
        BuyFailureText.SetActive(true);
    }

    //짧을 때
    public void TostMesseage_FestivalFailure()
    {
        if (IsText)
            return;

        IsText = true;

        FoodOverText.transform.parent.gameObject.SetActive(true);
        FestivalFailureText.SetActive(false);
        FestivalFailureText.SetActive(true);
    }

    public void TostMesseage_MovieFaliure()
    {
        if (IsText)
            return;

        IsText = true;

        FoodOverText.transform.parent.gameObject.SetActive(true);
        MovieFailureText.SetActive(false);
        MovieFailureText.SetActive(true);
    }

   


    /// <summary>
    /// ///////////////////////////////////////다이아 팬 기능
    /// </summary>
    /// 

    public List<GameObject> PanList;

    public List<Sprite> PanImageList;

    public SpriteRenderer CurrentPan;


    /// <summary>
    /// Shared guard for all five toasts and reset to false in Start. Only one toast can be shown
    /// until it is cleared.
    /// </summary>
    public bool IsText;
    public void Dia_Pan_Load()
    {
        // Pans are laid out in PanList in groups of three starting at 3 × pan. Example: pan 2 uses
        // entries 6, 7 and 8.
        PanCheck(0, 0);
        PanCheck(1, 3);
        PanCheck(2, 6);
        PanCheck(3, 9);
        PanCheck(4, 12);
        PanCheck(5, 15);

        // Picks the pan sprite for CurrentPan. A value outside 0..5 leaves the sprite unchanged.
        switch (DataMng.Instance.CurrentPan)
        {
            case 0:
                CurrentPan.sprite = PanImageList[0];
                break;
            case 1:
                CurrentPan.sprite = PanImageList[1];
                break;
            case 2:
                CurrentPan.sprite = PanImageList[2];
                break;
            case 3:
                CurrentPan.sprite = PanImageList[3];
                break;
            case 4:
                CurrentPan.sprite = PanImageList[4];
                break;
            case 5:
                CurrentPan.sprite = PanImageList[5];
                break;

        }

    }

    void PanCheck(int Have , int Number)
    {
        // Entry Number is the locked view, entry Number + 1 is the in-use view and entry Number +
        // 2 is the owned-but-unused view. Exactly one of the three is active. Example: pan 1 owned
        // and current shows PanList[4].
        if (DataMng.Instance.Dia_Pan_Have[Have] == true)
        {
            PanList[Number + 0].SetActive(false);
            if (Have == DataMng.Instance.CurrentPan)
            {
                PanList[Number + 1].SetActive(true);
                PanList[Number + 2].SetActive(false);
            }
            else
            {
                PanList[Number + 1].SetActive(false);
                PanList[Number + 2].SetActive(true);
            }
        }
        else
        {
            PanList[Number + 0].SetActive(true);
            PanList[Number + 1].SetActive(false);
            PanList[Number + 2].SetActive(false);
        }
    }

    public void Dia_Pan_Buy(int number)
    {
        // Buy numbers 1 to 5 map to price index number - 1 and ownership index number. Example: 3
        // checks Dia_Pan_Parice[2] and sets Dia_Pan_Have[3]. Pan 0 cannot be bought here, and
        // other numbers do nothing.
        switch (number)
        {
            case 1:
                
                // A price equal to the diamond count is allowed, which leaves 0 diamonds.
                if (DataMng.Instance.Dia_Pan_Parice[0] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[0]);
                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[1] = true;
                    // DiaChange already saved before the ownership flag was set, so this second
                    // save stores the purchase.
                    SaveLoadMng.Instance.Save();
                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 2:
                if (DataMng.Instance.Dia_Pan_Parice[1] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[1]);
                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[2] = true;
                    SaveLoadMng.Instance.Save();
                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 3:
                if (DataMng.Instance.Dia_Pan_Parice[2] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[2]);
                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[3] = true;
                    SaveLoadMng.Instance.Save();
                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 4:
                if (DataMng.Instance.Dia_Pan_Parice[3] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[3]);
                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[4] = true;
                    SaveLoadMng.Instance.Save();
                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
            case 5:
                if (DataMng.Instance.Dia_Pan_Parice[4] <= DataMng.Instance.Dia)
                {
                    DiaChange(-DataMng.Instance.Dia_Pan_Parice[4]);
                    DogProdStart();
                    SoundMng.Instance.Play_UI_Buy();
                    DataMng.Instance.Dia_Pan_Have[5] = true;
                    SaveLoadMng.Instance.Save();
                    Dia_Pan_Load();
                }
                else
                {
                    DogAngryProdStart();
                    TostMesseage_BuyFailure();
                }
                break;
        }
    }

    public void Dia_Pan_Use(int number)
    {
        SoundMng.Instance.Play_UI_Upgrade_Truck();
        DogProdStart();
        // Sets the chosen pan and redraws all pan views and the sprite.
        DataMng.Instance.CurrentPan = number;
        Dia_Pan_Load();
    }

    /// <summary>
    /// 리더보드 및 업적 보기 기능
    /// </summary>
    /// 
    public void BergerBoardView()
    {
        // Opens the leaderboard for the given id. The next method does the same with a different
        // id.
        SocialMng.instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_BURGER");
    }

    public void FoodBoardView()
    {
        SocialMng.instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_FOOD");
    }

    public void AchievementBoardView()
    {
        SocialMng.instance.ShowAchievementsUI();
    }

    /// <summary>
    /// 게임 종료 기능
    /// </summary>
    /// 

    public void GameQuit()
    {
        Application.Quit();
    }

    public void GameQuitCancel()
    {
        // Hides the quit view that Escape opened.
        QuitView.SetActive(false);
    }

    void OnApplicationQuit()
    {
        // Saves general data and food data in that order when the application exits.
        SaveLoadMng.Instance.Save();
        SaveLoadMng.Instance.FoodSave();
    }


    public static EventMng Instance
    {
        get
        {
            // Unity's bool test also treats a destroyed object as missing, so a new search runs
            // after destruction. If no EventMng exists in the scene, the getter returns null.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(EventMng)) as EventMng;
            }
            return _instance;
        }
    }
}
