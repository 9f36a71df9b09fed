/*
 * Holds the game state shared across scenes: map, money, upgrade and unlock flags, the parsed data
 * tables and many UI references, all reached through a lazily found singleton. Awake keeps the
 * parent object alive across loads and fixes the resolution and frame rate. It then reads
 * achievement flags from PlayerPrefs and parses the JSON tables. It either loads a save or fills
 * in defaults, then derives MiniGameLevel. JsonDataParser has to run before the defaults, because
 * the defaults read ShopData entries 1 to 5. Start asks EventMng to refresh the UI and show the
 * current map's truck. The CurrentMapConverter overloads turn a map or a food ID into a 0 to 5
 * index that is used to index per-map arrays and lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataMng : MonoBehaviour {
    static DataMng          _instance;
    public eGameMode        CurrentGameMode;
    

    /// <summary>
    /// The scene is searched only while no instance is cached. Unity's object truth test also
    /// treats a destroyed instance as missing. If no DataMng exists, this returns null and searches
    /// again on the next access.
    /// </summary>
    static public DataMng Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(DataMng)) as DataMng;
            }
            return _instance;
        }

    }

    /// <summary>
    /// CustomerMng compares the int value of this enum against DifficultFoodNumber.
    /// </summary>
    public eMap                         CurrentMap;

    // 음식안에 들어갈 종류들
    public List<GameObject>             FoodList;
    /// <summary>
    /// Item type is GameObject. For a fresh game, FoodList.Count decides which food IDs get a
    /// starting level.
    /// </summary>
    public List<GameObject>             FromList;
    public List<Sprite>                 CustomerImageList;
    public List<Sprite>                 CustomerHappayImageList;

    // 손님
    public CustomerMng                  Customer;
    public Sprite[]                     FightImg;


    public List<cBlender>               BlenderData;                // 블랜드 오브젝트
    public MixerCtrl                    BlenderObj;                 // 블랜더 오브젝트
    public bool[]                       BlenderHave;                // 해당맵에 해당블랜더 였는지
    public bool[]                       FindFrom;                   // 해당블랜더가 처음열렸을때 showFrom이벤트를 실행했는지

    /// <summary>
    /// Keys are food IDs starting at 1. Food.Level reads this dictionary and caps the value at the
    /// food's max level.
    /// </summary>
    public Dictionary<int, int>         FoodLevel;                  // 오브젝트 현레벨
    public Dictionary<int, cFood_Data>  FoodData;                   // 세부정보 데이터
    public Dictionary<int, cShop_Data>  ShopData;                   // 업그레이드 세부정보
    /// <summary>
    /// A fresh game fills keys 1 to 6, each with level 1.
    /// </summary>
    public Dictionary<int, int>         UpgradeLevel;               // 업그레이드 레벨
    public Dictionary<int, string>      TextData;                   // 언어 데이터
    public List<bool>                   FoodGift;
    public float                        FoodMutation;

    // 버튼들
    public Sprite                       ImageActive;
    public Sprite                       ImageOn;
    public Sprite                       ImageOff;
    public Sprite                       Image_Bell;
    public Sprite                       ImageUpgleOn, ImageUpgleDown, ImageUpgleLock;
    public Sprite                       ImageUpgleGift, ImageUpgleGiftDown;
    public Sprite                       ImageGold, ImageDia;

    // 자동으로 바뀔 배경 이미지
    public GameObject                   FadeImg;
    public GameObject                   PopUp;

    public GameObject                   HomeBackround_Fire;

    // 트럭 이미지들
    public Sprite[]                     TruckImage;
    public GameObject                   From;

    // 광고들관련
    public GameObject                   Movie;
    public GameObject                   MoviePopUp;
    public GameObject                   MovieDog;
    public GameObject                   MovieDogPopUp;
    public GameObject                   MovieMagnet;
    public GameObject                   MovieMagnetPopUp;
    public GameObject                   FoodInfoPopUp;
    public GameObject                   OptionPopUp;

    // 토스트 메세지 오브젝트
    public GameObject                   UiAll;
    /// <summary>
    /// The fields below are plain shared state. They are read and written directly by other
    /// managers.
    /// </summary>
    public int[]                        FoodCreatSize;
    public bool                         FiverOn;
    public float                        FiverOnSize;
    public float                        FiverCreateSpeed;
    public float                        FiverEndTime;
    public bool                         IsDifficult;
    public int                          DifficultFoodNumber;
    public GameObject                   Fight;
    public bool                         FightOn;
    public bool                         isDifficultImage;
    /// <summary>
    /// Seconds per customer turn. SwapEvent splits it into two equal waits. A fresh game takes it
    /// from ShopData[4].
    /// </summary>
    public float                        CustomerTime;
    public int                          FindFoodNumber;
    public int                          Money;
    public int                          Dia;
    public bool                         IsMagnet;
    public bool                         IsMagnetOn;

    public float                        MagnetCoolTime;
    public float                        MagnetTimeRemaining;
    public float                        CoolTimeRemaining;
    public bool[]                       TruckUpgle;
    public float                        CustomerSpeedUpgradeSpec;
    public int                          TutorialProgress;
    public int                          UserPickCharagerNumber;           

    public int[]                        DifficulCustomer;           // 각맵에서 난이도에서 나타날 손님 오브젝트 번호
    public float                        AutoPopTime; // 자동으로 광고뜨는 시간
    /// <summary>
    /// Indexed by CurrentMapConverter. CustomerMng.FestivalStart uses it as the starting deficit.
    /// </summary>
    public int[]                        FestivalPrice;

    public int CustomerNumber;

    
    public GameObject Home;



    /// <summary>
    /// Both flags start true. The festival coroutine clears IsFestival when its timer ends.
    /// </summary>
    public bool IsFestival = true;
    public bool IsGranfartehr = true;

    public UpgradeMng FoodUpgradeMng;
    public MoneyEffectMng EffectMng;

    public float FiverBar;

    public bool IsRewald;

    public eLanguage CurrentLanguage;
    public Font MyFont;

    public bool Achievement_TreeFood = false;
    public bool Achievement_FristFiver = false;
    public bool Achievement_FristTruckUpgle = false;
    public bool Achievement_FristNextStage = false;



    public GameObject FestivalBackGround;

    public int MiniGameLevel;
    public int Clear;
    public int reward;

    // 각맵에서 난이도에서 나타날 손님 표정 시스템 
    public bool IsCustomerFoodTalk = false;

    // 팬 시스템 보유중 여부/현재 팬/팬 대장 효과
    public bool[] Dia_Pan_Have;
    public int CurrentPan;
    public List<int> Dia_Pan_Parice;

    // 초기화
    private void Awake()
    {
        // The whole parent hierarchy persists across scene loads, so this object must have a
        // parent.
        DontDestroyOnLoad(transform.parent.gameObject);

        // Fixed portrait window of 720 by 1280, capped at 60 frames per second.
        Screen.SetResolution(720, 1280, false);
        Application.targetFrameRate = 60;

        // A missing key defaults to 0, which means not achieved. Any nonzero stored value counts
        // as achieved.
        if (PlayerPrefs.GetInt("TreeFood", 0) == 0)
        {
            Achievement_TreeFood = false;
        }
        else
        {
            Achievement_TreeFood = true;
        }

        if (PlayerPrefs.GetInt("FristFiver", 0) == 0)
        {
            Achievement_FristFiver = false;
        }
        else
        {
            Achievement_FristFiver = true;
        }

        if (PlayerPrefs.GetInt("FristTruckUpgle", 0) == 0)
        {
            Achievement_FristTruckUpgle = false;
        }
        else
        {
            Achievement_FristTruckUpgle = true;
        }

        if (PlayerPrefs.GetInt("FristNextStage", 0) == 0)
        {
            Achievement_FristNextStage = false;
        }
        else
        {
            Achievement_FristNextStage = true;
        }


        JsonDataParser();
        // If no save loads, a fresh-game state is built below.
        if (!SaveLoadMng.Instance.Load())
        {
            FoodLevel       = new Dictionary<int, int>();
            UpgradeLevel    = new Dictionary<int, int>();
            BlenderHave = new bool[6];
            FindFrom = new bool[6];
            TruckUpgle = new bool[5];

            // Foods 1 through FoodList.Count start at level 1.
            for (int i = 0; i < FoodList.Count; i++)
            {
                FoodLevel[i + 1] = 1;
            }

            for (int i = 1; i < 7; i++)
            {
                UpgradeLevel[i] = 1;
            }

            // Indexes 1 to 4 are cleared here, and index 5 of the six-entry arrays is cleared
            // below. Only the first blender starts owned and already shown.
            for (int i = 1; i < 5; i++)
            {
                BlenderHave[i]  = false;
                FindFrom[i]     = false;
                TruckUpgle[i] = false;
            }

            BlenderHave[0] = true;
            FindFrom[0] = true;
            TruckUpgle[0] = false;

            // 탈식물 업그레이드
            BlenderHave[5] = false;
            FindFrom[5] = false;
                        

            // Shop upgrade IDs 1 to 5 supply the base values for fever end time, mutation, fever
            // size, customer time and magnet cooldown.
            FiverEndTime = ShopData[1].Base_Spec;
            FoodMutation = ShopData[2].Base_Spec;
            FiverOnSize = ShopData[3].Base_Spec;
            CustomerTime = ShopData[4].Base_Spec;
            MagnetCoolTime = ShopData[5].Base_Spec;
            
        }

        // Runs after either path, so it works from loaded or default FindFrom values.
        MiniGameLevelUpdate();
    }

    private void Start()
    {
        EventMng.Instance.Uichange();
        EventMng.Instance.FromActive(CurrentMap);
    }

    public void MiniGameLevelUpdate()
    {
        // OpenTruck ends as the last index in the unbroken run of true values starting at
        // FindFrom[0], checked over indexes 0 to 4. For example, true, true, true, false gives 2,
        // and that maps to level 5.
        int OpenTruck = 0;
        // 오픈했던 트럭이 몇번인지 체크
        for (int i = 0; i < 5; i++)
        {
            if (FindFrom[i] == true)
                OpenTruck = i;
            else
                break;            
        }
        // Trucks 0 to 4 map to levels 0, 2, 5, 8 and 10. If FindFrom[0] is false, OpenTruck stays
        // 0 and the level is 0.
        switch (OpenTruck)
        {
            case 0:
                MiniGameLevel = 0;
                break;
            case 1:
                MiniGameLevel = 2;
                break;
            case 2:
                MiniGameLevel = 5;
                break;
            case 3:
                MiniGameLevel = 8;
                break;
            case 4:
                MiniGameLevel = 10;
                break;
        }
    }

    public void JsonDataParser()
    {
        
        // Each resource is read as text through the loaded asset's ToString, then parsed with
        // JsonUtility.
        string JsonObj              = Resources.Load("Obj_Data").ToString();
        cObj_DataList ObjData       = JsonUtility.FromJson<cObj_DataList>(JsonObj);

        JsonObj                     = Resources.Load("Obj_Upgrade").ToString();
        cobj_UpgradeDataList UpData = JsonUtility.FromJson<cobj_UpgradeDataList>(JsonObj);
        
        // A stored 1, or no stored value, means the language comes from the system. Any other
        // stored int is cast straight to eLanguage.
        int language = PlayerPrefs.GetInt("Language", 1);
        if(language != 1)
        {
            CurrentLanguage = (eLanguage)language;
        }
        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    CurrentLanguage = eLanguage.Korean;
                    break;

                case SystemLanguage.Japanese:
                    CurrentLanguage = eLanguage.Japanese;
                    break;

                case SystemLanguage.ChineseSimplified:
                    CurrentLanguage = eLanguage.ChineseSimplified;
                    break;

                case SystemLanguage.ChineseTraditional:
                    CurrentLanguage = eLanguage.ChineseTraditional;
                    break;

                // The generic Chinese system setting maps to Traditional Chinese.
                case SystemLanguage.Chinese:
                    CurrentLanguage = eLanguage.ChineseTraditional;
                    break;

                case SystemLanguage.Spanish:
                    CurrentLanguage = eLanguage.Spanish;
                    break;

                case SystemLanguage.Vietnamese:
                    CurrentLanguage = eLanguage.Vietnamese;
                    break;

                case SystemLanguage.Thai:
                    CurrentLanguage = eLanguage.Thai;
                    break;

                default:
                    CurrentLanguage = eLanguage.English;
                    break;
            }

            // The detected language is saved, so later launches skip detection.
            PlayerPrefs.SetInt("Language", (int)CurrentLanguage);
        }


        // These locals share names with the fields, which is why the fields are reached through
        // this further down.
        cFood_DataList FoodData;
        cShop_DataList ShopData;
        cLanguage_DataList LanguageData;

        // Each language loads its own food, shop and text tables. Korean and the English fallback
        // use SDSwaggerTTF. The other languages use NotoMono-Regular.
        switch (CurrentLanguage)
        {
            case eLanguage.Korean:
                MyFont = Resources.Load("SDSwaggerTTF") as Font;

                JsonObj = Resources.Load("FoodInformation_Korean").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Korean").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Korean").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.Japanese:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_Japanese").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Japanese").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Japanese").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.ChineseSimplified:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_Chinese").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Chinese").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Chinese").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.ChineseTraditional:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_ChineseTraditional").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_ChineseTraditional").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_ChineseTraditional").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.Spanish:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_Spanish").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Spanish").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Spanish").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.Vietnamese:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_Vietnamese").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Vietnamese").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Vietnamese").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            case eLanguage.Thai:
                MyFont = Resources.Load("NotoMono-Regular") as Font;

                JsonObj = Resources.Load("FoodInformation_Thai").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_Thai").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_Thai").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
            default:
                MyFont = Resources.Load("SDSwaggerTTF") as Font;

                JsonObj = Resources.Load("FoodInformation_English").ToString();
                FoodData = JsonUtility.FromJson<cFood_DataList>(JsonObj);

                JsonObj = Resources.Load("ShopData_English").ToString();
                ShopData = JsonUtility.FromJson<cShop_DataList>(JsonObj);

                JsonObj = Resources.Load("LanguageText_English").ToString();
                LanguageData = JsonUtility.FromJson<cLanguage_DataList>(JsonObj);
                break;
        }


        Dictionary<int, cObj_Data>          TempSpec    = new Dictionary<int, cObj_Data>();
        Dictionary<int, cObj_UpgradeData>   TempLevel   = new Dictionary<int, cObj_UpgradeData>();

        // 오브젝트 데이터
        this.FoodData                       = new Dictionary<int, cFood_Data>();
        this.ShopData                       = new Dictionary<int, cShop_Data>();
        TextData                            = new Dictionary<int, string>();

        for (int i = 0; i < ObjData.List.Count; i++)
        {
            // Keyed by Obj_Id. A repeated ID keeps the last record.
            TempSpec[ObjData.List[i].Obj_Id]    = ObjData.List[i];
        }

        for (int i = 0; i < UpData.List.Count; i++)
        {
            TempLevel[UpData.List[i].Obj_Id]    = UpData.List[i];
        }

        // FoodList[i] receives the records for ID i + 1. If either ID is missing from the JSON,
        // the dictionary lookup throws.
        for (int i = 0; i < FoodList.Count; i++)
        {
            // At most 45 prefabs get data, which matches food IDs 1 to 45 in
            // CurrentMapConverter(int).
            if (i == 45)
                break;
            FoodList[i].GetComponent<FoodCtrl>().Data.Data          = TempSpec[i + 1];
            FoodList[i].GetComponent<FoodCtrl>().Data.UpgleData     = TempLevel[i + 1];
        }

        // 음식 업그레이드 데이터
        for (int i = 0; i < FoodData.List.Count; i++)
        {
            // Entries are keyed by their ID. A repeated key overwrites the earlier one, and the
            // same holds for the shop and text tables below.
            this.FoodData[FoodData.List[i].ID]     = FoodData.List[i];
        }

        // 상점 데이터
        for (int i = 0; i < ShopData.List.Count; i++)
        {
            this.ShopData[ShopData.List[i].Upgrade_Id] = ShopData.List[i];
        }

        // 텍스트 데이터
        for (int i = 0; i < LanguageData.List.Count; i++)
        {
            this.TextData[LanguageData.List[i].ID]      = LanguageData.List[i].Value;
        }
    }


    /// <summary>
    /// Map01 to Map05 give 0 to 4. Max, the last area, gives 5.
    /// </summary>
    public int CurrentMapConverter()
    {
        // Any other eMap value also falls to 5.
        switch (CurrentMap)
        {
            case eMap.Map01:
                return 0;

            case eMap.Map02:
                return 1;

            case eMap.Map03:
                return 2;

            case eMap.Map04:
                return 3;

            case eMap.Map05:
                return 4;

            default:
                return 5;
        }
    }


    /// <summary>
    /// Same mapping as the overload without arguments, but for any given map.
    /// </summary>
    public int CurrentMapConverter(eMap Map)
    {
        switch (Map)
        {
            case eMap.Map01:
                return 0;

            case eMap.Map02:
                return 1;

            case eMap.Map03:
                return 2;

            case eMap.Map04:
                return 3;

            case eMap.Map05:
                return 4;

            default:
                return 5;
        }
    }

    /// <summary>
    /// Food IDs come in blocks of nine per map: 1 to 9 give 0, 10 to 18 give 1, and so on up to 37
    /// to 45, which give 4. For example, ID 23 gives 2. Zero, negative IDs and IDs above 45 all
    /// give 5.
    /// </summary>
    public int CurrentMapConverter(int FoodId)
    {
        switch (FoodId)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                return 0;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
                return 1;

            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                return 2;

            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
                return 3;

            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
                return 4;

            default:
                return 5;
        }
    }
}
