/*
 * Exercises the title scene and the play scene's server-backed features: naming a new player,
 * title art chosen from the LANG variable, coupons, the ranking boards and purchase verification.
 * Scenes are loaded with a short run of the engine loop and then driven through Program.Run
 * commands. Tests that change process-wide state (LANG, the game server, its purchase approval,
 * the console) put it back in finally.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class IntroTests : TestBase
{
	// Drives the scene with the start's typed commands, as a player would.
	static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		EngineLoop.Run(0.1f);
	}

	[Fact]
	public void TitleAsksANewPlayerForANameGreetsItAndStartsOnlyWithIt()
	{
		Load("SceneIntro");
		Run("click MainButton", "wait 1");
		Assert.NotNull(GameObject.Find("NameInput"));
		Assert.Null(GameObject.Find("SavedUserBase"));
		Run("click ConfirmButton");
		// A blank confirm stores an empty nickname and keeps the name input open; sending the
		// start action straight to the controller then checks that the scene stays put without a
		// name.
		Assert.Equal("", csStringUtill.GetPlayerNickName());
		Assert.NotNull(GameObject.Find("NameInput"));
		Run("send MainController ButtonActionStartGame", "wait 1");
		Assert.Equal("SceneIntro", SceneManager.GetActiveScene().name);

		Load("SceneIntro");
		Run("click MainButton", "wait 1", "type NameInput Tester", "click ConfirmButton");
		Assert.Equal(LO.String("LO_1").Replace("[VALUE]", "Tester"), GameObject.Find("SavedUserLabel").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("NewUserBase"));
		Run("click StartGameButton", "wait 1");
		Assert.Equal("ScenePlayGame", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TitleImageFollowsTheLanguage()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			foreach (var (code, title) in new[] { ("ko_KR.UTF-8", "Main_Tilte_KR"), ("zh_TW.UTF-8", "Main_Tilte_TW"), ("en_US.UTF-8", "Main_Tilte_EN") })
			{
				// LANG is set before each load because the title art is read when the scene
				// starts; passing the saved value back in finally restores the variable, or
				// removes it if it was null.
				Environment.SetEnvironmentVariable("LANG", code);
				Load("SceneIntro");
				Assert.Equal(title, GameObject.Find("Title").GetComponent<UITexture>().mainTexture.name);
				Assert.Equal(title + "_Shiny", GameObject.Find("TitleShiny").GetComponent<UITexture>().mainTexture.name);
			}
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void CouponIsRefusedWhenShortOrUnknownAndPaysAnIssuedCodeOnce()
	{
		Load("SceneIntro");
		// The 11-character code is checked at once with no wait, while the 12-character unknown
		// code below gets half a second for the server's answer.
		Run("click MainButton", "wait 1", "click CouponButton", "type CouponInput ABCD-EFGH-I", "click CouponOKButton");
		Text result = GameObject.Find("CouponResultText").GetComponent<Text>();
		Assert.Equal(LO.String("LO_COUPON_FAIL"), result.text);

		Run("type CouponInput ZZZZ-ZZZZ-ZZ", "click CouponOKButton", "wait 0.5");
		Assert.Equal(LO.String("LO_COUPON_FAIL"), result.text);
		Assert.Equal("", csPlayerSecure.GetInstance().GetString("CharacterGem"));

		Run("type CouponInput giftgems0100", "click CouponOKButton", "wait 0.5");
		Assert.Equal(LO.String("LO_COUPON_SUCCESS").Replace("[VALUE]", "100"), result.text);
		Assert.Equal("100", csPlayerSecure.GetInstance().GetString("CharacterGem"));
		// Pressing OK again with the same code still in the field must leave the balance at 100.
		Run("click CouponOKButton", "wait 0.5");
		Assert.Equal("100", csPlayerSecure.GetInstance().GetString("CharacterGem"));
	}

	[Fact]
	public void RankingListsBothBoardsWithThePlayersRowsAndClosesWhenTheServerIsDown()
	{
		csStringUtill.SetPlayerNickName("Me");
		// Registers a second player on the ranking server first, so each board has at least two
		// rows and the player's own row has to be picked out by misMyRank.
		new System.Net.Http.HttpClient().GetStringAsync("http://ranking.example/CarCrasher/rank/getList?uniqId=other&data1=9&data2=9&nickName=Other").Wait();
		Load("ScenePlayGame");
		Run("click RankButton");
		foreach (var list in new[] { csRankController.instance.mRankItemList1, csRankController.instance.mRankItemList2 })
		{
			Assert.True(list.Count >= 2);
			Assert.Equal("Me", Assert.Single(list, i => i.GetComponent<csRankItem>().misMyRank).GetComponent<csRankItem>().mTextNick.text);
		}

		Run("click RankCloseButton");
		GameServer.GameServerHost.Stop();
		// With the server down, the rank button must show the retry toast and leave no popup open.
		try { Run("click RankButton"); }
		finally { GameServer.GameServerHost.Start(); }
		Assert.Equal("Please try again", GameObject.Find("ToastText").GetComponent<Text>().text);
		Assert.Null(GameObject.Find("RankPopup"));
	}

	[Fact]
	public void OnlyAnApprovedPurchaseIsConsumed()
	{
		Load("ScenePlayGame");
		csBecomeInappVerifyDelegater verifier = GameObject.Find("InappVerifyDelegater").GetComponent<csBecomeInappVerifyDelegater>();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			// The first order goes out while the server does not approve purchases, so only the
			// result is logged; the second goes out with approval on and must be consumed.
			verifier.VerifyBecomeAndroid("{\"orderId\":\"GPA.1\"}", "gem_100");
			EngineLoop.Run(0.1f);
			Assert.Contains("resultAND:", log.ToString());
			Assert.DoesNotContain("Consume: gem_100", log.ToString());
			GameServer.GameServerHost.ApprovePurchases = true;
			verifier.VerifyBecomeAndroid("{\"orderId\":\"GPA.2\"}", "gem_100");
			EngineLoop.Run(0.1f);
			Assert.Contains("Consume: gem_100", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
			GameServer.GameServerHost.ApprovePurchases = false;
		}
	}
}
