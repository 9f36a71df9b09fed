/*
 * Shows the saved screenshot with a flash when enabled: stamps the date, loads test.png into the
 * animated image, flashes Fade for 0.2 s, shrinks the image to 0.68 by 0.38 over 2.5 s, then moves
 * the picture to the still frame and resets the animated one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScreenProdCtrl : MonoBehaviour
{
    public Text date;
    public RawImage ScreenShotImg;
    public RawImage ScreenShotProdImg;
    public ScreenShotCtrl ResourceData;
    public GameObject Fade;

    private void OnEnable()
    {
        date.text = System.DateTime.Now.ToString("yyyy.MM.dd");
        // The last showing's pictures are destroyed before new ones are loaded.
        Destroy(ScreenShotImg.texture);
        ScreenShotImg.texture = null;
        Destroy(ScreenShotProdImg.texture);
        // LoadImage returns null when the file is missing, leaving the image blank.
        ScreenShotProdImg.texture = ResourceData.LoadImage("test.png");
        ScreenShotProdImg.gameObject.SetActive(true);        
        StartCoroutine(CameraProd());
    }

    IEnumerator CameraProd()
    {
        Fade.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        Fade.SetActive(false);

        ScreenShotProdImg.transform.DOScale(new Vector3(0.68f, 0.38f, 1), 2.5f).OnComplete(() =>
        {
            // A second load makes a separate texture for the still frame, freed on the next
            // enable.
            ScreenShotImg.texture = ResourceData.LoadImage("test.png");
            ScreenShotProdImg.gameObject.SetActive(false);
            ScreenShotProdImg.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -1.9f));
            ScreenShotProdImg.transform.localScale = new Vector3(1, 1, 1);
        });
    }
}
