using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play screen's popups: the first-time event, a text popup, the toast and the rank popup.
/// </summary>
public class csPopupController : MonoBehaviour
{
    public static csPopupController instance;

    /// <summary>
    /// The popup now shown, or null.
    /// </summary>
    public GameObject mCurrentShowedObject;

    public GameObject mEvent01Popup;
    public csEventController mEventController;
    public GameObject mTestPopup;
    public Text mTestPopupText;
    public GameObject mToastPopup;
    public Text mToastText;
    public GameObject mRankPopup;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void ShowPopup(GameObject _popup)
    {
        _popup.SetActive(true);
        mCurrentShowedObject = _popup;
    }

    public void ClosePopup()
    {
        mCurrentShowedObject.SetActive(false);
        mCurrentShowedObject = null;
    }

    public void ShowEvent01Popup()
    {
        ShowPopup(mEvent01Popup);
    }

    /// <summary>
    /// The first-time event popup's confirm: closes it and pays the event.
    /// </summary>
    public void Event01PopupConfirm()
    {
        mEvent01Popup.SetActive(false);
        mEventController.Event01StarEventDone();
    }

    public void ShowPopupTest(string _text)
    {
        mTestPopupText.text = _text;
        ShowPopup(mTestPopup);
    }

    /// <summary>
    /// Shows _text, and hides it after _seconds; a newer toast restarts the wait.
    /// </summary>
    public void ShowToastMessage(string _text, float _seconds)
    {
        mToastText.text = _text;
        mToastPopup.SetActive(true);
        CancelInvoke("HideToastMessage");
        Invoke("HideToastMessage", _seconds);
    }

    public void HideToastMessage()
    {
        mToastPopup.SetActive(false);
    }

    public void CloseRankPopup()
    {
        mRankPopup.SetActive(false);
        if (mCurrentShowedObject == mRankPopup)
        {
            mCurrentShowedObject = null;
        }
    }
}
