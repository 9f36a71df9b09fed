/*
 * Builds the main game scene in code: a camera, the DataMng object with its food kinds and tuning
 * tables, the managers under one Managers root, the pooled food and customer prefabs, the home
 * view, and a canvas of panels, popups and toasts. The private helpers make the repeated pieces
 * (food kinds, counters, offers, yes-no popups, the three tab panels, shop entries) and return
 * what Build stores. Many objects are wired into fields of several scripts at once, so DataMng,
 * EventMng, FiverCtrl and CustomerMng hold the shared references. Begin must run first and Fill
 * last, so Fill only gives blank children to fields Build left unset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// GameScene as its scene file holds it. Creation order is Awake order: DataMng, the managers, then the view and UI.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Clears the root list left by an earlier build, so Fill at the end walks only this
        // scene's objects.
        Begin();
        var Cam = Go("Main Camera");
        Cam.tag = "MainCamera";
        Cam.transform.position = new Vector3(0, 0, -10);
        var View = Cam.AddComponent<Camera>();
        View.orthographic = true;
        // An orthographic size of 6.4 is half the view height, so the camera shows 12.8 world
        // units top to bottom whatever the screen width.
        View.orthographicSize = 6.4f;

        // DataMng keeps its parent across loads; its Awake parses the data the others read.
        var Data = Add<DataMng>("DataMng", Go("Data"));
        Data.CurrentMap = eMap.Map01;
        Data.FoodList = new List<GameObject>();
        Data.FoodGift = new List<bool>();
        // Makes foods 1 to 63 in order, so food n sits at index n - 1 of FoodList, and FoodGift
        // keeps one false flag per food at the same index.
        for (int n = 1; n <= 63; n++)
        {
            Data.FoodList.Add(FoodKind(n));
            Data.FoodGift.Add(false);
        }
        // Both customer lists get 15 entries, so an index valid in one is valid in the other.
        Data.CustomerImageList = new List<Sprite>(Sprites(15));
        Data.CustomerHappayImageList = new List<Sprite>(Sprites(15));
        Data.FightImg = Sprites(2);
        Data.FoodCreatSize = new[] { 10, 12, 14, 16, 18, 20 };
        Data.FiverCreateSpeed = 0.5f;
        Data.AutoPopTime = 5;
        Data.DifficulCustomer = new[] { 3, 6, 9, 12, 14 };
        Data.FestivalPrice = new[] { 500, 5000, 50000, 500000, 5000000, 50000000 };
        Data.IsFestival = false;
        Data.Clear = 10;
        Data.reward = 30;
        // Six fan flags with only fan 0 owned, and CurrentPan starts on that owned fan; the five
        // prices line up with fans 1 to 5, the only fans TruckPanel gives a buy button.
        Data.Dia_Pan_Have = new[] { true, false, false, false, false, false };
        Data.CurrentPan = 0;
        Data.Dia_Pan_Parice = new List<int> { 100, 200, 300, 400, 500 };

        var Mng = Go("Managers");
        // Each manager gets its own child under Managers; the returned components are kept so the
        // lines below can wire them into other scripts.
        var Event = Add<EventMng>("EventMng", Mng);
        var Foods = Add<FoodMng>("FoodMng", Mng);
        Add<SaveLoadMng>("SaveLoadMng", Mng);
        Add<SoundMng>("SoundMng", Mng);
        var Ads = Add<UnityAdsMng>("UnityAdsMng", Mng);
        Ads.GameId = "1234567";
        Ads.TestMode = true;
        Add<SocialMng>("SocialMng", Mng);
        Add<FirebaseMng>("FirebaseMng", Mng);
        Event.MovieController = Add<MovieCtrl>("MovieCtrl", Mng);
        Event.Magnet = Add<MagnetCtrl>("MagnetCtrl", Mng);
        // The chained assignment stores the one MoneyEffectMng both in DataMng.EffectMng and in
        // the local used below.
        var Effect = Data.EffectMng = Add<MoneyEffectMng>("MoneyEffectMng", Mng);
        // MoneyEffect is built with no parent and turned into a prefab, so it leaves the root
        // list; the other two effects stay as inactive children of Managers.
        Effect.MoneyEffect = Prefab(Spr("MoneyEffect", null).gameObject);
        Effect.DiaPickEffect = Spr("DiaPickEffect", Mng, false).gameObject;
        Effect.FoodMixEffect = Spr("FoodMixEffect", Mng, false).gameObject;
        // FiverCtrl and CustomerMng are likewise stored both in a manager's field and in locals
        // for the UI wiring further down.
        var Fiver = Foods.Fiver = Add<FiverCtrl>("FiverCtrl", Mng);
        var Customer = Data.Customer = Add<CustomerMng>("CustomerMng", Mng);

        // The field's food: its kind is picked again each time it is taken from the pool.
        var Food = Go("Food");
        Food.tag = "Food";
        Food.AddComponent<SpriteRenderer>().sprite = Blank;
        // Same collider size as the kinds from FoodKind; as a trigger it reports overlaps without
        // pushing other bodies.
        var Box = Food.AddComponent<BoxCollider2D>();
        Box.isTrigger = true;
        Box.size = new Vector2(0.8f, 0.8f);
        var Ctrl = Food.AddComponent<FoodCtrl>();
        Ctrl.Shadow = Spr("Shadow", Food).transform;
        // Starts with food 1's Food data, read from FoodList index 0, until the pool gives it a
        // kind.
        Ctrl.Data = Data.FoodList[0].GetComponent<FoodCtrl>().Data;
        // Turned into the pool's prefab, so it leaves the root list and Fill does not visit its
        // scripts.
        Foods.FoodPrefab = Prefab(Food);

        var Man = Go("Customer");
        Man.AddComponent<SpriteRenderer>().sprite = Blank;
        var ManCtrl = Man.AddComponent<CustomerCtrl>();
        // The talk line starts hidden and holds the food sprite it shows; Customer_Food is a
        // separate hidden child of the customer itself.
        ManCtrl.Customer_Talk_Line = Go("Customer_Talk_Line", Man, false);
        ManCtrl.Customer_Talk_Line.AddComponent<CustomerFoodSizePath>().FoodSprite = Spr("FoodSprite", ManCtrl.Customer_Talk_Line).gameObject;
        ManCtrl.Customer_Food = Spr("Customer_Food", Man, false).gameObject;
        Customer.Customer = Prefab(Man);
        Customer.Money = Prefab(Spr("Money", null).gameObject);

        // The home view: hidden on the other tabs and during the minigame.
        var Home = Data.Home = Go("HomeView");
        // Six background sprites and the two renderers BackGround0 and BackGround1 are all handed
        // to EventMng.
        Event.BackGroundImage = Sprites(6);
        Event.BackGroundModel = new[] { Spr("BackGround0", Home), Spr("BackGround1", Home) };
        Data.HomeBackround_Fire = Spr("Fire", Home).gameObject;
        Data.FestivalBackGround = Spr("FestivalBackGround", Home, false).gameObject;
        var Truck = Spr("TruckBody", Home).gameObject;
        // The truck's Fan renderer becomes EventMng.CurrentPan, with six fan sprites, one per
        // entry of Dia_Pan_Have.
        Event.CurrentPan = Spr("Fan", Truck);
        Event.PanImageList = new List<Sprite>(Sprites(6));
        var Dust = Spr("Dust", Truck).gameObject.AddComponent<DustMoveCtrl>();
        Dust.Parrent = Truck;
        Dust.mFristPos = new Vector3(0.5f, 0.3f, 0);
        // The three fiver visuals are children of the home view, so they hide along with it.
        Fiver.FIverBackground = Spr("FiverBackground", Home).gameObject;
        Fiver.FIverFire = Spr("FiverFire", Home).gameObject;
        Fiver.FIverLight = Spr("FiverLight", Home).gameObject;

        // The blender is one button whose click goes to MixerCtrl.Mixer_Click_Down; its five level
        // images are children of that button.
        var Mixer = Btn("Blender", Home);
        Data.BlenderObj = Mixer.gameObject.AddComponent<MixerCtrl>();
        Mixer.onClick.AddListener(Data.BlenderObj.Mixer_Click_Down);
        Data.BlenderData = new List<cBlender>();
        for (int i = 1; i <= 5; i++)
        {
            // Only Blender1 starts active; BlenderData index i - 1 holds blender i with its image
            // and its Flavor child.
            var Image = Img("Blender" + i, Mixer.gameObject, i == 1);
            Data.BlenderData.Add(new cBlender { Blender = Image.gameObject, Blender_Image = Image, Blender_FlavorImage = Img("Flavor" + i, Image.gameObject), Blender_OrignalImage = Blank, Blender_PointImage = Blank });
        }
        // MixerCtrl starts with blender 1's flavor image, matching the one active blender.
        Data.BlenderObj.Flavor = Data.BlenderData[0].Blender_FlavorImage;

        // Each offer button starts hidden and forwards its click to the matching EventMng touch
        // handler.
        Data.Movie = Offer("MovieBox", Home, Event.MovieBoxTouchDown);
        Data.MovieDog = Offer("MovieDog", Home, Event.MovieDogTouchDown);
        Data.MovieMagnet = Offer("MovieMagnet", Home, Event.MovieMagnetTouchDown);

        // The UI.
        var Canvas = Go("Canvas");
        // UiAll holds the in-game UI, so hiding it hides everything except the views made straight
        // under Canvas.
        var Ui = Data.UiAll = Go("UiAll", Canvas);
        var Money = Fiver.MoneyUi = Go("MoneyUi", Ui);
        // Gold is counter 1 and Gems counter 2; Counter writes that same number into both
        // MoneyDataChange fields.
        Counter("Gold", Money, 1);
        Counter("Gems", Money, 2);
        Fiver.Profill = Go("Profile", Ui);
        Event.Profill_Image = Img("ProfileImage", Fiver.Profill, false).gameObject;
        Fiver.FIverBar = Go("FiverBar", Ui);
        Fiver.SliderCtrl = Add<Slider>("FiverSlider", Fiver.FIverBar);
        Event.FoodCountText = Txt("FoodCount", Ui);
        Event.MoneyUpText = Txt("MoneyUp", Ui);
        // Only the Text component is disabled, so the object stays active and the text appears
        // again when the component is enabled.
        Event.MoneyUpText.enabled = false;
        Customer.FestivalTime = Txt("FestivalTime", Ui, false);
        Customer.FestivalPrice = Txt("FestivalPrice", Ui, false);
        Txt("Version", Ui).gameObject.AddComponent<AppVesionTextCtrl>();
        var Haker = Btn("Haker", Ui);
        Haker.onClick.AddListener(Haker.gameObject.AddComponent<HakerCtrl>().ButtonDown);
        Event.Angry = Go("Angry", Ui, false);
        Event.HandleAnimation = Go("HandleAnimation", Ui, false);

        // The dog starts hidden, and of its three state children only DogIdle is active.
        var Dog = Event.Dog = Go("Dog", Ui, false);
        Event.DogIdle = Go("DogIdle", Dog);
        Event.DogHappy = Go("DogHappy", Dog, false);
        Event.DogAngry = Go("DogAngry", Dog, false);
        Event.Dog_Orig = Img("DogImage", Dog);

        // The six stage buttons; Start hides the locked ones.
        Data.From = Go("From", Ui);
        // Buttons Stage1 to Stage6: index i gets map Maps[i] and FromNumber i, so the sixth button
        // carries eMap.Max, and FromList, FromCtrl and FromImageObj all share that index.
        Data.FromList = new List<GameObject>();
        Event.FromCtrl = new List<FromButtonCtrl>();
        Event.FromImageObj = new Image[6];
        Event.FromImageList = Sprites(6);
        Event.FromChoiseImageList = Sprites(6);
        var Maps = new[] { eMap.Map01, eMap.Map02, eMap.Map03, eMap.Map04, eMap.Map05, eMap.Max };
        for (int i = 0; i < 6; i++)
        {
            var Stage = Btn("Stage" + (i + 1), Data.From);
            var From = Stage.gameObject.AddComponent<FromButtonCtrl>();
            From.From = Maps[i];
            From.FromNumber = i;
            Stage.onClick.AddListener(From.ButtonDown);
            Data.FromList.Add(Stage.gameObject);
            Event.FromCtrl.Add(From);
            // The Image taken here is the one Btn added to give the button its look.
            Event.FromImageObj[i] = Stage.GetComponent<Image>();
        }

        // Popups and screens over the home view.
        var Pop = Data.PopUp = Go("PopUp", Ui, false);
        var PopCtrl = Pop.AddComponent<PopUpCtrl>();
        PopCtrl.FoodImage = Img("PopUpFood", Pop);
        PopCtrl.NameText = Txt("PopUpName", Pop);
        PopCtrl.StoryText = Txt("PopUpStory", Pop);
        // The food popup's close button calls EventMng.PopUpEnd, while the info popup below closes
        // through its own controller.
        Btn("PopUpClose", Pop, Event.PopUpEnd);

        var Info = Data.FoodInfoPopUp = Go("FoodInfoPopUp", Ui, false);
        var InfoCtrl = Info.AddComponent<FoodInfoPopUpCtrl>();
        InfoCtrl.img = Sized("FoodInfoImage", Info);
        InfoCtrl.NameText = Txt("FoodInfoName", Info);
        InfoCtrl.InfoText = Txt("FoodInfoStory", Info);
        InfoCtrl.PriceText = Txt("FoodInfoPrice", Info);
        InfoCtrl.LevelText = Txt("FoodInfoLevel", Info);
        InfoCtrl.MySlider = Add<Slider>("FoodInfoBar", Info);
        Btn("FoodInfoClose", Info, InfoCtrl.PopUpEnd);

        // Home is the one active panel; the other three are built hidden by their helpers, and
        // each pair becomes a tab button named after its mode, such as Home or Shop.
        var Panels = new Dictionary<eGameMode, GameObject>
        {
            { eGameMode.Home, Home }, { eGameMode.Truck, TruckPanel(Ui, Event) },
            { eGameMode.Food, FoodPanel(Ui, Data) }, { eGameMode.Shop, ShopPanel(Ui, Event) }
        };
        foreach (var Tab in Panels)
        {
            var Button = Btn(Tab.Key.ToString(), Ui);
            var TabCtrl = Button.gameObject.AddComponent<ButtonCtrl>();
            TabCtrl.MyGameMode = Tab.Key;
            TabCtrl.MyScene = Tab.Value;
            // Listener order matters: ButtonCtrl.ButtonDown runs before EventMng.buttonUp on every
            // tab click.
            Button.onClick.AddListener(TabCtrl.ButtonDown);
            Button.onClick.AddListener(Event.buttonUp);
        }

        Btn("Option", Ui, Event.OptionPopUpOn);
        Data.OptionPopUp = Go("OptionPopUp", Ui, false);
        Btn("OptionClose", Data.OptionPopUp, Event.OptionPopUpOff);

        // Each movie offer gets its own hidden yes-no popup, with yes wired to the True handler
        // and no to the False handler.
        Data.MoviePopUp = Choice("MovieBox", Ui, Event.MovieBoxTrue, Event.MovieBoxFalse);
        Data.MovieDogPopUp = Choice("MovieDog", Ui, Event.MovieDogTrue, Event.MovieDogFalse);
        Data.MovieMagnetPopUp = Choice("MovieMagnet", Ui, Event.MovieMagnetTrue, Event.MovieMagnetFalse);

        // The ending screen is itself a button, so a click anywhere on it calls
        // EventMng.EndingEnd; it starts hidden with five ending sprites.
        var Ending = Btn("Ending", Ui, Event.EndingEnd).gameObject;
        Ending.SetActive(false);
        Event.EndingObj = Ending;
        Event.EndingImageList = Sprites(5);
        Event.EndingImage = Img("EndingImage", Ending);
        Event.EndingText = Txt("EndingText", Ending);

        // The Granfartehr view starts hidden, and NpcTalk is hidden again inside it, so the
        // festival yes and no buttons show only with both active.
        var Visitor = Event.Granfartehr = Go("Granfartehr", Ui, false);
        var VisitorCtrl = Visitor.AddComponent<FoodSizeOverTextCtrl>();
        VisitorCtrl.Npc = Img("Npc", Visitor).gameObject;
        VisitorCtrl.FestivalPriceText = Txt("FestivalPriceText", Visitor);
        VisitorCtrl.NpcTalk = Go("NpcTalk", Visitor, false);
        Btn("FestivalYes", VisitorCtrl.NpcTalk, VisitorCtrl.Button_True);
        Btn("FestivalNo", VisitorCtrl.NpcTalk, VisitorCtrl.Button_False);
        Event.Festival = Go("Festival", Ui, false);

        // The fight screen starts hidden; NpcName is a child of the FightNpc image, and FightStart
        // calls EventMng.FightGameStart.
        var Fight = Data.Fight = Go("Fight", Ui, false);
        var Npc = Img("FightNpc", Fight).gameObject.AddComponent<FightImageCtrl>();
        Npc.NpcName = Txt("NpcName", Npc.gameObject);
        Event.Fight_Image = Img("FightPlayer", Fight).gameObject;
        Btn("FightStart", Fight, Event.FightGameStart);


        // The character picker of a first run.
        var Pick = Go("CharacterPick", Ui);
        var PickCtrl = Pick.AddComponent<CharaterChoiseCtrl>();
        PickCtrl.CharaterImgList = new[] { new CharaterPickImageList { Full_Image = Blank, Profill_Icon_Image = Blank }, new CharaterPickImageList { Full_Image = Blank, Profill_Icon_Image = Blank } };
        var ManInfo = Go("ManInfo", Pick).AddComponent<CharaterChoiseInfoCtrl>();
        var GirlInfo = Go("GirlInfo", Pick).AddComponent<CharaterChoiseInfoCtrl>();
        // Cross-links the two info views: each object made for one view is that view's My field
        // and the other view's Next field, so ManImage is both ManInfo.MyCharaterImage and
        // GirlInfo.NextCharaterImage.
        foreach (var (Me, Other, Name) in new[] { (ManInfo, GirlInfo, "Man"), (GirlInfo, ManInfo, "Girl") })
        {
            Me.MyCharaterImage = Other.NextCharaterImage = Img(Name + "Image", Me.gameObject).gameObject;
            Me.MyTalkImage = Other.NextTalkImage = Go(Name + "Talk", Me.gameObject);
            Me.MyInfoImage = Other.NextInfoImage = Go(Name + "Text", Me.gameObject);
        }
        // Each pick button first calls the picker's choice method, then its info view's
        // ButtonDown; Confirm calls only CharaterChoise.
        Btn("Man", Pick, PickCtrl.Charter_Man, ManInfo.ButtonDown);
        Btn("Girl", Pick, PickCtrl.Charter_Grie, GirlInfo.ButtonDown);
        Btn("Confirm", Pick, PickCtrl.CharaterChoise);

        // Outside UiAll: the back key's quit view, the toasts and the fade.
        Event.QuitView = Go("QuitView", Canvas, false);
        Btn("Quit", Event.QuitView, Event.GameQuit);
        Btn("Cancel", Event.QuitView, Event.GameQuitCancel);
        // Toast starts hidden and so does each toast under it, so a toast shows only with both
        // active; each one is stored as its GameObject.
        var Toast = Go("Toast", Canvas, false);
        Event.FoodOverText = Add<TostCtrl>("FoodOverText", Toast, false).gameObject;
        Event.ScreenShotText = Add<TostCtrl>("ScreenShotText", Toast, false).gameObject;
        Event.BuyFailureText = Add<TostCtrl>("BuyFailureText", Toast, false).gameObject;
        Event.FestivalFailureText = Add<TostCtrl>("FestivalFailureText", Toast, false).gameObject;
        Event.MovieFailureText = Add<TostCtrl>("MovieFailureText", Toast, false).gameObject;
        // Made last under Canvas, the fade is drawn over every earlier sibling, and it starts
        // active and opaque black.
        var Fade = Img("FadeImg", Canvas);
        Fade.color = Color.black;
        Data.FadeImg = Fade.gameObject;

        // Runs after all explicit wiring, so only the fields Build left empty get blank children.
        Fill();
    }

    // Food n's kind: its sprite, collider, scale and shadow; the files give foods 1-45 their prices and upgrades.
    static GameObject FoodKind(int n)
    {
        var Kind = Go("Food" + n);
        Kind.AddComponent<SpriteRenderer>().sprite = Blank;
        var Box = Kind.AddComponent<BoxCollider2D>();
        Box.size = new Vector2(0.8f, 0.8f);
        // Every kind gets its own Food with the blank sprite, its collider, unit scale and a
        // shadow just below it; kinds 1 to 45 get no price data here.
        var Data = Kind.AddComponent<FoodCtrl>().Data = new Food { mFoodimg = Blank, Colider = Box, LocalSacle = Vector2.one, ShadowPos = new Vector2(0, -0.4f), ShadowSize = new Vector2(1, 0.3f), LayerNumber = 1 };
        if (n > 45)
        {
            // The files' growth goes on (about 1.18 a food after food 45's 5,800,000).
            int Base = (int)Math.Round(58 * Math.Pow(1.18, n - 45)) * 100000;
            Data.Data = new cObj_Data { Obj_Id = n, Buy_Price = Base * 8 };
            Data.UpgleData = new cObj_UpgradeData { Obj_Id = n, Base_Spec = Base, Upgrade_Spec = Base / 5, Upgrade_Price = Base * 4, Max_Level = 10 };
        }
        // Returned as a prefab, so the kind leaves the root list and Fill does not touch it.
        return Prefab(Kind);
    }

    static void Counter(string Name, GameObject Parent, int Kind)
    {
        var Change = Txt(Name, Parent).gameObject.AddComponent<MoneyDataChange>();
        Change.TextID = Kind;
        Change.MoneyTextNumber = Kind;
    }

    // An image sized by FoodImageSizePath, as the lists show foods.
    static Image Sized(string Name, GameObject Parent)
    {
        var Image = Img(Name, Parent);
        var Size = Image.gameObject.AddComponent<FoodImageSizePath>();
        Size.SizeX = Size.SizeY = 100;
        return Image;
    }

    static GameObject Offer(string Name, GameObject Parent, UnityAction Touch)
    {
        // Returns the button's GameObject, hidden and carrying MoviePaticleCtrl; the click handler
        // is wired already and works once the object is shown.
        var Button = Btn(Name, Parent, Touch);
        Button.gameObject.AddComponent<MoviePaticleCtrl>();
        Button.gameObject.SetActive(false);
        return Button.gameObject;
    }

    static GameObject Choice(string Name, GameObject Parent, UnityAction Yes, UnityAction No)
    {
        // The popup and its buttons are named from the one name, so MovieDog gives MovieDogPopUp,
        // MovieDogYes and MovieDogNo.
        var Pop = Go(Name + "PopUp", Parent, false);
        Btn(Name + "Yes", Pop, Yes);
        Btn(Name + "No", Pop, No);
        return Pop;
    }

    // Fans: for fan i, 3i locked (a buy button for 1-5), 3i+1 equipped, 3i+2 owned with an equip button.
    static GameObject TruckPanel(GameObject Ui, EventMng Event)
    {
        var Panel = Go("TruckPanel", Ui, false);
        Event.FoodRoom_Image = Img("FoodRoom", Panel).gameObject;
        Event.PanList = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            // Copies the loop variable: a C# for loop shares one i, so lambdas capturing i itself
            // would all pass 6 once the loop ends.
            int Fan = i;
            // Fan 0, the one owned at start, gets a plain object instead of a buy button, which
            // keeps three entries per fan.
            Event.PanList.Add(i == 0 ? Go("FanLocked0", Panel) : Btn("FanBuy" + i, Panel, () => Event.Dia_Pan_Buy(Fan)).gameObject);
            Event.PanList.Add(Go("FanOn" + i, Panel));
            Event.PanList.Add(Btn("FanUse" + i, Panel, () => Event.Dia_Pan_Use(Fan)).gameObject);
        }
        return Panel;
    }

    // The upgrade list: nine slots of the stage's foods, and the last foods' page.
    static GameObject FoodPanel(GameObject Ui, DataMng Data)
    {
        var Panel = Go("FoodPanel", Ui, false);
        // UpgradeMng lives on the panel and is also stored in DataMng.FoodUpgradeMng; the last
        // foods' page starts hidden.
        var Up = Data.FoodUpgradeMng = Panel.AddComponent<UpgradeMng>();
        Up.FoodList = Go("FoodPage", Panel);
        Up.LastFoodList = Go("LastFoodPage", Panel, false);
        Up.GoldImg = Up.DiaImag = Blank;
        Up.Obj = new UpgradeObjeckt[9];
        for (int i = 0; i < 9; i++)
        {
            string n = (i + 1).ToString();
            var Slot = Go("Slot" + n, Up.FoodList);
            // Slot i fills Up.Obj[i] and its UpgradeCtrl carries Index i, so the controller on
            // Upgrade n is tied to Obj[n - 1].
            var o = Up.Obj[i] = new UpgradeObjeckt();
            o.LevelBar = Add<Slider>("LevelBar" + n, Slot);
            o.FoodImage = Sized("FoodImg" + n, Slot);
            o.FoodImg = o.FoodImage.gameObject;
            o.MoneyImg = Img("MoneyImg" + n, Slot);
            o.FoodUpPrice = Txt("UpgradePrice" + n, Slot);
            var Btt = Btn("Upgrade" + n, Slot);
            var Ctrl = Btt.gameObject.AddComponent<UpgradeCtrl>();
            Ctrl.Mng = Up;
            Ctrl.Index = i;
            Btt.onClick.AddListener(Ctrl.ButtonDown);
            Go("UpgradeIcon" + n, Btt.gameObject);
            o.Btt = Btt.gameObject;
            o.Information = Btn("Info" + n, Slot, Ctrl.InfoButtonDown).gameObject;
            o.MaxLevelButton = Go("MaxLevel" + n, Slot, false);
        }
        var Last = Up.LastFoodList.AddComponent<LastFoodUpgradeCtrl>();
        Last.PopUpObj = Data.FoodInfoPopUp;
        Last.FoodImageList = new List<Image>();
        for (int i = 0; i < 18; i++)
        {
            // Copied per pass for the lambda, as in TruckPanel; LastFood1 passes 46 to PopUpActive
            // and LastFood18 passes 63, the foods FoodKind prices itself.
            int Number = 46 + i;
            var Image = Btn("LastFood" + (i + 1), Up.LastFoodList, () => Last.PopUpActive(Number)).GetComponent<Image>();
            Image.color = Color.black;
            Last.FoodImageList.Add(Image);
        }
        return Panel;
    }

    // The gem shop: the next blender for gems or gold, the last found food, the talk line and the boards.
    static GameObject ShopPanel(GameObject Ui, EventMng Event)
    {
        var Panel = Go("ShopPanel", Ui, false);
        var Shop = Panel.AddComponent<DiaShopCtrl>();
        Shop.Blender = new List<GameObject>();
        Shop.GoldBlender = new List<GameObject>();
        // Gem entry i costs 100 * i, from 100 to 400, and gold entry i costs Gold[i - 1]; i runs 1
        // to 4 and becomes ObjNumber.
        var Gold = new[] { 30000, 1000000, 10000000, 100000000 };
        for (int i = 1; i <= 4; i++)
        {
            var Gem = Blender("GemBlender" + i, Panel, Shop, i, 100 * i);
            var Coin = Blender("GoldBlender" + i, Panel, Shop, i, Gold[i - 1]);
            // The gem and gold entries of one blender point at each other through BroObj.
            Gem.BroObj = Coin.gameObject;
            Coin.BroObj = Gem.gameObject;
            // The two entries call different handlers: ButtonDown for gems, GoldBlenderButtonDown
            // for gold.
            Gem.GetComponent<Button>().onClick.AddListener(Gem.ButtonDown);
            Coin.GetComponent<Button>().onClick.AddListener(Coin.GoldBlenderButtonDown);
            Shop.Blender.Add(Gem.gameObject);
            Shop.GoldBlender.Add(Coin.gameObject);
        }
        var Food = Btn("ShopFood", Panel);
        var FoodCtrl = Food.gameObject.AddComponent<DiaShopFoodCtrl>();
        FoodCtrl.FoodImg = Sized("ShopFoodImage", Food.gameObject);
        FoodCtrl.Info = Txt("ShopFoodInfo", Food.gameObject);
        FoodCtrl.ShopCtrl = Shop;
        Food.onClick.AddListener(FoodCtrl.Button_Down);
        Shop.Food = Food.gameObject;
        Txt("ShopTalk", Panel).gameObject.AddComponent<DiaShopTalkCtrl>();
        Btn("BurgerBoard", Panel, Event.BergerBoardView);
        Btn("FoodBoard", Panel, Event.FoodBoardView);
        Btn("Achievements", Panel, Event.AchievementBoardView);
        // The gem packs are paid through an app store outside this program: no button grants them.
        Event.Dia_100 = Go("Dia_100", Panel).transform;
        Event.Dia_200 = Go("Dia_200", Panel).transform;
        Event.Dia_500 = Go("Dia_500", Panel).transform;
        return Panel;
    }

    static BlenderShop Blender(string Name, GameObject Parent, DiaShopCtrl Shop, int Number, int Price)
    {
        // Every entry starts hidden with a price text child named after it; ShopPanel adds the
        // click handler.
        var Button = Btn(Name, Parent);
        Button.gameObject.SetActive(false);
        var Entry = Button.gameObject.AddComponent<BlenderShop>();
        Entry.ObjNumber = Number;
        Entry.Price = Price;
        Entry.ShopCtrl = Shop;
        Entry.PriceText = Txt(Name + "Price", Button.gameObject);
        return Entry;
    }
}
