using UnityEngine;

// Shell until its issue fills it.
public class UnityAdsMng : MonoBehaviour
{
    public static UnityAdsMng instance;
    public bool ShowMovieChek() { return false; }
    public void ShowAd() { }
}
