// Stands in for the Become ad SDK's native Android library (com.become.library.BecomeAdLibrary),
// which BecomeAdPlugin reaches through AndroidJavaObject. startLibrary connects at once (status 1;
// 2 when no app code is given); until then the data getters answer "". The data getters answer
// small JSON lists of ad codes; banners keep a shown/hidden state; the permission, once requested,
// is kept in PlayerPrefs as a granted permission outlives the app.
using UnityEngine;

namespace com.become.library
{
	public class BecomeAdLibrary
	{
		private const string PERMISSION_KEY = "BecomeAdLibrary_Permission";

		private int mInitState = 0;
		private string mAppCode = "";
		private string mBanner = "hidden";

		public void startLibrary(string domain, string languageCode)
		{
			Debug.Log("BecomeAdLibrary.startLibrary: " + domain + " " + languageCode);
			mAppCode = domain;
			mInitState = string.IsNullOrEmpty(domain) ? 2 : 1;
		}

		public int getInitLibrary() { return mInitState; }

		public void endLibrary()
		{
			mInitState = 0;
			mBanner = "hidden";
		}

		private string Data(string json) { return mInitState == 1 ? json : ""; }

		public string getCPMData() { return Data("[\"CPM01\",\"CPM02\"]"); }
		public string getLiveCPMData() { return Data("[\"LIVE01\",\"LIVE02\"]"); }
		public string getAlertData() { return Data("[\"ALERT01\"]"); }
		// More apps than one page (12) of the icon and exit lists.
		public string getAppsData() { return Data("[\"APP01\",\"APP02\",\"APP03\",\"APP04\",\"APP05\",\"APP06\",\"APP07\",\"APP08\",\"APP09\",\"APP10\",\"APP11\",\"APP12\",\"APP13\",\"APP14\",\"APP15\"]"); }
		public string getOfferwall() { return Data("[\"OFFER01\"]"); }
		public string getOfferwallVersion() { return Data("1"); }
		public string getAppVersion() { return Data("1.0"); }
		public string getAppCode() { return Data(mAppCode); }
		public long getCPMTimer() { return 1L; }
		public long getLiveCPMTimer() { return 1L; }

		public void appInstallReady(string code, string packageName, string stType)
		{
			Debug.Log("BecomeAdLibrary.appInstallReady: " + code + " " + packageName + " " + stType);
		}

		public void initBannerView(string keyCauly, string keyAdmob)
		{
			Debug.Log("BecomeAdLibrary.initBannerView: cauly=" + keyCauly + " admob=" + keyAdmob);
		}

		public void showBannerMain() { mBanner = "main"; Debug.Log("BecomeAdLibrary: banner main"); }
		public void showBannerInGame() { mBanner = "ingame"; Debug.Log("BecomeAdLibrary: banner ingame"); }
		public void hideBanner() { mBanner = "hidden"; Debug.Log("BecomeAdLibrary: banner hidden"); }
		// "main", "ingame" or "hidden".
		public string getBannerState() { return mBanner; }

		public bool checkPermission() { return PlayerPrefs.GetInt(PERMISSION_KEY, 0) == 1; }

		public void requestPermission()
		{
			Debug.Log("BecomeAdLibrary.requestPermission: granted");
			PlayerPrefs.SetInt(PERMISSION_KEY, 1);
			PlayerPrefs.Save();
		}

		public void showNotificationWithDownload(string title, int progress, int max)
		{
			Debug.Log("BecomeAdLibrary.notification: " + title + " " + progress + "/" + max);
		}

		public void hideNotificationWithDownload() { Debug.Log("BecomeAdLibrary.notification hidden"); }
	}
}
