using UnityEngine;
using Spine;

public class csGoldBirdController : csEventListener {

	public static csGoldBirdController instance;
	public Animator mBirdAnimator;
	public Spine.Unity.SkeletonAnimation mBirdAnimation;

	private float mBirdDurationMakeTime = 2 * 60; //120초
	
	private float mBirdFlyTime = 5.0f;
	private void Awake()
	{
		if( instance == null )
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// The first check runs immediately at start, then once every 120 seconds after that.
		InvokeRepeating ( "InitAndShow", 0.0f, mBirdDurationMakeTime );
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	//새가 등장할지 안할지 확인해본다.
	public void InitAndShow()
	{
		// Random.Range on ints excludes the upper bound, so this gives 1 or 2.
		int checkValue = UnityEngine.Random.Range( 1, 3 );
		
		//child Rule 컨텐츠 완료 전까지 개알 아이템 등장 시키지 않는다
		checkValue = 1;
		if( checkValue == 1 )
		{
			ShowBird();
			
			//5초동안 날라가는 새의 OuterSplash Tag 등장 처리를 위해엄.
			Invoke( "HideBird", mBirdFlyTime );
		}
		else
		{
			HideBird();
		}
	}

	public void TouchBird()
	{
		// Both the Animator and the Spine skeleton are doubled to 2.0 so that the two stay in
		// sync; ShowBird sets both back to 1.0.
		mBirdAnimator.speed 	= 2.0f;
		mBirdAnimation.timeScale 	= 2.0f;
		AudioController.Play( "Touch_Bird" );

		SetReward();
	}

	public void SetReward()
	{
		//Soft Egg
		int rewardType 		= ( UnityEngine.Random.Range(1, 101) < 5 ? 2 : 1);

		BigInteger rewardPoint 	= UnityEngine.Random.Range(1, 6) ;

		if( rewardType == 1 )
		{
			BigInteger mGetPoint	= csCarController.instance.mCarRewardPoint;
			
			// The car reward is scaled by 0.8 to 1.4 in whole percents, in BigInteger so that no
			// reward overflows. For example, 10 gives 8 to 13.
			rewardPoint 	= mGetPoint * (int)( UnityEngine.Random.Range( 0.8f, 1.4f ) * 100 ) / 100;

			// Type 1 rewards below 4 are raised to 5. A result of exactly 4 is kept.
			if( rewardPoint < 4 )
			{
				rewardPoint 	= 5;	
			}
		}

		csCharacterController.instance.TryShowRewardLabelPoint( rewardPoint, rewardType);
		csCharacterController.instance.SetPoint( rewardType, rewardPoint);
	}

	//Bird 보여준다.
	public void ShowBird()
	{
		AudioController.Play("ShowBird");
		mBirdAnimator.speed 	= 1.0f;
		mBirdAnimation.timeScale 	= 1.0f;

		mBirdAnimator.gameObject.SetActive( true );
	}
	
	//Bird 숨긴다.
	public void HideBird()
	{		
		mBirdAnimator.gameObject.SetActive( false );
	}

}
