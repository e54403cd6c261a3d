// Stands in for the Become ad SDK's settings asset (BecomeSettings): the ad network keys and
// switches. The real keys are not here, so the keys are stand-in names.
// The namespace some files import; its types live in the global namespace here.
namespace BecomeSDK { }

public class BecomeSettings
{
	private static BecomeSettings _instance;
	public static BecomeSettings Instance { get { return _instance ?? (_instance = new BecomeSettings()); } }

	public string BannerAdmobKey = "standin-admob-banner";
	public string BannerCaulyKey = "standin-cauly-banner";
	public bool BannerAdmobAPI = true;
	public bool BannerCaulyAPI = false;
	public string VideoUnityAdsKey = "standin-unityads";
}
