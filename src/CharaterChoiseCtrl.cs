/*
 * Lets the player pick one of two characters. It then passes the picked character's icon and full
 * image, plus the other character's full image as the opponent, to EventMng.CharaterDataInit,
 * switches to Home mode and destroys itself. On enable, a player whose TutorialProgress is at
 * least 1 skips the choice and the saved pick is applied at once. Otherwise the screen stays up in
 * Tutorial mode until CharaterChoise is called.
 */
using UnityEngine;

[System.Serializable]
public class CharaterPickImageList
{
    public Sprite Full_Image;
    public Sprite Profill_Icon_Image;
}

public class CharaterChoiseCtrl : MonoBehaviour
{
    /// <summary>
    /// Entries 0 and 1 are the two selectable characters, so the array needs at least two elements.
    /// </summary>
    public CharaterPickImageList[] CharaterImgList; 

    private int mCharaterIndex;

    private void OnEnable()
    {
        if (DataMng.Instance.TutorialProgress >= 1)
        {   
            CharaterChoiseLoad();
        }
        else
        {
            // A fresh choice starts at 0, so confirming without pressing either button picks entry
            // 0.
            mCharaterIndex = 0;
            DataMng.Instance.CurrentGameMode = eGameMode.Tutorial;
        }
    }

    public void Charter_Man()
    {
        mCharaterIndex = 0;
        // Stored in DataMng right away so that CharaterChoiseLoad can rebuild the same pick on a
        // later start.
        DataMng.Instance.UserPickCharagerNumber = mCharaterIndex;
    }

    public void Charter_Grie()
    {
        mCharaterIndex = 1;
        DataMng.Instance.UserPickCharagerNumber = mCharaterIndex;
    }

    public void CharaterChoise()
    {
        Sprite OppoCharaterImage = null;

        // The opponent is the other of the two entries; an index other than 0 or 1 leaves it null.
        switch (mCharaterIndex)
        {
            case 0:
                OppoCharaterImage = CharaterImgList[1].Full_Image;
                break;
            case 1:
                OppoCharaterImage = CharaterImgList[0].Full_Image;
                break;
            default:
                break;
        }

      
        EventMng.Instance.CharaterDataInit(CharaterImgList[mCharaterIndex].Profill_Icon_Image, CharaterImgList[mCharaterIndex].Full_Image,OppoCharaterImage);

        // Setting progress to 1 is what makes OnEnable take the load path next time.
        DataMng.Instance.TutorialProgress = 1;
        DataMng.Instance.CurrentGameMode = eGameMode.Home;
        gameObject.SetActive(false);
        // Deactivating first hides the screen in this frame, because Destroy only removes the
        // object at the end of the frame.
        Destroy(gameObject);
    }

    public void CharaterChoiseLoad()
    {
        mCharaterIndex = DataMng.Instance.UserPickCharagerNumber;

        Sprite OppoCharaterImage = null;

        switch (mCharaterIndex)
        {
            case 0:
                OppoCharaterImage = CharaterImgList[1].Full_Image;
                break;
            case 1:
                OppoCharaterImage = CharaterImgList[0].Full_Image;
                break;
            default:
                break;
        }

        EventMng.Instance.CharaterDataInit(CharaterImgList[mCharaterIndex].Profill_Icon_Image, CharaterImgList[mCharaterIndex].Full_Image, OppoCharaterImage);

        DataMng.Instance.CurrentGameMode = eGameMode.Home;
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
