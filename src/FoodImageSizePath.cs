/*
 * Fits a UI Image to SizeX or SizeY on each enable, or when SizePath is called as UpgradeMng does
 * after changing the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodImageSizePath : MonoBehaviour
{       
    public int SizeX;
    public int SizeY;
    Image img;

	private void OnEnable()
	{        
        SizePath();
    }

    public void SizePath()
    {
        img = GetComponent<Image>();
        if (img.sprite.rect.width < img.sprite.rect.height)
        {
            sizeYPath();
        }
        else
        {
            sizeXPath();
        }
    }

    void sizeYPath()
    {
        // SetNativeSize first makes the rect match the sprite's pixels, so the scale alone sets
        // the size: SizeY 100 on an 80x200 sprite gives 0.5.
        img.SetNativeSize();
        double x;
        double y = (double)SizeY / img.sprite.rect.height;
        x = y;
        transform.localScale = new Vector3((float)x, (float)y, 1);
    }

    void sizeXPath()
    {
        img.SetNativeSize();
        double x, y;
        x = (double)SizeX / img.sprite.rect.width;
        y = x;
        transform.localScale = new Vector3((float)x, (float)y, 1);
    }
}
