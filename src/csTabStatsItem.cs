using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the stat tab, filled by csTabControllerStat. mPriceButton is the single-price buy
/// button, mPriceButton2 the gold-and-gem one; both buy this row.
/// </summary>
public class csTabStatsItem : MonoBehaviour
{
    public Text mStatPoint;
    public Text mStatLevel;
    public Button mPriceButton;
    public Image mPriceButtonImage;
    public Image mPriceTypeImage;
    public Text mPricePoint;
    public Text mPriceInfo;
    public Button mPriceButton2;
    public Text mPriceDoubleTypeGold;
    public Text mPriceDoubleTypeGem;
    public Text mPriceDoubleTypeInfo;

    public void BtnClickBuy()
    {
        csCharacterController.instance.BuyCharacterStat(1, csTabControllerStat.instance.mStatsitemContainer.IndexOf(gameObject));
    }
}
