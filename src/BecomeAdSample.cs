/*
 * Demo script that starts ad initialization for one domain, asks for a permission when it is
 * missing, and draws test buttons that call the ad plugin and the cloud save manager, logging each
 * result. Handlers attach in OnEnable and detach in OnDisable. The events are static and would
 * otherwise keep calling a disabled or destroyed component.
 */
using UnityEngine;
using BecomeSDK;
using SA.Common.Pattern;


public class BecomeAdSample : MonoBehaviour
{

	void Start()
	{
		// The first Instance access creates the persistent plugin. Initialization continues in a
		// coroutine, so its result arrives later through initAdComplete.
		BecomeAdPlugin.Instance.initAd (BecomeAdPlugin.DOMAIN_7DAY);

		if (!BecomeAdPlugin.Instance.checkPermission ()) {
			BecomeAdPlugin.Instance.requestPermission ();
		}
	}

	void Update()
	{

	}

	void OnEnable()
	{
		BecomeAdPlugin.InitAdComplete += initAdComplete;

		CloudSaveManager.ActionLogin += OnCloudLoin;
		CloudSaveManager.ActionGameLoadSuccess += OnCloudDataLoadSuccess;
		CloudSaveManager.ActionGameLoadFail += OnCloudDataLoadFail;
	}

	void OnDisable ()
	{
		BecomeAdPlugin.InitAdComplete -= initAdComplete;

		CloudSaveManager.ActionLogin -= OnCloudLoin;
		CloudSaveManager.ActionGameLoadSuccess -= OnCloudDataLoadSuccess;
		CloudSaveManager.ActionGameLoadFail -= OnCloudDataLoadFail;
	}

	void OnCloudLoin(bool isSuccess)
	{
		Debug.Log ("OnCloudLoin : " + isSuccess);
	}

	void OnCloudDataLoadSuccess(string data, string date, long time)
	{
		Debug.Log("OnCloudDataLoadSuccess");
		Debug.Log(data);
		Debug.Log(date);
	}

	void OnCloudDataLoadFail()
	{
		Debug.Log("OnCloudDataLoadFail");
	}

	private void initAdComplete(bool flag)
	{
		Debug.Log ("initAdComplete : " + flag);
	}

	void OnGUI()
	{
		// The area ends 50 pixels above the bottom of the screen.
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height - 50));
		if (GUILayout.Button ("Login", GUILayout.Height (100))) {
			CloudSaveManager.Instance.Login ();
		}

		if (GUILayout.Button ("Logout", GUILayout.Height (100))) {
			CloudSaveManager.Instance.Logout ();
		}

		if (GUILayout.Button ("SaveGame", GUILayout.Height (100))) {
			// Adds three strings to a JSONObject and saves its text form. Save only logs unless
			// Google Play is connected.
			JSONObject json = new JSONObject ();
			json.Add ("data1");
			json.Add ("data2");
			json.Add ("data3");
			CloudSaveManager.Instance.Save (json.ToString());
		}

		if (GUILayout.Button ("LoadGame", GUILayout.Height (100))) {
			CloudSaveManager.Instance.Load ();
		}


		// These getters return empty strings until ad initialization has succeeded.
		if (GUILayout.Button ("getAlertData", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getAlertData ());
		}

		if (GUILayout.Button ("getCPMData", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getCPMData ());
		}

		if (GUILayout.Button ("getLiveCPMData", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getLiveCPMData ());
		}

		if (GUILayout.Button ("getAppsData", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getAppsData ());
		}

		if (GUILayout.Button ("getOfferwall", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getOfferwall ());
		}

		if (GUILayout.Button ("getOfferwallVersion", GUILayout.Height (100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getOfferwallVersion ());
		}

		if (GUILayout.Button ("showBannerMain", GUILayout.Height (100))) {
			// Passing true, false meets the front-ad and mid-ad condition, so the banner shows
			// when the plugin's other checks pass.
			BecomeAdPlugin.Instance.showBannerMain (true, false);
		}

		if (GUILayout.Button ("showBannerInGame", GUILayout.Height (100))) {
			BecomeAdPlugin.Instance.showBannerInGame (true, false);
		}

		if (GUILayout.Button ("hideBanner", GUILayout.Height (100))) {
			BecomeAdPlugin.Instance.hideBanner ();
		}




		GUILayout.EndArea ();

	}
}
