/*
 * Checks the ad layer end to end. Each test loads the permission scene and lets the engine loop
 * run so the ad library starts, then drives it with typed commands or direct calls. It inspects
 * scene objects, the banner state reported by the plugin, cached files and captured console
 * output. Tests that stop the game server or redirect the console undo both in a finally block, so
 * later tests see a running server and the real console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests : TestBase
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// Reads the banner state through the plugin's Android object; the tests expect "hidden" while
	/// the front ad is up and "main" once the main banner shows.
	/// </summary>
	static string Banner { get { return BecomeAdPlugin.Android.Call<string>("getBannerState"); } }

	// The first scene, run until the ad library has reported its start-up.
	static void StartAds(bool permission)
	{
		if (permission) BecomeAdPlugin.Instance.requestPermission();
		SceneManager.LoadScene("ScenePermission");
		EngineLoop.Run(5f);
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void PermissionScreenAsksForThePermissionThenOpensTheTitle()
	{
		StartAds(false);
		Assert.Equal("ScenePermission", Scene);
		Assert.False(BecomeAdPlugin.Instance.checkPermission());
		// As the next assertion shows, the permission is granted by this first press alone.
		Program.Run("click ButtonNext");
		Assert.True(BecomeAdPlugin.Instance.checkPermission());
		// The request is answered before the title opens, on the next press.
		Assert.Equal("ScenePermission", Scene);
		Program.Run("click ButtonNext");
		Assert.Equal("SceneIntro", Scene);
	}

	[Fact]
	public void LibStartReportsInitAndWithThePermissionOpensTheTitle()
	{
		// Stays null until InitAdComplete fires, so Assert.True fails both when the library
		// reports failure and when it never reports. The handler is removed right after start-up
		// so the static event keeps no hold on this test.
		bool? reported = null;
		Action<bool> onInit = ok => reported = ok;
		BecomeAdPlugin.InitAdComplete += onInit;
		StartAds(true);
		BecomeAdPlugin.InitAdComplete -= onInit;
		Assert.True(reported);
		Assert.True(BecomeAdPlugin.Instance.Flag);
		Assert.Equal("SceneIntro", Scene);
		Assert.True(Active("BC21ADLib"));
	}

	[Fact]
	public void FrontAdShowsOnceAndClosingItBringsTheAlertAndTheMainBanner()
	{
		StartAds(false);
		Lib_script.Instance.AdView();
		EngineLoop.Run(1f);
		Assert.True(Active("ADFront"));
		Assert.NotNull(GameObject.Find("ADFrontImage").GetComponent<UnityEngine.UI.RawImage>().texture);
		Assert.Equal("hidden", Banner);

		Program.Run("click ADFrontClose");
		EngineLoop.Run(1f);
		Assert.False(Active("ADFront"));
		Assert.Equal("main", Banner);
		EngineLoop.Run(2f);
		Assert.True(Active("ADAlert"));
		Assert.Equal("App ALERT01", GameObject.Find("ADAlertName").GetComponent<UnityEngine.UI.Text>().text);

		// A second AdView call after the front ad was closed must not show it again.
		Lib_script.Instance.AdView();
		EngineLoop.Run(1f);
		Assert.False(Active("ADFront"));
	}

	[Fact]
	public void IconListAndExitPopupFillFromTheServerTwelveAtATime()
	{
		// The cached icon is deleted first so the later File.Exists check proves it was written
		// during this run.
		File.Delete(Path.Combine(Application.temporaryCachePath, "APP01_icon.png"));
		StartAds(false);
		Lib_script.Instance.iconAdView(true);
		EngineLoop.Run(1f);
		Transform icons = GameObject.Find("ADIconList").transform;
		Assert.Equal(12, icons.childCount);
		Assert.Equal("App APP01", icons.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "APP01_icon.png")));
		// Scrolling to the end loads the next page: going from 12 to 15 children means 3 more rows
		// arrived.
		Program.Run("scroll ADIconList 1 0");
		EngineLoop.Run(1f);
		Assert.Equal(15, icons.childCount);

		EngineLoop.Reset();
		StartAds(true);
		Program.Run("key Escape");
		EngineLoop.Run(1f);
		Assert.Equal(12, GameObject.Find("ADEndPortList").transform.childCount);
		Program.Run("scroll ADEndPortList 0 0");
		EngineLoop.Run(1f);
		Assert.Equal(15, GameObject.Find("ADEndPortList").transform.childCount);
		Program.Run("key Escape");
		Assert.False(Active("ADEndPort"));
	}

	[Fact]
	public void AppListsStayEmptyWhenTheAdServerIsDown()
	{
		StartAds(true);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The server is stopped before the console is redirected, and both are undone in reverse
		// order in finally, so a failing step cannot leave the server down for other tests.
		GameServer.GameServerHost.Stop();
		Console.SetOut(log);
		try
		{
			Program.Run("key Escape");
			EngineLoop.Run(1f);
			Program.Run("scroll ADEndPortList 0 0");
			BC21ADLib.ReqADIngameIcon(Vector2.zero);
			EngineLoop.Run(1f);
		}
		finally
		{
			Console.SetOut(console);
			GameServer.GameServerHost.Start();
		}
		Assert.True(Active("ADEndPort"));
		Assert.Equal(0, GameObject.Find("ADEndPortList").transform.childCount);
		Assert.DoesNotContain("NullReferenceException", log.ToString());
	}

	[Fact]
	public void AdCodesRotateOverTheListedCodes()
	{
		StartAds(false);
		// The three calls are checked one at a time, with half a second between them so each
		// request can finish before the pref is read.
		foreach (string shown in new[] { "_LIVE01", "_LIVE01_LIVE02", "LIVE01" })
		{
			BC21ADLib.ReqADMid();
			EngineLoop.Run(0.5f);
			Assert.Equal(shown, PlayerPrefs.GetString("mid"));
		}
		Assert.True(BC21ADLib.IsActiveADMid);
	}

	[Fact]
	public void AdSampleButtonsSignInSaveLoadReadDataAndSwitchTheBanner()
	{
		SceneManager.LoadScene("SceneAdSample");
		EngineLoop.Run(5f);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			foreach (string button in new[] { "Login", "SaveGame", "LoadGame", "getCPMData", "showBannerMain" })
				Program.Run("gui " + button);
			Assert.Equal("main", Banner);
			Program.Run("gui hideBanner");
		}
		finally { Console.SetOut(console); }
		Assert.Equal("hidden", Banner);
		Assert.Contains("OnCloudLoin : True", log.ToString());
		Assert.Contains("[\"data1\",\"data2\",\"data3\"]", log.ToString());
		Assert.Contains("aaa : [\"CPM01\",\"CPM02\"]", log.ToString());
	}
}
