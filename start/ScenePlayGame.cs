// The play screen (ScenePlayGame): creates the objects, components and references the scene file
// held, in the order their Awake calls need.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ScenePlayGame
{
	public static void Build()
	{
		ScenePermission.StartAds(false);
		csPlayGameController play = Obj("PlayGameController").AddComponent<csPlayGameController>();
		GameObject audio = Obj("UIAudioManager");
		audio.AddComponent<csUIButtonAudioManager>();
		play.mSpriteController = Obj("SpriteController").AddComponent<csSpriteController>();

		// The character, the car and the label prefabs they clone (inactive templates).
		GameObject labels = Obj("Labels");
		csCharacterController character = play.mCharacterController = Obj("Character").AddComponent<csCharacterController>();
		character.mDamageLabelPrefab = Item<csDamageLabel>("DamageLabel", labels, false).gameObject;
		csRewardLabel rewardLabel = Item<csRewardLabel>("RewardLabel", labels, false);
		rewardLabel.mRewardPointType.sprite = Resources.Load<Sprite>("Images/CashIcons/p0_gold");
		character.mRewardLabelPrefab = rewardLabel.gameObject;
		csCarController car = play.mCarController = Item<csCarController>("Car", null);
		car.mRoundTitlePrefab = Item<csRoundTitle>("RoundTitle", labels, false).gameObject;
		Btn("TouchArea", null, () => play.TryToTouchAttack(Vector3.zero));

		// The top UI (before the costume tab, whose Awake shows the buffs there).
		play.mTopUIController = Item<csUITopController>("TopUI", null);

		// The main tab: the stat values and the four active skills, each with its cool-down clock.
		csTabControllerMain main = Obj("TabMain").AddComponent<csTabControllerMain>();
		for (int i = 1; i <= 4; i++)
		{
			int skill = i;
			main.mTextContainer.Add(Label("MainStatText" + i, main.gameObject, ""));
			Button skillButton = Btn("SkillButton" + i, main.gameObject, () => main.ActionSkillEvent(skill));
			main.mBtnContainer.Add(skillButton.gameObject);
			// The clock covers its skill's button and takes the touch while it counts down.
			GameObject clock = Item<csTabSkillClockButton>("SkillClock" + i, skillButton.gameObject, false).gameObject;
			clock.AddComponent<Button>();
			main.mBtnColockContainer.Add(clock);
		}

		// The top bar holds the tabs the bottom toggles open; csPlayGameController.Start hides it.
		GameObject bottom = Obj("BottomUI");
		play.mBottomController = bottom.AddComponent<csUIBottomController>();
		csInGameBottomToggleController toggle = bottom.AddComponent<csInGameBottomToggleController>();
		csTabFirstBar bar = play.mTabFirstBar = Item<csTabFirstBar>("TabFirstBar", null);
		bar.mCharacterController = character;
		bar.mToggleController = toggle;
		Btn("NextLevelButton", bar.gameObject, bar.ChangeUpgradeLevelPoint);
		Btn("TabCloseButton", bar.gameObject, bar.ClosePopup);
		toggle.mTabFirstBar = bar.gameObject;

		csTabControllerStat stat = Obj("TabStat", bar.gameObject).AddComponent<csTabControllerStat>();
		csTabControllerSkill skills = Obj("TabSkill", bar.gameObject).AddComponent<csTabControllerSkill>();
		csTabControllerPassive passive = Obj("TabPassive", bar.gameObject).AddComponent<csTabControllerPassive>();
		for (int i = 1; i <= 4; i++)
		{
			GameObject statItem = Item<csTabStatsItem>("StatItem" + i, stat.gameObject, true, s => s.BtnClickBuy).gameObject;
			Label("StatItem" + i + "Name", statItem, LO.String("LO_STAT_" + i));
			stat.mStatsitemContainer.Add(statItem);
			skills.mSkillItemContainer.Add(Item<csTabSkillItem>("SkillItem" + i, skills.gameObject, true, s => s.BtnClickBuy).gameObject);
			passive.mPassiveItemContainer.Add(Item<csTabPassiveItem>("PassiveItem" + i, passive.gameObject, true, p => p.BtnClickBuy).gameObject);
		}

		// The costume tab's fields are set before it wakes, as a scene's are.
		GameObject clothTab = Obj("TabCloth", bar.gameObject, false);
		csTabControllerCloth cloth = play.mTabControllerCloth = clothTab.AddComponent<csTabControllerCloth>();
		cloth.mClothPrefab = Item<csTabClothItem>("ClothItem", clothTab, false).gameObject;
		cloth.mClothParentObject = Obj("ClothList", clothTab);
		cloth.mTabScrollBar = Obj("ClothScrollbar", clothTab);
		cloth.mTabScrollBar.AddComponent<Scrollbar>();
		cloth.mUIAudioManager = audio;
		GameObject top = play.mTopUIController.gameObject;
		cloth.mBuffIconAttackUp = Obj("BuffIconAttackUp", top);
		cloth.mBuffIconGoldUp = Obj("BuffIconGoldUp", top);
		cloth.mBuffIconSpeedUp = Obj("BuffIconSpeedUp", top);
		cloth.mButtonADBuffAttack = Btn("ADBuffAttackButton", top, () => cloth.ShowADBuffVideo(1));
		cloth.mButtonADBuffGold = Btn("ADBuffGoldButton", top, () => cloth.ShowADBuffVideo(2));
		clothTab.SetActive(true);

		toggle.mTabContainer.Add(stat.gameObject);
		toggle.mTabContainer.Add(skills.gameObject);
		toggle.mTabContainer.Add(passive.gameObject);
		toggle.mTabContainer.Add(clothTab);
		string[] tabNames = { "Stat", "Skill", "Passive", "Cloth" };
		for (int i = 0; i < tabNames.Length; i++)
		{
			int tab = i;
			Btn("TabButton" + tabNames[i], bottom, () => toggle.EnableToggle(tab));
		}

		// The gold bird: the flying bird is the touched button.
		csGoldBirdController bird = Obj("GoldBirdController").AddComponent<csGoldBirdController>();
		Button birdButton = Btn("GoldBird", bird.gameObject, bird.TouchBird);
		bird.mBirdAnimator = birdButton.gameObject.AddComponent<Animator>();
		bird.mBirdAnimation = birdButton.gameObject.AddComponent<Spine.Unity.SkeletonAnimation>();

		csEventController eventController = Obj("EventController").AddComponent<csEventController>();

		csMissionController mission = Item<csMissionController>("MissionPanel", null);
		mission.mShowAdButton.onClick.AddListener(mission.AcceptAdPowerUp);
		mission.mRewordGemButton.onClick.AddListener(mission.RewardGem);

		// The popups.
		csPopupController popup = play.mPopupController = Obj("Popups").AddComponent<csPopupController>();
		popup.mEventController = eventController;
		popup.mEvent01Popup = Obj("Event01Popup", popup.gameObject, false);
		Btn("Event01ConfirmButton", popup.mEvent01Popup, popup.Event01PopupConfirm);
		popup.mTestPopup = Obj("TestPopup", popup.gameObject, false);
		popup.mTestPopupText = Label("TestPopupText", popup.mTestPopup, "");
		Btn("TestPopupCloseButton", popup.mTestPopup, popup.ClosePopup);
		popup.mToastPopup = Obj("ToastPopup", popup.gameObject, false);
		popup.mToastText = Label("ToastText", popup.mToastPopup, "");

		// The rank popup: both boards' scroll views, the nickname and the row prefab (an inactive template).
		GameObject rankPopup = popup.mRankPopup = Obj("RankPopup", popup.gameObject, false);
		csRankController rank = rankPopup.AddComponent<csRankController>();
		rank.mNickNameText = Label("RankNickNameText", rankPopup, "");
		rank.mScrollView1 = Obj("RankScrollView1", rankPopup);
		rank.mScrollContents1 = Obj("RankScrollContents1", rank.mScrollView1);
		rank.mScrollView2 = Obj("RankScrollView2", rankPopup);
		rank.mScrollContents2 = Obj("RankScrollContents2", rank.mScrollView2);
		rank.mPrfreItem = Item<csRankItem>("RankItem", rankPopup, false).gameObject;
		// Board 2 shows over board 1, which RefreshRank leaves showing.
		Btn("RankTab1Button", rankPopup, () => rank.mScrollView2.SetActive(false));
		Btn("RankTab2Button", rankPopup, () => rank.mScrollView2.SetActive(true));
		Btn("RankCloseButton", rankPopup, popup.CloseRankPopup);

		// The purchase verifier, reaching its server over http.
		csBecomeInappVerifyDelegater verifier = Obj("InappVerifyDelegater").AddComponent<csBecomeInappVerifyDelegater>();
		verifier.mUrlPath = Http(verifier.mUrlPath);

		// The option buttons.
		GameObject options = Obj("Options");
		Btn("ShowPopupButton", options, play.ButtonActionShowPopup);
		Btn("GoldAddButton", options, play.BtnClickGoldAdd);
		Btn("GemAddButton", options, play.BtnClickGemAdd);
		Btn("DataClearButton", options, play.BtnClickDataClearReload);
		Btn("RankButton", options, () => { rankPopup.SetActive(true); rank.RefreshRank(); });
	}

	// The coupon and verification URLs name https; the game-server stand-in answers the same addresses over http.
	internal static string Http(string url)
	{
		return url.Replace("https://", "http://");
	}

	internal static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		return go;
	}

	internal static Text Label(string name, GameObject parent, string text)
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	internal static Button Btn(string name, GameObject parent, UnityAction click)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (click != null)
		{
			button.onClick.AddListener(click);
		}
		Label(name + "Text", go, "");
		return button;
	}

	// An object with component T whose Text, Button and Image fields each get a child named after
	// the object and the field (StatItem1 + mPriceButton = StatItem1PriceButton); an Image field
	// named after a Button field plus "Image" is that button's image; the buttons call click's action.
	internal static T Item<T>(string name, GameObject parent, bool active = true, System.Func<T, UnityAction> click = null) where T : Component
	{
		GameObject go = Obj(name, parent, active);
		T item = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			string child = name + f.Name.Substring(1);
			if (f.FieldType == typeof(Text))
			{
				f.SetValue(item, Label(child, go, ""));
			}
			else if (f.FieldType == typeof(Button))
			{
				f.SetValue(item, Btn(child, go, (click == null) ? null : click(item)));
			}
			else if (f.FieldType == typeof(Image))
			{
				FieldInfo button = f.Name.EndsWith("Image") ? typeof(T).GetField(f.Name.Substring(0, f.Name.Length - 5)) : null;
				f.SetValue(item, (button != null && button.FieldType == typeof(Button)) ? ((Button)button.GetValue(item)).GetComponent<Image>() : Obj(child, go).AddComponent<Image>());
			}
		}
		return item;
	}
}
