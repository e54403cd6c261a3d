/*
 * Shows gold, gems and two counters from csCharacterController on REFRESH_STATE. It also keeps the
 * upgrade quantity toggle, 1 or 10, saved under SkillNextLevelPoint. Start restores the saved
 * toggle, and ChangeUpgradeLevelPoint flips it, saves it and applies it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabFirstBar : csEventListener
{
	public static csTabFirstBar instance ;

    public csCharacterController mCharacterController;

    public csInGameBottomToggleController mToggleController;

    public Text mGold;

    public Text mGem;

    public Text mPackagePopupGold;

    public Text mPackagePopupGem;

    public Text mNextLevelText;

    public Text mBasicAttackCountText;

    public Text mCarFinishCountText;

    public Text mTopGoldText;

    /// <summary>
    /// Upgrade quantity, 1 or 10; any other value is displayed and flipped as if it were 10.
    /// </summary>
    public int mNextLevelPoint = 1;

	private void Awake()
	{
		if( csTabFirstBar.instance == null )
		{
			csTabFirstBar.instance = this ;
		}
	}

    private void Start()
    {
		// An empty saved value keeps the default of 1; a non-numeric one makes int.Parse throw.
		string savedPoint = csPlayerSecure.GetInstance().GetString( "SkillNextLevelPoint" ) ;
        if (!savedPoint.Equals(string.Empty))
        {
            this.mNextLevelPoint = int.Parse(savedPoint);
        }
        // Any value other than 1 is displayed as 10.
        this.mNextLevelText.text = "구매 x " + ((this.mNextLevelPoint != 1) ? 10 : 1).ToString();
    }

    private void Update()
    {
    }

    public void ClosePopup()
    {
        this.mToggleController.DisableToggle();
    }

    public void ChangeUpgradeLevelPoint()
    {
        // 1 becomes 10 and anything else becomes 1, so two calls return to the starting value.
        this.mNextLevelPoint = ((this.mNextLevelPoint != 1) ? 1 : 10);
        string text = (this.mNextLevelPoint != 1) ? "10" : "1";
        this.mNextLevelText.text = "구매 x " + text;
        csPlayerSecure.GetInstance().SetString("SkillNextLevelPoint", this.mNextLevelPoint.ToString());
        // Runs after the new value is saved, passing 0 and 1 to InitCharacterStat.
        csCharacterController.instance.InitCharacterStat(0, 1);
    }

	public override void Listener( string _tag , Dictionary< string , string > _info = null )
	{
		base.Listener( _tag , _info ) ;
		if( _tag == "REFRESH_STATE" )
		{
			this.RefreshState() ;
		}
	}

	public void RefreshState()
	{
		// Gold and gems are written both to the bar and to the package popup, so the two stay in
		// step. The top gold text uses CreateDigitString instead.
		this.mGold.text = csStringNumberConverter.ConvertStringToAlphabet( this.mCharacterController.mCharacterGold , 2 ) ;
		this.mGem.text = csStringNumberConverter.ConvertStringToAlphabet( this.mCharacterController.mCharacterGem , 2 ) ;
        this.mPackagePopupGold.text = csStringNumberConverter.ConvertStringToAlphabet(this.mCharacterController.mCharacterGold, 2);
        this.mPackagePopupGem.text = csStringNumberConverter.ConvertStringToAlphabet(this.mCharacterController.mCharacterGem, 2);
        this.mTopGoldText.text = csStringNumberConverter.CreateDigitString(this.mCharacterController.mCharacterGold);
		this.mBasicAttackCountText.text = csStringNumberConverter.ConvertStringToAlphabet(this.mCharacterController.mCharBasicAttactCount, 2);
		this.mCarFinishCountText.text = csStringNumberConverter.ConvertStringToAlphabet(this.mCharacterController.mCharCarFinishCount, 2);
	}
}
