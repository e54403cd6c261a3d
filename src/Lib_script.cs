/*
 * Wraps ad and offerwall calls behind a lazily created singleton that survives scene loads.
 * LibStart initializes both ad libraries, and when the plugin reports init complete, its flag is
 * stored and the intro scene loads if the permission check passes. AdView requests a front ad,
 * whose close callback restores the main banner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lib_script : MonoBehaviour
{

	public delegate void OnNotification();
	public OnNotification onExit { get; set; }

	private static Lib_script _instance;
	/// <summary>
	/// Builds a persistent GameObject carrying this component on first access and reuses it
	/// afterward.
	/// </summary>
	public static Lib_script Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameEvent = new GameObject("Lib_script");
				gameEvent.AddComponent<Lib_script>();
				_instance = gameEvent.GetComponent<Lib_script>();
				DontDestroyOnLoad(gameEvent);
			}
			return _instance;
		}
	}
	void Awake()
	{

	}
 
	void Start()
	{
		BecomeAdPlugin.Instance.ShowBanner = true;
	}

	

	// Update is called once per frame
	void Update () {
		
	}
	public void LibStart()
	{
		BC21ADLib.Init(BC21ADLib.Domain._0BACK,
								  BC21ADLib.Orientation.portrait,
								  new Vector2(720, 1280),
								 false,
								 false);
		BecomeAdPlugin.Instance.initAd(BecomeAdPlugin.DOMAIN_QUIZ);
	}
	/// <summary>
	/// Handlers attach on enable and detach on disable, so the static events stop calling a
	/// disabled instance.
	/// </summary>
	private void OnEnable()
	{
		Debug.Log("OnEnable");
		BecomeOfferwallAds.Event_OfferwallSuccess += OfferwallSuccess;
		BecomeAdPlugin.InitAdComplete += initAdComplete;
	}

	private void OnDisable()
	{
		Debug.Log("OnDisable");
		BecomeOfferwallAds.Event_OfferwallSuccess -= OfferwallSuccess;
		BecomeAdPlugin.InitAdComplete -= initAdComplete;
	}

	public void initAdComplete(bool _flag)
	{
		BecomeAdPlugin.Instance.Flag = _flag;
		if (BecomeAdPlugin.Instance.checkPermission())
		{
			SceneManager.LoadScene("SceneIntro");
		}
	}

	/// <summary>
	/// Passed to ReqADFront in AdView and run when the front ad closes.
	/// </summary>
	void ClosedAdFrontDel()
	{
		adViewBanner(true, false);
	}

	public void adViewBanner(bool visible, bool inGame = true)
	{
		if (visible)
		{
			BecomeAdPlugin.Instance.showBannerMain(BC21ADLib.IsClosedADFront, BC21ADLib.IsActiveADMid);
		}
		else {
			BecomeAdPlugin.Instance.hideBanner();
		}
	}

	public void iconAdView(bool visible)
	{
		if (visible)
		{
			BC21ADLib.ReqADIcon(true);
		}else{
			BC21ADLib.HideADIcon();
		}
	}

	public void VideoAdview()
	{
		BecomeVideoAds.Instance.ShowVideo();
	}

	public bool IsEnableVideo()
	{
		return BecomeVideoAds.Instance.IsEnableVideoAD();
	}

	public void AdView()
	{
		if (BecomeAdPlugin.Instance.Flag)
		{
			// Clearing Flag first means later calls request nothing until Flag is set true again.
			BecomeAdPlugin.Instance.Flag = false;
			if (BecomeAdPlugin.Instance.isInitSuccess)
			{
				BC21ADLib.ReqADFront(new BC21ADLib.Del(ClosedAdFrontDel), true);
			}
		} 
	}


	public void FreeCharge(int type)
	{
		BecomeOfferwallAds.Instance.ShowOfferwall4();
	}

	public void OfferwallSuccess(int point)
	{
		// The point count is sent as a string with the default reward type.
		csSolrofenOfferwallManager.GetInstance().RewardReceivedDispatcher(csSolrofenOfferwallManager.RewardOfferwallType.RewardOfferwallType_Default, point.ToString());
	}
}
