using System;
using UnityEngine;
using Xunit;

public class SdkTests : TestBase
{
	static string LoadCloudSave()
	{
		string loaded = null;
		Action<string, string, long> onLoad = (data, date, time) => loaded = data;
		Action onEmpty = () => loaded = "(empty)";
		CloudSaveManager.ActionGameLoadSuccess += onLoad;
		CloudSaveManager.ActionGameLoadEmpty += onEmpty;
		CloudSaveManager.Instance.Load();
		CloudSaveManager.ActionGameLoadSuccess -= onLoad;
		CloudSaveManager.ActionGameLoadEmpty -= onEmpty;
		return loaded;
	}

	[Fact]
	public void CloudSave_LoginSaveLoad_GivesTheSavedTextAndEmptyBeforeAnySave()
	{
		CloudSaveManager.Instance.Login();
		Assert.True(CloudSaveManager.Instance.IsLogin());
		Assert.Equal("(empty)", LoadCloudSave());

		CloudSaveManager.Instance.Save("[\"data1\",\"data2\"]");
		EngineLoop.Run(0.1f);
		Assert.Equal("[\"data1\",\"data2\"]", LoadCloudSave());
	}

	[Fact]
	public void CloudSave_Conflict_KeepsTheNewerSnapshot()
	{
		CloudSaveManager.Instance.Login();
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot("TelriVoSaveFile", "other device", null, "newer", DateTime.Now.AddHours(1).Ticks);
		CloudSaveManager.Instance.Save("older");
		EngineLoop.Run(0.1f);
		Assert.Equal("newer", LoadCloudSave());
	}

	[Fact]
	public void BecomeAdPlugin_InitAd_ReportsAfterItsWaitsAndOpensTheLibraryData()
	{
		bool? reported = null;
		Action<bool> onInit = ok => reported = ok;
		BecomeAdPlugin.InitAdComplete += onInit;
		try
		{
			BecomeAdPlugin plugin = BecomeAdPlugin.Instance;
			plugin.initAd(BecomeAdPlugin.DOMAIN_QUIZ);
			Assert.Equal(string.Empty, plugin.getCPMData());
			Assert.Equal(2L, plugin.getCPMTimer());

			EngineLoop.Run(3.5f);
			Assert.Null(reported);
			EngineLoop.Run(1f);
			Assert.True(reported);
			Assert.Equal(2, new JSONObject(plugin.getCPMData()).Count);
			Assert.Equal(1L, plugin.getCPMTimer());
			Assert.Equal(BecomeAdPlugin.DOMAIN_QUIZ, plugin.getAppCode());

			plugin.showBannerMain(true, false);
			Assert.Equal("main", BecomeAdPlugin.Android.Call<string>("getBannerState"));
			Assert.False(plugin.getAdFree());
			plugin.setAdFree();
			Assert.True(plugin.getAdFree());
			Assert.Equal("hidden", BecomeAdPlugin.Android.Call<string>("getBannerState"));
		}
		finally
		{
			BecomeAdPlugin.InitAdComplete -= onInit;
		}
	}

	[Fact]
	public void ChangeColorLabelOutLineInChild_RecoloursEveryDepthButNotTheParent()
	{
		UILabel parent = new GameObject("parent").AddComponent<UILabel>();
		UILabel child = new GameObject("child").AddComponent<UILabel>();
		GameObject plain = new GameObject("plain");
		UILabel grandChild = new GameObject("grandChild").AddComponent<UILabel>();
		child.transform.SetParent(parent.transform);
		plain.transform.SetParent(parent.transform);
		grandChild.transform.SetParent(plain.transform);

		csUTILLHelper.ChangeColorLabelOutLineInChild(parent.transform, csUTILLHelper._color_02);

		Assert.Equal(csUTILLHelper._color_02, child.effectColor);
		Assert.Equal(csUTILLHelper._color_02, grandChild.effectColor);
		Assert.Equal(Color.black, parent.effectColor);
	}
}
