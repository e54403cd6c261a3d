using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The intro screen's coupon panel: shows what jCouponQuizManager reports, and pays a redeemed
/// coupon's gems into the stored gem count (the play screen reads it from there).
/// </summary>
public class csIntroTableController : MonoBehaviour
{
	public Text mCouponResultText;
	public int mCouponRewardGem = 100;

	public void OnCouponSuccess(bool _result)
	{
		if (_result)
		{
			string getMoney = csPlayerSecure.GetInstance().GetString("CharacterGem");
			BigInteger currentMoney = new BigInteger((getMoney == string.Empty) ? "0" : getMoney, 10);
			csPlayerSecure.GetInstance().SetString("CharacterGem", (currentMoney + mCouponRewardGem).ToString());
			mCouponResultText.text = LO.String("LO_COUPON_SUCCESS").Replace("[VALUE]", mCouponRewardGem.ToString());
		}
		else
		{
			mCouponResultText.text = LO.String("LO_COUPON_FAIL");
		}
	}
}
