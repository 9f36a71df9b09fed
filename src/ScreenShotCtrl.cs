/*
 * Saves and reloads a screenshot: Capture reads the lower part of the screen at the end of a
 * frame, encodes it as PNG and writes test.png to a folder chosen per platform; LoadImage reads
 * that path into a new texture.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotCtrl : MonoBehaviour
{ 
    public void CaptureStart()
    {
        StartCoroutine(Capture());
    }

    IEnumerator Capture()
    {        
        yield return new WaitForEndOfFrame();

        // ReadPixels counts from the bottom-left, so this grabs full width and half the height
        // plus 250: a 1080x1920 screen gives 1080x1210.
        Texture2D tex = new Texture2D(Screen.width, (Screen.height / 2) + 250, TextureFormat.RGB24, true);
                        
        tex.ReadPixels(new Rect(0, 0, Screen.width, (Screen.height / 2) + 250), 0, 0, true);
        tex.Apply();

        byte[] imageByte = tex.EncodeToPNG();
        DestroyImmediate(tex);

        File.WriteAllBytes(pathForDocumentsFile("test.png"), imageByte);                
    }

    public Texture2D LoadImage(string fileName)
    {
        Texture2D tex = null;

        if (File.Exists(pathForDocumentsFile(fileName)))
        {
            byte[] fileData = File.ReadAllBytes(pathForDocumentsFile(fileName));
            // An empty file yields null, as a missing one does.
            if (fileData.Length > 0)
            {
                tex = new Texture2D(0, 0);
                tex.LoadImage(fileData);
            }
            return tex;
        }
        return null;
    }

    public string pathForDocumentsFile(string fileName)
    {                
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS, drops dataPath's last five characters and then its last folder, using
            // Documents beside it; elsewhere, the parent of persistentDataPath or dataPath.
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), fileName);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, fileName);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, fileName);
        }
    }
}
