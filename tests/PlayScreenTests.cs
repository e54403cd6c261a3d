/*
 * Plays the main game screen through clicks and engine-loop time. It checks balances, levels,
 * prices and button states read from the controllers' singleton instances and the secure store.
 * Each test loads ScenePlayGame and runs 0.1 seconds, and several reload it mid-test to check what
 * the store keeps across loads. Gold and gems come from the add buttons or from completing the
 * daily mission, and expected numbers follow from the per-level prices given in the comments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayScreenTests : TestBase
{
	static void LoadPlayScreen()
	{
		SceneManager.LoadScene("ScenePlayGame");
		EngineLoop.Run(0.1f);
	}

	static void Click(string name) { Program.Run("click " + name); }

	static string Gold() { return csCharacterController.instance.mCharacterGold.ToString(); }
	static string Gem() { return csCharacterController.instance.mCharacterGem.ToString(); }

	[Fact]
	public void IdleAttackEachSecondBreaksTheCarIntoGoldAndTheNextRound()
	{
		LoadPlayScreen();
		// After one second one basic attack has landed and the car is still in round 1.
		EngineLoop.Run(1.0f);
		Assert.Equal("1", csCharacterController.instance.mCharBasicAttactCount.ToString());
		Assert.Equal(1, csCarController.instance.mCarRound);
		// Round 1's car (10 hit points) breaks on the second hit of 5 and pays 5 gold.
		EngineLoop.Run(1.0f);
		Assert.Equal("2", csCharacterController.instance.mCharBasicAttactCount.ToString());
		Assert.Equal("1", csCharacterController.instance.mCharCarFinishCount.ToString());
		Assert.Equal("5", Gold());
		Assert.Equal(2, csCarController.instance.mCarRound);
		// The new round is written to the secure store as well as held by the controller.
		Assert.Equal("2", csPlayerSecure.GetInstance().GetString("CarRound"));
		Assert.Contains(GameObject.All, g => g.activeInHierarchy && g.GetComponent<csRewardLabel>() != null);
	}

	[Fact]
	public void BuyQuantityToggleIsKeptAndRepricesTheTabs()
	{
		LoadPlayScreen();
		Click("TabButtonStat");
		csTabStatsItem attack = csTabControllerStat.instance.mStatsitemContainer[0].GetComponent<csTabStatsItem>();
		Assert.Equal("구매 x 1", csTabFirstBar.instance.mNextLevelText.text);
		// Level 2 of the attack costs 2 x 10 gold; levels 2 to 11 cost 10 x (2 + ... + 11).
		Assert.Equal(csStringNumberConverter.ConvertStringToAlphabet(20, 2), attack.mPricePoint.text);
		Click("NextLevelButton");
		Assert.Equal("구매 x 10", csTabFirstBar.instance.mNextLevelText.text);
		Assert.Equal(csStringNumberConverter.ConvertStringToAlphabet(650, 2), attack.mPricePoint.text);
		Assert.Equal("25", attack.mPriceInfo.text);

		// Reloading the scene must keep the x10 choice, which the skill tab's header and price
		// then show.
		SceneManager.LoadScene("ScenePlayGame");
		EngineLoop.Run(0.1f);
		Click("TabButtonSkill");
		Assert.Equal("구매 x 10", csTabFirstBar.instance.mNextLevelText.text);
		csTabSkillItem skill = csTabControllerSkill.instance.mSkillItemContainer[0].GetComponent<csTabSkillItem>();
		Assert.Equal(csStringNumberConverter.ConvertStringToAlphabet(5500, 2), skill.mPricePoint.text);
	}

	[Fact]
	public void TabsEnableBuyingOnlyWhenTheBalancesCoverItAndStopAtTheLevelCap()
	{
		LoadPlayScreen();
		Click("TabButtonStat");
		csTabStatsItem attack = csTabControllerStat.instance.mStatsitemContainer[0].GetComponent<csTabStatsItem>();
		csTabStatsItem critical = csTabControllerStat.instance.mStatsitemContainer[3].GetComponent<csTabStatsItem>();
		Assert.False(attack.mPriceButton.interactable);
		// Before any add, the balance covers nothing; after GoldAddButton the gold-only attack row
		// becomes buyable.
		Click("GoldAddButton");
		Assert.True(attack.mPriceButton.interactable);
		// The critical damage costs gold and gems: gold alone does not cover it.
		Assert.False(critical.mPriceButton2.interactable);
		Click("GemAddButton");
		Assert.True(critical.mPriceButton2.interactable);

		Click("TabButtonSkill");
		csTabSkillItem skill = csTabControllerSkill.instance.mSkillItemContainer[2].GetComponent<csTabSkillItem>();
		Assert.True(skill.mPriceButton.interactable);
		Assert.Equal("Lv.0", skill.mSkillLevel.text);

		// Levels are written straight into the secure store at the caps this test expects (500 for
		// stats, 100 for active and passive skills), and InitCharacterStat(0, 1) is called before
		// the buttons are checked.
		csPlayerSecure.GetInstance().SetString("CharacterStatLevel_1", "500");
		csPlayerSecure.GetInstance().SetString("CharacterActiveLevel_3", "100");
		csPlayerSecure.GetInstance().SetString("CharacterPassiveLevel_1", "100");
		// The gold-and-gem rows stop at the cap too.
		csPlayerSecure.GetInstance().SetString("CharacterStatLevel_4", "500");
		csPlayerSecure.GetInstance().SetString("CharacterActiveLevel_4", "100");
		csPlayerSecure.GetInstance().SetString("CharacterPassiveLevel_4", "100");
		csCharacterController.instance.InitCharacterStat(0, 1);
		Assert.False(skill.mPriceButton.interactable);
		Assert.False(csTabControllerSkill.instance.mSkillItemContainer[3].GetComponent<csTabSkillItem>().mPriceButton2.interactable);
		Assert.Equal("Lv.100", skill.mSkillLevel.text);
		Click("TabButtonPassive");
		Assert.False(csTabControllerPassive.instance.mPassiveItemContainer[0].GetComponent<csTabPassiveItem>().mPriceButton.interactable);
		// Only passive levels _1 and _4 were capped, so the second passive row, left at its start
		// level, stays buyable while the first and fourth do not.
		Assert.True(csTabControllerPassive.instance.mPassiveItemContainer[1].GetComponent<csTabPassiveItem>().mPriceButton.interactable);
		Assert.False(csTabControllerPassive.instance.mPassiveItemContainer[3].GetComponent<csTabPassiveItem>().mPriceButton2.interactable);
		Click("TabButtonStat");
		Assert.False(attack.mPriceButton.interactable);
		Assert.False(critical.mPriceButton2.interactable);
		Assert.Equal("Lv.500", attack.mStatLevel.text);
	}

	[Fact]
	public void StatPriceButtonBuysOneOrTenLevels()
	{
		LoadPlayScreen();
		Click("GoldAddButton");
		Click("TabButtonStat");
		csTabStatsItem attack = csTabControllerStat.instance.mStatsitemContainer[0].GetComponent<csTabStatsItem>();
		// Level 2 of the attack costs 2 x 10 gold; levels 3 to 12 cost 10 x (3 + ... + 12).
		Click("StatItem1PriceButton");
		Assert.Equal("Lv.2", attack.mStatLevel.text);
		// The add button leaves gold at 99999999999999, since 99999999999979 + 20 gives that. The
		// ten levels then cost 10 x (3 + ... + 12) = 10 x 75 = 750, and 99999999999979 − 750 =
		// 99999999999229.
		Assert.Equal("99999999999979", Gold());
		Click("NextLevelButton");
		Click("StatItem1PriceButton");
		Assert.Equal("Lv.12", attack.mStatLevel.text);
		Assert.Equal("99999999999229", Gold());
	}

	[Fact]
	public void SkillLearntWithGemsUnlocksItsButton()
	{
		LoadPlayScreen();
		Click("GemAddButton");
		Click("TabButtonSkill");
		Assert.False(GameObject.Find("SkillButton3").GetComponent<Button>().interactable);
		// Skill 3 costs 5 gems a level.
		Click("SkillItem3PriceButton");
		Assert.Equal("Lv.1", csTabControllerSkill.instance.mSkillItemContainer[2].GetComponent<csTabSkillItem>().mSkillLevel.text);
		// Read back from the assertion, the gem balance before buying was 809288960, as 809288955
		// + 5.
		Assert.Equal("809288955", Gem());
		Assert.True(GameObject.Find("SkillButton3").GetComponent<Button>().interactable);
	}

	[Fact]
	public void CostumeIsBoughtWithGemsThenWorn()
	{
		LoadPlayScreen();
		// Three ad-mission clicks finish the daily mission, which pays the 300 gems that costume 2
		// costs, so buying it leaves 0.
		for (int i = 0; i < 3; i++) Click("MissionPanelShowAdButton");
		Click("TabButtonCloth");
		csTabClothItem[] items = csTabControllerCloth.instance.mClothGameObjArr.Select(o => o.GetComponent<csTabClothItem>()).ToArray();
		// Costume 2 costs 300 gems and gives +10% gold.
		Click("ClothItemButton#2");
		Assert.Equal("0", Gem());
		// The same button first buys costume 2 and then, clicked again, wears it: its state goes
		// from 1 to 2 and mCharCosData becomes 1.
		Assert.Equal(new[] { 2, 1, 4, 4, 4 }, items.Select(c => c.mClothItemState).ToArray());
		Assert.False(csTabControllerCloth.instance.GetClothItemAllCheck());
		Assert.Equal("+10%", csUITopController.instance.mBuffGoldText.text);
		Click("ClothItemButton#2");
		Assert.Equal(new[] { 3, 2, 4, 4, 4 }, items.Select(c => c.mClothItemState).ToArray());
		Assert.Equal(1, csCharacterController.instance.mCharCosData);
	}

	[Fact]
	public void FinishedVideoTurnsTheADBuffOn()
	{
		LoadPlayScreen();
		Click("ADBuffGoldButton");
		Assert.Equal("true", csPlayerSecure.GetInstance().GetString("AD_BUFF_2"));
		Assert.Null(GameObject.Find("ADBuffGoldButton"));
		Assert.True(GameObject.Find("TopUIADBuffGoldIcon") != null);
		Assert.True(GameObject.Find("ADBuffAttackButton") != null);
	}

	[Fact]
	public void GoldBirdTouchPaysGoldOrGemWithALabel()
	{
		LoadPlayScreen();
		Click("GoldBird");
		Assert.True(csCharacterController.instance.mCharacterGold + csCharacterController.instance.mCharacterGem > 0);
		Assert.Equal(2.0f, csGoldBirdController.instance.mBirdAnimator.speed);
		Assert.Contains(GameObject.All, g => g.activeInHierarchy && g.GetComponent<csRewardLabel>() != null);
		// A car reward past the int range is scaled whole.
		csCarController.instance.mCarRewardPoint = BigInteger.Parse("1000000000000");
		Click("GoldBird");
		Assert.True(csCharacterController.instance.mCharacterGold >= BigInteger.Parse("800000000000"));
		EngineLoop.Run(5.0f);
		Assert.Null(GameObject.Find("GoldBird"));
	}

	[Fact]
	public void FirstTimeEventPays30GemsOnce()
	{
		LoadPlayScreen();
		Click("Event01ConfirmButton");
		Assert.Equal("30", Gem());
		Assert.Null(GameObject.Find("Event01Popup"));

		// Reloading must neither show the first-time popup again nor pay the 30 gems a second
		// time.
		SceneManager.LoadScene("ScenePlayGame");
		EngineLoop.Run(0.1f);
		Assert.Null(GameObject.Find("Event01Popup"));
		Assert.Equal("30", Gem());
	}

	[Fact]
	public void DailyMissionCountsOfferwallRewardsTo3And3PaysOnceADay()
	{
		LoadPlayScreen();
		Assert.True(GameObject.Find("TopUIMissionExclamationMark") != null);
		Click("MissionPanelShowAdButton");
		Click("MissionPanelShowAdButton");
		Assert.EndsWith("2/3", csMissionController.instance.mRemainingCount.text);
		Assert.Null(GameObject.Find("MissionPanelRewordGemButton"));
		Click("MissionPanelShowAdButton");
		// The third reward completes 3 of 3 and pays 300 gems; the claim button then adds 500,
		// giving 800.
		Assert.Equal("300", Gem());
		Click("MissionPanelRewordGemButton");
		Assert.Equal("800", Gem());
		Assert.False(csMissionController.instance.mRewordGemButton.interactable);

		// After a reload on the same day, the claim stays disabled, the mission mark is gone and
		// no gems are added.
		SceneManager.LoadScene("ScenePlayGame");
		EngineLoop.Run(0.1f);
		Assert.False(csMissionController.instance.mRewordGemButton.interactable);
		Assert.Null(GameObject.Find("TopUIMissionExclamationMark"));
		Assert.Equal("800", Gem());
	}

	[Fact]
	public void CostumeTabShowsWornOwnedBuyableAndUnaffordableAndSumsTheBuffs()
	{
		LoadPlayScreen();
		for (int i = 0; i < 3; i++) Click("MissionPanelShowAdButton");
		csTabControllerCloth cloth = csTabControllerCloth.instance;
		// Costumes 3 and 4 are marked owned directly. With costume 1 worn by default, the expected
		// states read 2 for worn, 1 for owned, 3 for the affordable costume 2 and 4 for the
		// unaffordable costume 5.
		cloth.SetClothItem(3, true);
		cloth.SetClothItem(4, true);
		Click("TabButtonCloth");
		// Costume 1 is worn by default, 2 costs 300 of the 300 gems held, 5 costs 2000.
		int[] states = cloth.mClothGameObjArr.Select(o => o.GetComponent<csTabClothItem>().mClothItemState).ToArray();
		Assert.Equal(new[] { 2, 3, 1, 1, 4 }, states);
		Assert.False(cloth.mClothGameObjArr[0].GetComponent<csTabClothItem>().mButton.interactable);
		Assert.True(cloth.mClothGameObjArr[1].GetComponent<csTabClothItem>().mButton.interactable);
		Assert.False(cloth.mClothGameObjArr[4].GetComponent<csTabClothItem>().mButton.interactable);
		Assert.Equal("+20%", csUITopController.instance.mBuffAttackText.text);
		Assert.Equal("+30%", csUITopController.instance.mBuffGoldText.text);
		Assert.Null(GameObject.Find("ADBuffAttackButton"));
		// The attack buff raises the idle hit from 5 to 6.
		EngineLoop.Run(1.0f);
		// Round 1's car has 10 hit points (per the first test here), so one buffed hit of 6 leaves
		// 4.
		Assert.Equal("4", csCarController.instance.mCarHitPoint.ToString());
	}

	[Fact]
	public void DataClearButtonReloadsTheSceneWithNothingKept()
	{
		LoadPlayScreen();
		Click("Event01ConfirmButton");
		Click("GoldAddButton");
		EngineLoop.Run(2.0f);
		// Two seconds of play first move gold, attacks and the car round (round 2 after two
		// seconds, as the first test shows) away from their start values, so the clear has
		// something to wipe.
		Click("DataClearButton");
		EngineLoop.Run(0.1f);
		Assert.Equal("0", Gold());
		Assert.Equal("0", Gem());
		Assert.Equal("0", csCharacterController.instance.mCharBasicAttactCount.ToString());
		Assert.Equal(1, csCarController.instance.mCarRound);
		Assert.True(GameObject.Find("Event01Popup") != null);
	}
}
