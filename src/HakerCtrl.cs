/*
 * Closes the application when ButtonDown is called.
 */
using UnityEngine;

public class HakerCtrl : MonoBehaviour
{
    public void ButtonDown()
    {
        Application.Quit();
    }
}
