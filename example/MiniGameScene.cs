/*
 * Builds the minigame scene: a MiniGameMng on one root, twelve food prefabs that fall under
 * physics, a fixed plate, a Finish bar below it, the swinging Guide pan holding the food to drop,
 * a hidden top piece, a camera and screenshot controller, then a canvas with the score, result
 * popup, screenshot view and fade. Begin runs first and Fill last, as in every scene build.
 */
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// MiniGameScene as its scene file holds it, loaded on top of GameScene by the fight screen's start.
/// </summary>
public static class MiniGameScene
{
    public static void Build()
    {
        Begin();
        var Root = Go("MiniGame");
        var Mng = Root.AddComponent<MiniGameMng>();

        // The foods dropped from the pan: they fall, stack and come to rest.
        Mng.PrefapList = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Each food is a root sprite turned into the prefab at index i, so all twelve leave
            // the root list and Fill skips them; the Rigidbody2D makes them fall.
            var Food = Spr("MiniFood" + (i + 1), null).gameObject;
            Food.tag = "Food";
            Food.AddComponent<Rigidbody2D>();
            Food.AddComponent<BoxCollider2D>().size = new Vector2(1.6f, 0.5f);
            Food.AddComponent<MiniGameObjCtrl>();
            Mng.PrefapList[i] = Prefab(Food);
        }
        // The plate shares the foods' Food tag but has no Rigidbody2D, so it stays fixed at y =
        // -3.
        var Plate = Spr("Plate", Root).gameObject;
        Plate.tag = "Food";
        Plate.transform.position = new Vector3(0, -3, 0);
        Plate.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.3f);
        // The Finish bar sits at y = -5, two units below the plate, and at 20 units wide it is far
        // wider than the plate.
        Mng.GameEndBar = Go("GameEndBar", Root, 0, -5);
        Mng.GameEndBar.tag = "Finish";
        Mng.GameEndBar.AddComponent<BoxCollider2D>().size = new Vector2(20, 0.5f);

        // The pan swings left and right; its turn clip drops the waiting food at its end.
        var Guide = Mng.Guide = Spr("Guide", Root).gameObject;
        Guide.transform.position = new Vector3(0, 3, 0);
        Guide.AddComponent<Animator>();
        var Move = Guide.AddComponent<GuideMove>();
        Move.Mng = Mng;
        Move.FristPanImg = Blank;
        Move.AnimatorController = new RuntimeAnimatorController { name = "MiniPan" };
        Move.AnimatorController.AddClip("Mini_Pan_Turn", 0.3f, "FoodCreate");
        // PanFood is a child of the pan half a unit below it, so it moves with the swing.
        Mng.PanFood = Go("PanFood", Guide);
        Mng.PanFood.transform.localPosition = new Vector3(0, -0.5f, 0);

        // The top starts hidden with its own Rigidbody2D, so it falls once it is shown.
        var Top = Mng.BurgerBrade = Spr("BurgerBrade", Root, false).gameObject;
        Top.AddComponent<MiniBurgerTop>();
        Top.AddComponent<Rigidbody2D>();
        Top.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.3f);
        Mng.GameCamera = Go("GameCamera", Root);
        Mng.GameCamera.AddComponent<Camera>().orthographicSize = 6.4f;
        Mng.cScreenShot = Go("ScreenShotCtrl", Root).AddComponent<ScreenShotCtrl>();

        var Canvas = Go("MiniCanvas");
        Mng.ScoreText = Txt("ScoreText", Canvas);
        var Pop = Mng.PopUp = Go("MiniPopUp", Canvas, false);
        var Result = Pop.AddComponent<MiniGamePopUpTextCtrl>();
        Result.ClearSize = Txt("ClearSize", Pop);
        Result.ClearTalk = Txt("ClearTalk", Pop);
        Result.IconImage = Img("ResultIcon", Pop);
        // Win and lose share the one blank sprite; BttText is the text inside the MiniGameEnd
        // button.
        Result.WinImage = Result.LoseImage = Blank;
        Result.BttText = Txt("MiniGameEndText", Btn("MiniGameEnd", Pop, Mng.MiniGameEndButton).gameObject);
        Mng.MovieButton = Btn("MovieRetry", Pop, Mng.MovieReStart).gameObject;
        Btn("ScreenShotButton", Pop, Mng.ScreenShot_Start);

        var Shot = Mng.ScreenShot = Go("ScreenShot", Canvas, false);
        var Prod = Shot.AddComponent<ScreenProdCtrl>();
        Prod.date = Txt("ScreenShotDate", Shot);
        Prod.ScreenShotImg = Add<RawImage>("ScreenShotImg", Shot);
        Prod.ScreenShotProdImg = Add<RawImage>("ScreenShotProdImg", Shot);
        Prod.ResourceData = Mng.cScreenShot;
        Prod.Fade = Img("Flash", Shot, false).gameObject;
        Btn("ScreenShotClose", Shot, Mng.ScreenShot_End);

        Mng.FadeImg = Img("MiniFade", Canvas, false);
        // Unlike GameScene's black fade, this one starts hidden and fully transparent.
        Mng.FadeImg.color = new Color(0, 0, 0, 0);

        Fill();
    }
}
