/*
 * Starts loading the scene at build index 1 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FristScene : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadSceneAsync(1);
    }
}
