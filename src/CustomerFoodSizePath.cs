/*
 * Swaps the customer's food sprite and scales its GameObject uniformly so that the sprite's longer
 * pixel edge times the scale equals 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerFoodSizePath : MonoBehaviour
{
    public GameObject FoodSprite;
    private SpriteRenderer mFoodSprite;    

	private void Awake()
    {
        mFoodSprite = FoodSprite.GetComponent<SpriteRenderer>();
    }

    public void FoodSpriteChange(Sprite img)
    {
        // Fetched again here, so the call does not depend on Awake having run first.
        mFoodSprite = FoodSprite.GetComponent<SpriteRenderer>();
        double x,y,z;
        // A 50x200 sprite takes this branch and gets 100/200 = 0.5 on x and y; a square sprite
        // goes to the width branch.
        if (img.rect.width < img.rect.height)
        {
            y = 100d / img.rect.height;
            x = y;
            z = 1;
        }
        else
        {
            x = 100d / img.rect.width;
            y = x;
            z = 1;
        }
        mFoodSprite.sprite = img;
        FoodSprite.transform.localScale = new Vector3((float)x, (float)y, (float)z);
    }
}
