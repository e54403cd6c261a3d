// The title screen (SceneIntro): creates the objects, components and references the scene file held.
using UnityEngine;
using UnityEngine.UI;
using static ScenePlayGame;

public static class SceneIntro
{
	public static void Build()
	{
		ScenePermission.StartAds(false);
		GameObject mainObject = Obj("MainController");
		csMainGameController main = mainObject.AddComponent<csMainGameController>();
		main.mPopupController = Obj("Popups").AddComponent<csPopupController>();

		// The title: its animator plays "begin" and "gamestart"; the touch area's collider takes the first touch.
		GameObject title = Obj("Title");
		main.mMainAnimator = title.AddComponent<Animator>();
		main.mTitleSprite = title.AddComponent<UITexture>();
		main.mTitleBackgroundSprite = Obj("TitleShiny", title).AddComponent<UITexture>();
		Button touch = Btn("MainButton", title, main.ButtonActionStartToTouch);
		main.mMainButtonCollider = touch.gameObject.AddComponent<BoxCollider>();

		// The name entry (a new player) and the greeting with the start button (a named player).
		main.mNewUserBase = Obj("NewUserBase", mainObject, false);
		main.mCurrentInput = Obj("NameInput", main.mNewUserBase).AddComponent<UIInput>();
		main.mConfirmButtonAnim = Anim(Btn("ConfirmButton", main.mNewUserBase, main.ButtonActionConfirmDone));
		main.mSavedUserBase = Obj("SavedUserBase", mainObject, false);
		main.mLabelSavedUser = Obj("SavedUserLabel", main.mSavedUserBase).AddComponent<UILabel>();
		main.mStartGameButtonAnim = Anim(Btn("StartGameButton", main.mSavedUserBase, main.ButtonActionStartGame));

		// The coupon: the redeeming manager and the result panel; the coupon button opens the entry popup.
		GameObject couponObject = Obj("Coupon");
		jCouponQuizManager coupon = couponObject.AddComponent<jCouponQuizManager>();
		csIntroTableController table = couponObject.AddComponent<csIntroTableController>();
		GameObject couponPopup = Obj("CouponPopup", couponObject, false);
		coupon.input_Coupon = Obj("CouponInput", couponPopup).AddComponent<InputField>();
		Btn("CouponOKButton", couponPopup, () => coupon.couponEnter(coupon.input_Coupon.text));
		Btn("CouponCloseButton", couponPopup, () => couponPopup.SetActive(false));
		table.mCouponResultText = Label("CouponResultText", couponPopup, "");
		jCouponQuizManager.ServerURL_Cert = Http(jCouponQuizManager.ServerURL_Cert);
		jCouponQuizManager.ServerURL_Check = Http(jCouponQuizManager.ServerURL_Check);
		jCouponQuizManager.ServerURL_Confirm = Http(jCouponQuizManager.ServerURL_Confirm);
		jCouponQuizManager.ServerURL_Reg = Http(jCouponQuizManager.ServerURL_Reg);

		main.mCouponButtonAnim = Anim(Btn("CouponButton", mainObject, () => { main.ButtonActionCoupon(); couponPopup.SetActive(true); }));
		main.mEventButtonAnim = Anim(Btn("EventButton", mainObject, main.ButtonActionEvent));
		main.mCouponButtonAnim.gameObject.SetActive(false);
		main.mEventButtonAnim.gameObject.SetActive(false);
	}

	static Animator Anim(Button button)
	{
		return button.gameObject.AddComponent<Animator>();
	}
}
