using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the passive tab, filled by csTabControllerPassive. mPriceButton is the
/// single-price buy button, mPriceButton2 the gold-and-gem one; both buy this row.
/// </summary>
public class csTabPassiveItem : MonoBehaviour
{
    public Text mSkillName;
    public Text mSkillAttack;
    public Text mSkillAttackPer;
    public Text mSkillLevel;
    public Button mPriceButton;
    public Image mPriceTypeImage;
    public Text mPricePoint;
    public Text mPriceInfo;
    public Button mPriceButton2;
    public Text mPriceDoubleTypeGold;
    public Text mPriceDoubleTypeGem;
    public Text mPriceDoubleTypeInfo;

    public void BtnClickBuy()
    {
        csCharacterController.instance.BuyCharacterStat(3, csTabControllerPassive.instance.mPassiveItemContainer.IndexOf(gameObject));
    }
}
