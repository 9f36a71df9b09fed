using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player-settings version followed by the word "Version".
/// </summary>
public class AppVesionTextCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = Application.version + " Version";
    }
}
