/*
 * Shows money or diamonds as the number followed by a localized suffix from DataMng.TextData. It
 * refreshes the number on UiChangeEvent and reloads the suffix on UiAllChange.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyDataChange : MonoBehaviour
{
    Text    mText;

    string MoneyText;
    public int TextID;
    public int MoneyTextNumber;


    // 초기화
    private void Awake()
    {
        mText = GetComponent<Text>();
        // Needs TextData to be parsed already. The lookup throws if MoneyTextNumber is missing.
        MoneyText = DataMng.Instance.TextData[MoneyTextNumber];

        EventMng.Instance.UiChangeEvent += TextChange;
        EventMng.Instance.UiAllChange += TextDataChange;
    }

    // The handlers go with the text, so the event manager no longer calls a destroyed one.
    private void OnDestroy()
    {
        if (EventMng.Instance == null)
            return;
        EventMng.Instance.UiChangeEvent -= TextChange;
        EventMng.Instance.UiAllChange -= TextDataChange;
    }

    public void TextDataChange()
    {
        MoneyText = DataMng.Instance.TextData[MoneyTextNumber];
        TextChange();
    }

    // 돈 텍스트 초기화
    public void TextChange()
    {
        // TextID 1 shows Money and 2 shows Dia. Any other value leaves the text unchanged.
        switch (TextID)
        {
            case 1:
                mText.text = DataMng.Instance.Money + MoneyText;
                break;
            case 2:
                mText.text = DataMng.Instance.Dia + MoneyText;
                break;
        }
    }


    }
