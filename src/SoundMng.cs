using UnityEngine;

// Shell until its issue fills it.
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
    public void Play_HomeBgm() { }
    public void Pause_HomeBgm() { }
    public void Play_Food_Mix() { }
    public void Play_Gift() { }
    public void Play_Mini_Lose() { }
    public void Play_Mini_Stack() { }
    public void Play_Mini_Swing() { }
    public void Play_Mini_Win() { }
    public void Stop_Mini_Bgm() { }
    public void Play_UI_Bell() { }
    public void Play_UI_Buy() { }
    public void Play_UI_Empty() { }
    public void Play_UI_Nomal() { }
    public void Play_UI_PopUp() { }
    public void Play_UI_Upgrade_Truck() { }
}
