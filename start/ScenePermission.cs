// The first scene (ScenePermission): creates the permission screen and the ad canvas (BC21ADLib with every
// object, image, text, list parent and prefab its code reaches), then runs the scene's start-up code.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static ScenePlayGame;

public static class ScenePermission
{
	public static void Build()
	{
		GameObject camera = Obj("UICamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();

		GameObject screen = Obj("PermissionController");
		csPermissionController permission = screen.AddComponent<csPermissionController>();
		permission.mButtonObject = Btn("ButtonNext", screen, permission.ButtonActionNext).gameObject.AddComponent<UIButton>();
		permission.mPermissionLabel01 = Add<UILabel>("PermissionLabel01", screen);
		permission.mPermissionLabel02 = Add<UILabel>("PermissionLabel02", screen);
		permission.mPermissionLabel03 = Add<UILabel>("PermissionLabel03", screen);
		permission.mPermissionLabel04 = Add<UILabel>("PermissionLabel04", screen);

		StartAds(true);
	}

	// The ad canvas and the started ad library persist from the first scene; a scene started directly
	// builds and starts them when they are missing, without the move to the title that the start-up ends in.
	internal static void StartAds(bool _isFirstScene)
	{
		if (Object.FindObjectOfType<BC21ADLib>() != null)
		{
			return;
		}
		BuildAdCanvas();
		Lib_script.Instance.LibStart();
		if (!_isFirstScene)
		{
			BecomeAdPlugin.InitAdComplete -= Lib_script.Instance.initAdComplete;
		}
		BecomeVideoAds.Instance.VideoStart();
	}

	static void BuildAdCanvas()
	{
		// BC21ADLib keeps its parent, the canvas, across scene loads.
		GameObject root = Obj("BC21ADLibCanvas");
		BC21ADLib lib = Add<BC21ADLib>("BC21ADLib", root);
		lib.cs = root.AddComponent<CanvasScaler>();

		// Front and mid ads: the image (child 0) opens the ad, the other button closes it.
		lib.front = Obj("ADFront", root, false);
		Click(Add<RawImage>("ADFrontImage", lib.front), lib.OpenURLFrtMd);
		Click(Add<Image>("ADFrontClose", lib.front), lib.CloseADFront);
		lib.mid = Obj("ADMid", root, false);
		Click(Add<RawImage>("ADMidImage", lib.mid), lib.OpenURLFrtMd).gameObject.AddComponent<Animator>();
		lib.midImage = new[] { Click(Add<Image>("ADMidClose", lib.mid), lib.CloseADMid) };

		// Alert: box, then the image at child 1 / child 0 (one level deeper for 1SEC), buttons and texts.
		lib.alert = Obj("ADAlert", root, false);
		Image box = Add<Image>("ADAlertBox", lib.alert);
		Click(Add<RawImage>("ADAlertImage", Obj("ADAlertGraphic", lib.alert)), lib.OpenURLAlert);
		UnityAction closeAlert = () => { lib.alert.SetActive(false); lib.NGUIUICameraInput(true); };
		lib.alertImage = new[] { box, Click(Add<Image>("ADAlertCancel", lib.alert), closeAlert),
			Click(Add<Image>("ADAlertOk", lib.alert), () => { lib.OpenURLAlert(); closeAlert(); }), Add<Image>("ADAlertBoxText", lib.alert) };
		lib.textAlert = new[] { Add<Text>("ADAlertName", lib.alert), Add<Text>("ADAlertContent", lib.alert) };

		lib.alert1sec = Obj("ADAlert1sec", root, false);
		Add<Image>("ADAlert1secBox", lib.alert1sec);
		Click(Add<RawImage>("ADAlert1secImage", Obj("ADAlert1secFrame", Obj("ADAlert1secGraphic", lib.alert1sec))), lib.OpenURLAlert);
		Click(Add<Image>("ADAlert1secClose", lib.alert1sec), () => { lib.alert1sec.SetActive(false); lib.NGUIUICameraInput(true); });
		lib.textAlert1sec = new[] { Add<Text>("ADAlert1secName", lib.alert1sec), Add<Text>("ADAlert1secContent", lib.alert1sec) };

		// The icon list (icon[0]) and the in-game icon (icon[1], its image at child 0).
		lib.icon = new[] { Obj("ADIcon", root, false), Obj("ADIngameIcon", root, false) };
		lib.iconImage = new[] { Add<Image>("ADIconBox", lib.icon[0]), Add<Image>("ADIconBox2", lib.icon[0]) };
		lib.iconParent = Scroll(Obj("ADIconList", lib.icon[0]), lib).transform;
		Click(Add<RawImage>("ADIngameIconImage", lib.icon[1]), () => lib.OpenURL(0));

		// Exit pop-ups, portrait then landscape: box, cancel (ReqADEnd shuts an open one), end (quits), graphic, list.
		lib.end = new GameObject[2];
		lib.end1sec = new GameObject[2];
		lib.endGraphicImage = new RawImage[2];
		lib.endParent = new Transform[2];
		lib.endParent1sec = new Transform[2];
		string[] side = { "Port", "Land" };
		for (int i = 0; i < 2; i++)
		{
			GameObject end = lib.end[i] = Obj("ADEnd" + side[i], root, false);
			Image[] images = { Add<Image>("ADEnd" + side[i] + "Box", end), Click(Add<Image>("ADEnd" + side[i] + "Cancel", end), BC21ADLib.ReqADEnd),
				Click(Add<Image>("ADEnd" + side[i] + "Quit", end), lib.Quit) };
			if (i == 0) lib.endPortImage = images; else lib.endLandImage = images;
			lib.endGraphicImage[i] = Add<RawImage>("ADEnd" + side[i] + "Graphic", end);
			lib.endGraphicImage[i].gameObject.AddComponent<Button>();
			lib.endParent[i] = Scroll(Obj("ADEnd" + side[i] + "List", end), lib).transform;

			GameObject end1sec = lib.end1sec[i] = Obj("ADEnd1sec" + side[i], root, false);
			Click(Add<Image>("ADEnd1sec" + side[i] + "Cancel", end1sec), BC21ADLib.ReqADEnd);
			Click(Add<Image>("ADEnd1sec" + side[i] + "Quit", end1sec), lib.Quit);
			lib.endParent1sec[i] = Obj("ADEnd1sec" + side[i] + "List", end1sec).transform;
		}

		// List item prefabs under an inactive holder: image, name, then a star (icon list) or the content (1SEC).
		GameObject prefabs = Obj("ADPrefabs", root, false);
		lib.iconADPrefab = Obj("ADIconItem", prefabs);
		lib.iconADPrefab.AddComponent<Button>();
		Add<RawImage>("Image", lib.iconADPrefab);
		Add<Text>("Name", lib.iconADPrefab);
		Add<Image>("Star", lib.iconADPrefab);
		lib.end1secADPrefab = Obj("AD1secItem", prefabs);
		lib.end1secADPrefab.AddComponent<Button>();
		Add<RawImage>("Image", lib.end1secADPrefab);
		Add<Text>("Name", lib.end1secADPrefab);
		Add<Text>("Content", lib.end1secADPrefab);
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A list in a scroll view that pages in more ads as it is scrolled.
	static GameObject Scroll(GameObject list, BC21ADLib lib)
	{
		list.AddComponent<ScrollRect>().onValueChanged.AddListener(lib.UpdateIconADList);
		return list;
	}

	static T Click<T>(T graphic, UnityAction action) where T : Component
	{
		graphic.gameObject.AddComponent<Button>().onClick.AddListener(action);
		return graphic;
	}
}
