/*
 * Initializes Unity Ads at Start with the inspector's GameId and TestMode and shows the single
 * rewarded placement. ShowMovieChek tells callers whether that placement is ready before they call
 * ShowAd, and HandleShowResult routes the outcome according to the current game mode.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded ads. A finished ad retries the minigame there, or sets IsRewald for MovieCtrl at home.
/// </summary>
public class UnityAdsMng : MonoBehaviour
{
    public static UnityAdsMng instance;
    public string GameId;
    public bool TestMode;
    const string mPlacementId = "rewardedVideo";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Advertisement.Initialize(GameId, TestMode);
    }

    public bool ShowMovieChek()
    {
        return Advertisement.IsReady(mPlacementId);
    }

    public void ShowAd()
    {
        Advertisement.Show(mPlacementId, new ShowOptions { resultCallback = HandleShowResult });
    }

    void HandleShowResult(ShowResult Result)
    {
        // Skipped and failed views both count as not finished and only give the failure toast.
        if (Result != ShowResult.Finished)
            EventMng.Instance.TostMesseage_MovieFaliure();
        else if (DataMng.Instance.CurrentGameMode == eGameMode.MiniGame)
            MiniGameMng.Instance.MovieRewald();
        else
            DataMng.Instance.IsRewald = true;
    }
}
