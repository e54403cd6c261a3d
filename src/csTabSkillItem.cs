using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the active-skill tab, filled by csTabControllerSkill. mPriceButton is the
/// single-price buy button, mPriceButton2 the gold-and-gem one; both buy this row.
/// </summary>
public class csTabSkillItem : MonoBehaviour
{
    public Text mSkillName;
    public Text mSkillAttack;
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
        csCharacterController.instance.BuyCharacterStat(2, csTabControllerSkill.instance.mSkillItemContainer.IndexOf(gameObject));
    }
}
