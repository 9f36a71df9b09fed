/*
 * Loads GameScene in the background while the slider shows its progress. It then tops the bar up
 * to full and fades the overlay in. After the fade it activates GameScene, makes it the active
 * scene and unloads LoadScene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingCtrl : MonoBehaviour
{
    public Slider Slid;
    public Image Fade;
    private void Start()
    {
        Slid.minValue = 0;
        Slid.maxValue = 1;
        
        StartCoroutine(StartLoading("GameScene",1f));
        
    }
    IEnumerator StartLoading(string LoadingSceneName, float WaitTime)
    {
        AsyncOperation NextScene = SceneManager.LoadSceneAsync(LoadingSceneName);
        // Activation is held back so the scene does not appear before the fade; while it is held,
        // progress stops at 0.9, which is why the loop breaks there instead of waiting for isDone.
        NextScene.allowSceneActivation = false;

        while (!NextScene.isDone)
        {
            Slid.value = NextScene.progress;

            if (NextScene.progress >= 0.9f)
            {
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(WaitTime);
        System.GC.Collect();
        // After the WaitTime pause, the bar fills from where it stopped at one unit per second of
        // frame time. Example: from 0.9 it takes about 0.1 s.
        while(true)
        {
            Slid.value += Time.deltaTime;

            if (Slid.value >= Slid.maxValue)
            {
                break;
            }
            yield return null;
        }

        Fade.DOFade(1f, 1f).OnComplete(delegate
        {
            NextScene.allowSceneActivation = true;
            // SceneChange waits one frame after activation is allowed, then sets GameScene active
            // and unloads the scene named LoadScene.
            StartCoroutine(SceneChange(LoadingSceneName));
        });
    }
    IEnumerator SceneChange(string LoadingSceneName)
    {
        yield return null;
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(LoadingSceneName));
        SceneManager.UnloadSceneAsync("LoadScene");
    }
}
