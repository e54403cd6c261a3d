/*
 * Wraps a native Android ad library in a Unity singleton that persists across scenes. initAd
 * starts a retrying coroutine around connectServer, which starts the native library and polls its
 * status. The resulting isInitSuccess flag gates most later native calls and is reported through
 * InitAdComplete. Until initialization succeeds, the getters return fixed fallbacks. Banner calls
 * also respect ShowBanner and an ad-free flag kept in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;
using BecomeSDK;


public class BecomeAdPlugin : MonoBehaviour
{
	private static BecomeAdPlugin _instance;

	/// <summary>
	/// Raised once at the end of each initAd run with the final isInitSuccess. It has no default
	/// handler, so it is null-checked before it is raised.
	/// </summary>
	public static event Action<bool> InitAdComplete;

	/// <summary>
	/// Set to true only when connectServer reads status 1 from the native library. That cannot
	/// happen while Android is null, so methods gated on this flag call Android directly.
	/// </summary>
	public bool isInitSuccess = false;
	public bool ShowBanner = true;

	public bool Flag = false;

	/// <summary>
	/// Passed unchanged to the native startLibrary call as the domain.
	/// </summary>
	public static string DOMAIN_7DAY = "A00001";
	public static string DOMAIN_21G = "A00002";
	public static string DOMAIN_QUIZ = "A00003";
	public static string DOMAIN_1SEC = "A00004";

	/// <summary>
	/// PlayerPrefs key for the ad-free flag. A missing key reads as 0.
	/// </summary>
	private static string BecomeAd_Free = "BecomeAd_Free";
	private int retry = 0;

	void Awake()
	{
		DontDestroyOnLoad(this.transform.gameObject); 
	}

	public static BecomeAdPlugin Instance
	{
		get
		{
			// Builds the host GameObject on first access. Awake, and with it DontDestroyOnLoad,
			// runs inside AddComponent before CustomInit is called.
			if (_instance == null)
			{
				GameObject obj = new GameObject("BecomeAdPlugin");
				obj.AddComponent<BecomeAdPlugin>();
				_instance = obj.GetComponent<BecomeAdPlugin>();
				_instance.CustomInit();
			}
			return _instance;
		}
	}


	public void CustomInit()
	{
		return;
	}

	private static AndroidJavaObject _android;
	public static AndroidJavaObject Android
	{
		get
		{
			// Created only on Android. Elsewhere this stays null, so connectServer reports failure
			// and the null-checked wrappers do nothing.
			if(Application.platform == RuntimePlatform.Android && _android == null)
			{
				_android = new AndroidJavaObject("com.become.library.BecomeAdLibrary");
			}
			return _android;
		}
	}

	public void initAd(string domain)
	{
		
		Debug.Log ("BecomeSettings.Instance.BannerAdmobKey:" + BecomeSettings.Instance.BannerAdmobKey);
		retry = 3;
		StartCoroutine(initAdForCorutine(BecomeSettings.Instance.BannerCaulyKey, BecomeSettings.Instance.BannerAdmobKey, domain));
	}

	public void showNotificationWithDownload(string title, int progress, int max)
	{
		if(Android != null) Android.Call("showNotificationWithDownload", title, progress, max);
	}

	public void hideNotificationWithDownload()
	{
		if(Android != null) Android.Call("hideNotificationWithDownload");
	}

	public void endLibrary()
	{
		if(Android != null) Android.Call("endLibrary");
	}

	/// <summary>
	/// If every attempt fails, this makes three connectServer attempts of up to five polls each,
	/// with a one-second pause after each attempt. It then still sets up the banner and waits three
	/// seconds before raising InitAdComplete(false).
	/// </summary>
	private IEnumerator initAdForCorutine(string keyCauly, string keyAdmob, string domain)
	{
		while (retry > 0)
		{
			yield return StartCoroutine(connectServer(domain));
			retry--;
			if (isInitSuccess)
			{
				break;
			}
			yield return new WaitForSeconds(1);
		}

		if (ShowBanner)
		{
			
			// A disabled API setting sends an empty key for that source to the native banner view.
			if (!BecomeSettings.Instance.BannerAdmobAPI)
				keyAdmob = string.Empty;
			if (!BecomeSettings.Instance.BannerCaulyAPI)
				keyCauly = string.Empty;

			Debug.Log ("BANNER KEY:" + keyAdmob);
			if(Android != null) Android.Call("initBannerView", keyCauly, keyAdmob);
		}



		yield return new WaitForSeconds(3);

		if (InitAdComplete != null)
		{
			InitAdComplete(isInitSuccess);
		}
	}

	public string GetLanguageCode()
	{
		// Any language not listed falls back to KO.
		string lanCode = "KO";
		switch (Application.systemLanguage) {
		case SystemLanguage.Korean:
			lanCode = "KO"; 
			break;
		case SystemLanguage.Japanese:
			lanCode = "JA"; 
			break;
		case SystemLanguage.ChineseSimplified:
			lanCode = "ZH-CHS"; 
			break;			
		case SystemLanguage.ChineseTraditional:
			lanCode = "ZH-CHT"; 
			break;
		case SystemLanguage.English:
			lanCode = "EN"; 
			break;
		}


		return lanCode;
	}

	public IEnumerator connectServer (string domain)
	{
		string languageCode = GetLanguageCode ();
	
		if(Android == null) {
			isInitSuccess = false;
			yield break;
		}

		// Polls getInitLibrary once a second, at most five times. Status 1 sets success and the
		// loop test then exits. Status 2 fails at once. Any other value keeps polling until
		// timeOut reaches 0.
		Android.Call("startLibrary", domain, languageCode);
		float timeOut = 5f;
		do {
			yield return new WaitForSeconds(1f);
			timeOut -= 1;
			int process = 0;
			process = Android.Call<int>("getInitLibrary");
			if(process == 1) {
				Debug.Log ("초 기 화 성 공");
				isInitSuccess = true;
				continue;
			}

			if(process == 2) {
				Debug.Log ("초 기 화 실 패");
				isInitSuccess = false;
				yield break;
			}
		} while (timeOut > 0f && !isInitSuccess);

	}

	/// <summary>
	/// Each data getter returns an empty string until initialization succeeds.
	/// </summary>
	public string getAlertData() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getAlertData");
	}

	public string getCPMData() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getCPMData");
	}

	public string getLiveCPMData() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getLiveCPMData");
	}

	/// <summary>
	/// Falls back to "1" rather than an empty string.
	/// </summary>
	public string getAppVersion() {
		if (!isInitSuccess)
		{
			return "1";
		}
		return Android.Call<string>("getAppVersion");
	}

	public string getAppsData() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getAppsData");
	}

	public string getOfferwall() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getOfferwall");
	}

	public string getOfferwallVersion() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getOfferwallVersion");
	}

	public bool isUseBecomeAd() {
		if (!isInitSuccess)
		{
			return false;
		}
		return true;
	}

	public string getAppCode() {
		if (!isInitSuccess)
		{
			return string.Empty;
		}
		return Android.Call<string>("getAppCode");
	}

	/// <summary>
	/// Both timer getters fall back to 2 before initialization.
	/// </summary>
	public long getCPMTimer() {
		if (!isInitSuccess)
		{
			return 2L;
		}
		return Android.Call<long>("getCPMTimer");
	}

	public long getLiveCPMTimer() {
		if (!isInitSuccess)
		{
			return 2L;
		}
		return Android.Call<long>("getLiveCPMTimer");
	}

	public int dpToPixel(int dp = 50)
	{
		return 100;
	}

	public void appInstallReady(string code, string packageName,string stType)
	{
		if (!isInitSuccess)
		{
			return;
		}
		Android.Call("appInstallReady", code, packageName, stType);
	}

	/// <summary>
	/// The checks run in order: the banner switch, the ad-free flag, the init state. The banner is
	/// shown only when the front ad is closed and the mid ad is inactive.
	/// </summary>
	public void showBannerMain(bool isClosedFrontAd, bool IsActiveADMid)
	{
		Debug.Log ("배너1");
		if (!ShowBanner)
		{
			return;
		} else {
			Debug.Log ("배너2");
		}

		if (getAdFree())
		{
			return;
		} else {
			Debug.Log ("배너3");
		}

		if (!isInitSuccess)
		{
			return;
		} else {
			Debug.Log ("배너4");
		}

		if (isClosedFrontAd && !IsActiveADMid) {
			Debug.Log ("배너5");
			Android.Call ("showBannerMain");
		}
	}

	public void showBannerInGame(bool isClosedFrontAd, bool IsActiveADMid)
	{
		if (!ShowBanner)
		{
			return;
		}

		if (getAdFree())
		{
			return;
		}

		if (!isInitSuccess)
		{
			return;
		}

		if (isClosedFrontAd && !IsActiveADMid) {
			Android.Call ("showBannerInGame");
		}
	}

	/// <summary>
	/// This ignores the ad-free flag, so setAdFree can still hide a banner that is already showing.
	/// </summary>
	public void hideBanner()
	{
		if (!ShowBanner)
		{
			return;
		}

		if (!isInitSuccess)
		{
			return;
		}
		Android.Call("hideBanner");
	}


	void OnApplicationPause(bool pause)
	{
		if (pause)
		{

		} 
	}

	/// <summary>
	/// The flag persists in PlayerPrefs, so both show methods keep returning early on later runs.
	/// </summary>
	public void setAdFree()
	{
		PlayerPrefs.SetInt(BecomeAd_Free, 1);
		hideBanner();
	}

	public bool getAdFree()
	{
		// Only the exact value 1 counts as ad-free.
		int result =  PlayerPrefs.GetInt(BecomeAd_Free, 0);
		if (result == 1)
		{
			return true;
		}
		return false;
	}

	public bool checkPermission()
	{
		return Android.Call<bool>("checkPermission");
	}

	public void requestPermission()
	{
		Android.Call("requestPermission");
	}

}
