/*
 * Checks the cloud-save conflict rule and the recursive outline recolouring helper against objects
 * built in the test.
 */
using System;
using UnityEngine;
using Xunit;

public class SdkTests : TestBase
{
	static string LoadCloudSave()
	{
		string loaded = null;
		// The handlers are attached only around the Load call, so a result is set only if Load
		// raises its event before returning; "(empty)" tells an empty save apart from no callback,
		// which leaves null.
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
	public void CloudSave_Conflict_KeepsTheNewerSnapshot()
	{
		CloudSaveManager.Instance.Login();
		// A snapshot dated an hour ahead is already in place before the save, so the conflict must
		// keep it over "older".
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot("TelriVoSaveFile", "other device", null, "newer", DateTime.Now.AddHours(1).Ticks);
		CloudSaveManager.Instance.Save("older");
		EngineLoop.Run(0.1f);
		Assert.Equal("newer", LoadCloudSave());
	}

	[Fact]
	public void ChangeColorLabelOutLineInChild_RecoloursEveryDepthButNotTheParent()
	{
		UILabel parent = new GameObject("parent").AddComponent<UILabel>();
		UILabel child = new GameObject("child").AddComponent<UILabel>();
		GameObject plain = new GameObject("plain");
		UILabel grandChild = new GameObject("grandChild").AddComponent<UILabel>();
		child.transform.SetParent(parent.transform);
		// The grandchild sits under a node with no label, so the helper has to walk past such
		// nodes.
		plain.transform.SetParent(parent.transform);
		grandChild.transform.SetParent(plain.transform);

		csUTILLHelper.ChangeColorLabelOutLineInChild(parent.transform, csUTILLHelper._color_02);

		Assert.Equal(csUTILLHelper._color_02, child.effectColor);
		Assert.Equal(csUTILLHelper._color_02, grandChild.effectColor);
		Assert.Equal(Color.black, parent.effectColor);
	}
}
