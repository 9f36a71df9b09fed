/*
 * Gives each sound effect and music track its own AudioSource, assigned in the inspector, with one
 * method per action so callers go through Instance rather than the sources. Separate sources let
 * different sounds overlap, while calling Play again on one source restarts that sound. Start
 * makes both music sources loop and starts the home music; Stop_Mini_Bgm hands playback back to
 * it.
 */
using UnityEngine;

/// <summary>
/// One AudioSource per sound; the home music loops from the start.
/// </summary>
public class SoundMng : MonoBehaviour
{
    static SoundMng _instance;
    public static SoundMng Instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType(typeof(SoundMng)) as SoundMng;
            return _instance;
        }
    }

    public AudioSource HomeBgm, MiniBgm, Food_Mix, Pop, Gift;
    public AudioSource Mini_Lose, Mini_Stack, Mini_Swing, Mini_Win;
    public AudioSource UI_Bell, UI_Buy, UI_Empty, UI_Nomal, UI_PopUp, UI_Upgrade_Truck;

    void Start()
    {
        // Set in code, so the inspector's loop setting on these two sources does not matter.
        HomeBgm.loop = true;
        MiniBgm.loop = true;
        HomeBgm.Play();
    }

    public void Play_HomeBgm() { HomeBgm.Play(); }
    public void Pause_HomeBgm() { HomeBgm.Pause(); }
    public void Play_Mini_Bgm() { MiniBgm.Play(); }
    // Nothing else restarts the home music after the minigame.
    public void Stop_Mini_Bgm() { MiniBgm.Stop(); HomeBgm.Play(); }
    public void Play_Food_Mix() { Food_Mix.Play(); }
    public void Play_Pop() { Pop.Play(); }
    public void Play_Gift() { Gift.Play(); }
    public void Play_Mini_Lose() { Mini_Lose.Play(); }
    public void Play_Mini_Stack() { Mini_Stack.Play(); }
    public void Play_Mini_Swing() { Mini_Swing.Play(); }
    public void Play_Mini_Win() { Mini_Win.Play(); }
    public void Play_UI_Bell() { UI_Bell.Play(); }
    public void Play_UI_Buy() { UI_Buy.Play(); }
    public void Play_UI_Empty() { UI_Empty.Play(); }
    public void Play_UI_Nomal() { UI_Nomal.Play(); }
    public void Play_UI_PopUp() { UI_PopUp.Play(); }
    public void Play_UI_Upgrade_Truck() { UI_Upgrade_Truck.Play(); }
}
