/*
 * Runs the title screen. Start picks the localized title textures and schedules sound cues and
 * background music; after that, the buttons drive the flow. ButtonActionStartToTouch sets
 * mIsButtonPressed, disables the main collider and calls ShowStartGameInfo one second later, which
 * shows either the nickname entry panel or a greeting for the stored nickname.
 * ButtonActionConfirmDone stores a non-empty nickname and refreshes that view.
 * ButtonActionStartGame hides the panels, and MoveToPlayScene loads ScenePlayGame only when a
 * nickname is stored.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class csMainGameController : MonoBehaviour {

	public csPopupController mPopupController;

	public Animator 	mCouponButtonAnim;
	public Animator 	mEventButtonAnim;
	public Animator 	mConfirmButtonAnim;
	public Animator 	mStartGameButtonAnim;
	public UIInput 		mCurrentInput ;
	public GameObject 	mNewUserBase;
	public GameObject 	mSavedUserBase;
	public UILabel 		mLabelSavedUser;

	public Animator 	mMainAnimator;

	public BoxCollider 	mMainButtonCollider;

	private bool 		mIsButtonPressed = false;

	public UITexture	mTitleSprite;
	public UITexture	mTitleBackgroundSprite;

	// Use this for initialization
	void Start () 
	{
		InitTitleImage();
		csSoundDelegater.PlayEffect( "Snd_Main_StartSound",  0 );
		Invoke( "PlaySoundDefaultSwing", 2.5f );
		// The swings land near 2.5, 2.67, 2.83 and 3.0 seconds and the bounce near 3.33 seconds.
		// Invoke finds methods by name, so renaming them silently breaks these cues.
		Invoke( "PlaySoundDefaultSwing", 2.0f + (1.0f / 3) * 2 );
		Invoke( "PlaySoundDefaultSwing", 2.5f + (1.0f / 3) );
		Invoke( "PlaySoundDefaultSwing", 2.0f + (1.0f / 3) * 3 );
		Invoke( "PlaySoundDefaultBounce", 2.0f + (1.0f / 3) * 4 );
		Invoke( "PlayBGM",  4f );


		// Return values are discarded; only the instance accessors are called here.
		csSolrofenInAppManager.GetInstance();
		csMovieAdController.GetInstance();
		Debug.Log( name + "start!!!" ); 

		SettingVolumeDefault();
		TryToGoogleLogin();
	}
	
	public void SettingVolumeDefault()
	{
	}

	public void PlayBGM()
	{
		csSoundDelegater.PlayEffect( "InGameBGM_Main", 0 );
	}

	public void ShowStartGameInfo()
	{
		// Reached by Invoke after ButtonActionStartToTouch and from ButtonActionConfirmDone; it
		// does nothing until the touch flag is set.
		if( mIsButtonPressed == false )
		{
			return;
		}

		mCouponButtonAnim.gameObject.SetActive( true );
		mEventButtonAnim.gameObject.SetActive( true );

		string _mmPlayerName = csStringUtill.GetPlayerNickName();

		if( _mmPlayerName == string.Empty )
		{
			//처음 플레이한 사람이면, 강제로 Name 입력하게 한다.
			mNewUserBase.SetActive(true);
			mSavedUserBase.SetActive(false);
		}
		else
		{
			mNewUserBase.SetActive(false);
			mSavedUserBase.SetActive(true);

			string _mmResourceText 	= LO.String("LO_1");

			// Any [VALUE] placeholder in LO_1 is replaced by the nickname.
			_mmResourceText	= _mmResourceText.Replace("[VALUE]" , _mmPlayerName );

			mLabelSavedUser.text = _mmResourceText;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			ExitProgram();
		}
	}

	public void TryToGoogleLogin()
	{
	}

	public void ExitProgram()
	{
		BC21ADLib.ReqADEnd();
	}

	public void ButtonActionCoupon()
	{
		mCouponButtonAnim.SetTrigger("bounce");
		csSoundDelegater.PlayEffect( "Snd_Button_Default_New",  0 );
    }

	public void ButtonActionEvent()
	{
		mEventButtonAnim.SetTrigger("bounce");
		csSoundDelegater.PlayEffect( "Snd_Button_Default_New",  0 );
	}

	public void ButtonActionConfirmDone()
	{
		mConfirmButtonAnim.SetTrigger("bounce");
		csSoundDelegater.PlayEffect( "Snd_Button_Default_New",  0 );

		string _mmNickName = mCurrentInput.value;

		// An empty input keeps whatever nickname was stored, so a user without one sees the entry
		// panel again.
		if( _mmNickName != string.Empty )
		{
			csStringUtill.SetPlayerNickName( _mmNickName );
		}

		ShowStartGameInfo();
	}

	public static csMainGameController GetMainGameController()
	{
		// Needs a GameObject named MainController; if none exists, Find returns null and
		// GetComponent throws.
		GameObject mObject	= GameObject.Find("MainController");
		return mObject.GetComponent<csMainGameController>();
	}

	public void ButtonActionStartGame()
	{
		mStartGameButtonAnim.SetTrigger("bounce");

		mNewUserBase.SetActive(false);
		mSavedUserBase.SetActive(false);

		mCouponButtonAnim.gameObject.SetActive( false );
		mEventButtonAnim.gameObject.SetActive( false );


		mMainAnimator.SetTrigger("gamestart");
		// The delay is 2/3 second, about 0.67 s.
		Invoke("MoveToPlayScene", 2 * (1.0f / 3));

		BC21ADLib.HideADIcon();

		csSoundDelegater.PlayEffect( "Snd_StartGame",  0 );
	}

	public void MoveToPlayScene()
	{
		string _mmPlayerName = csStringUtill.GetPlayerNickName();
		// Without a stored nickname the scene is not loaded, and the title stays with its panels
		// hidden.
		if( _mmPlayerName != string.Empty )
		{
        	SceneManager.LoadScene("ScenePlayGame");
		}
	}

	//Swing_Action이 끝나고나서 동작함.
	public void ButtonActionStartToTouch()
	{
		mIsButtonPressed = true;
		mMainAnimator.SetTrigger("begin");
		// Disabling the collider keeps the main button from being touched again.
		mMainButtonCollider.enabled = false;

		Invoke("ShowStartGameInfo", 1);

		csSoundDelegater.PlayEffect( "Snd_Button_Default_New",  0 );
	}

	public void StartMainGame()
	{
	}

	//애니메이션 삽입
	public void PlaySoundDefaultSwing()
	{
		csSoundDelegater.PlayEffect( "Snd_Swing_Wind", 0 );
	}
	
	//애니메이션 삽입
	public void PlaySoundDefaultBounce()
	{
		csSoundDelegater.PlayEffect( "Snd_Main_Bounce", 0 );
	}


	public void InitTitleImage()
	{
		int mmLanguageIndex	= LO.GetLanguageIndex();

		// Index 0 and any index outside 1 to 5 fall back to the EN image.
		string _mmResPath = "Main_Tilte_EN";

		//0:EN-대문자형, 1:KR, 2: EN-소문자형, 3:JP, 4:CN_HANT, 5:CN_HANS, 
        if(mmLanguageIndex == 1)
        {
            //KR
            _mmResPath = "Main_Tilte_KR";
        }
        else if(mmLanguageIndex == 2)
        {
            //EN
            _mmResPath = "Main_Tilte_EN";
        }
        else if(mmLanguageIndex == 3)
        {
            //JP
            _mmResPath = "Main_Tilte_JP";
        }
        else if(mmLanguageIndex == 4)
        {
            //CN
            _mmResPath = "Main_Tilte_TW";
        }
        else if(mmLanguageIndex == 5)
        {
            //CN
            _mmResPath = "Main_Tilte_CH";
        }
        else
        {
            //EN
            _mmResPath = "Main_Tilte_EN";
        }

		// For index 3 this loads Images/Textures/Main_Tilte_JP and Main_Tilte_JP_Shiny;
		// Resources.Load returns null when no texture exists at a path.
		Texture2D mmTitleTexture 	= Resources.Load<Texture2D>("Images/Textures/" + _mmResPath);

		Texture2D mmTitleBackgroundTexture 	= Resources.Load<Texture2D>("Images/Textures/" + _mmResPath + "_Shiny");

		mTitleSprite.mainTexture 			= mmTitleTexture;
		mTitleBackgroundSprite.mainTexture 	= mmTitleBackgroundTexture;
	}
}
