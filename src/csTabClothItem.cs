using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One costume entry of csTabControllerCloth, which fills the fields and sets mClothItemState.
/// </summary>
public class csTabClothItem : MonoBehaviour
{
    public Text mTextProductTitle;
    public Text mTextPriceTitle;
    public Text mTextBuffTitle;
    public Text mTextBuffInfo;
    public Button mButton;
    public Image mWornMark;
    public Image mOwnedMark;
    public Image mHitMark;

    public bool mIsHit;
    public string mProductImageString;
    public int mClothIndex;
    public string mCosImageKey;

    /// <summary>
    /// 2 worn, 1 owned, 3 buyable with the gems held, 4 not affordable.
    /// </summary>
    public int mClothItemState = 3;

    /// <summary>
    /// Marks the worn or owned entry, shows the price only while not owned, and enables the
    /// button for an owned entry that is not worn or an affordable one.
    /// </summary>
    public void RefreshState()
    {
        mWornMark.gameObject.SetActive(mClothItemState == 2);
        mOwnedMark.gameObject.SetActive(mClothItemState == 1);
        mTextPriceTitle.gameObject.SetActive(mClothItemState >= 3);
        mHitMark.gameObject.SetActive(mIsHit);
        mButton.interactable = (mClothItemState == 1 || mClothItemState == 3);
    }

    /// <summary>
    /// The entry's action: buys it for its price in gems while buyable, wears it while owned.
    /// </summary>
    public void BtnClickCloth()
    {
        if (mClothItemState == 3)
        {
            csCharacterController.instance.SetPoint(2, 0 - new BigInteger(csTabControllerCloth.instance.mProductList[mClothIndex]["productPrice"], 10));
            csTabControllerCloth.instance.SetClothItem(mClothIndex + 1, true);
        }
        else if (mClothItemState == 1)
        {
            csPlayerSecure.GetInstance().SetString("CharacterCostume", mCosImageKey);
            csCharacterController.instance.mCharCosData = int.Parse(mCosImageKey.Split('_')[0]);
        }
        csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
    }
}
