// Stands in for the scene file ScenePermission (the first scene): the permission screen and the ad canvas
// (BC21ADLib with every object, image, text, list parent and prefab it reaches), then the scene's start-up code.
using UnityEngine;
using UnityEngine.UI;

public static class ScenePermission
{
	public static void Build()
	{
		GameObject camera = Make("UICamera", null);
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();

		csPermissionController permission = Make("PermissionController", null).AddComponent<csPermissionController>();
		permission.mButtonObject = Add<UIButton>("ButtonNext", permission.transform);
		permission.mPermissionLabel01 = Add<UILabel>("PermissionLabel01", permission.transform);
		permission.mPermissionLabel02 = Add<UILabel>("PermissionLabel02", permission.transform);
		permission.mPermissionLabel03 = Add<UILabel>("PermissionLabel03", permission.transform);
		permission.mPermissionLabel04 = Add<UILabel>("PermissionLabel04", permission.transform);

		BuildAdCanvas();

		Lib_script.Instance.LibStart();
		BecomeVideoAds.Instance.VideoStart();
	}

	static void BuildAdCanvas()
	{
		GameObject canvas = Make("BC21ADLibCanvas", null);
		BC21ADLib lib = Add<BC21ADLib>("BC21ADLib", canvas.transform);
		lib.cs = canvas.AddComponent<CanvasScaler>();
		Transform root = canvas.transform;

		// Front and mid ads: the image (child 0) opens the ad, the other button closes it.
		lib.front = Make("ADFront", root, false);
		Click(Add<RawImage>("ADFrontImage", lib.front.transform), lib.OpenURLFrtMd);
		Click(Add<Image>("ADFrontClose", lib.front.transform), lib.CloseADFront);
		lib.mid = Make("ADMid", root, false);
		Click(Add<RawImage>("ADMidImage", lib.mid.transform), lib.OpenURLFrtMd).gameObject.AddComponent<Animator>();
		lib.midImage = new[] { Click(Add<Image>("ADMidClose", lib.mid.transform), lib.CloseADMid) };

		// Alert: the image sits at child 1, child 0 (and 0 again for 1SEC).
		lib.alert = Make("ADAlert", root, false);
		Image box = Add<Image>("ADAlertBox", lib.alert.transform);
		Click(Add<RawImage>("ADAlertImage", Make("ADAlertGraphic", lib.alert.transform).transform), lib.OpenURLAlert);
		UnityEngine.Events.UnityAction closeAlert = () => { lib.alert.SetActive(false); lib.NGUIUICameraInput(true); };
		lib.alertImage = new[] { box, Click(Add<Image>("ADAlertCancel", lib.alert.transform), closeAlert),
			Click(Add<Image>("ADAlertOk", lib.alert.transform), () => { lib.OpenURLAlert(); closeAlert(); }), Add<Image>("ADAlertBoxText", lib.alert.transform) };
		lib.textAlert = new[] { Add<Text>("ADAlertName", lib.alert.transform), Add<Text>("ADAlertContent", lib.alert.transform) };

		lib.alert1sec = Make("ADAlert1sec", root, false);
		Add<Image>("ADAlert1secBox", lib.alert1sec.transform);
		Transform frame = Make("ADAlert1secGraphic", lib.alert1sec.transform).transform;
		Click(Add<RawImage>("ADAlert1secImage", Make("ADAlert1secFrame", frame).transform), lib.OpenURLAlert);
		Click(Add<Image>("ADAlert1secClose", lib.alert1sec.transform), () => { lib.alert1sec.SetActive(false); lib.NGUIUICameraInput(true); });
		lib.textAlert1sec = new[] { Add<Text>("ADAlert1secName", lib.alert1sec.transform), Add<Text>("ADAlert1secContent", lib.alert1sec.transform) };

		// Icon list (icon[0]) and the in-game icon (icon[1], its image at child 0).
		lib.icon = new[] { Make("ADIcon", root, false), Make("ADIngameIcon", root, false) };
		lib.iconImage = new[] { Add<Image>("ADIconBox", lib.icon[0].transform), Add<Image>("ADIconBox2", lib.icon[0].transform) };
		lib.iconParent = Make("ADIconList", lib.icon[0].transform).transform;
		Click(Add<RawImage>("ADIngameIconImage", lib.icon[1].transform), () => lib.OpenURL(0));

		// Exit pop-ups, portrait then landscape: box, cancel (ReqADEnd toggles it shut), end (quits), graphic, list.
		lib.end = new GameObject[2];
		lib.end1sec = new GameObject[2];
		lib.endGraphicImage = new RawImage[2];
		lib.endParent = new Transform[2];
		lib.endParent1sec = new Transform[2];
		string[] side = { "Port", "Land" };
		for (int i = 0; i < 2; i++)
		{
			Transform end = (lib.end[i] = Make("ADEnd" + side[i], root, false)).transform;
			Image[] images = { Add<Image>("ADEnd" + side[i] + "Box", end), Click(Add<Image>("ADEnd" + side[i] + "Cancel", end), BC21ADLib.ReqADEnd),
				Click(Add<Image>("ADEnd" + side[i] + "Quit", end), lib.Quit) };
			if (i == 0) lib.endPortImage = images; else lib.endLandImage = images;
			lib.endGraphicImage[i] = Add<RawImage>("ADEnd" + side[i] + "Graphic", end);
			lib.endGraphicImage[i].gameObject.AddComponent<Button>();
			lib.endParent[i] = Make("ADEnd" + side[i] + "List", end).transform;

			Transform end1sec = (lib.end1sec[i] = Make("ADEnd1sec" + side[i], root, false)).transform;
			Click(Add<Image>("ADEnd1sec" + side[i] + "Cancel", end1sec), BC21ADLib.ReqADEnd);
			Click(Add<Image>("ADEnd1sec" + side[i] + "Quit", end1sec), lib.Quit);
			lib.endParent1sec[i] = Make("ADEnd1sec" + side[i] + "List", end1sec).transform;
		}

		// List item prefabs, kept under an inactive holder: image, name, then a star (icon) or the content (1SEC).
		Transform prefabs = Make("ADPrefabs", root, false).transform;
		lib.iconADPrefab = Make("ADIconItem", prefabs);
		lib.iconADPrefab.AddComponent<Button>();
		Add<RawImage>("Image", lib.iconADPrefab.transform);
		Add<Text>("Name", lib.iconADPrefab.transform);
		Add<Image>("Star", lib.iconADPrefab.transform);
		lib.end1secADPrefab = Make("AD1secItem", prefabs);
		lib.end1secADPrefab.AddComponent<Button>();
		Add<RawImage>("Image", lib.end1secADPrefab.transform);
		Add<Text>("Name", lib.end1secADPrefab.transform);
		Add<Text>("Content", lib.end1secADPrefab.transform);
	}

	static GameObject Make(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static T Click<T>(T graphic, UnityEngine.Events.UnityAction action) where T : Component
	{
		(graphic.GetComponent<Button>() ?? graphic.gameObject.AddComponent<Button>()).onClick.AddListener(action);
		return graphic;
	}
}
