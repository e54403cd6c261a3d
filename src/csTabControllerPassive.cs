using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Passive skill tab: shows each passive's level and next-upgrade price, and enables purchase only
/// if both balances cover the price.
/// </summary>
public class csTabControllerPassive : csEventListener
{
	public static csTabControllerPassive instance;

	public List<GameObject> mPassiveItemContainer = new List<GameObject>();

	private void Awake()
	{
		if (csTabControllerPassive.instance == null)
		{
			csTabControllerPassive.instance = this;
		}
	}

	private void Start()
	{
		
	}

	private void Update()
	{
	}

	public override void Listener( string _tag , Dictionary< string , string > _info = null )
	{
		base.Listener( _tag , _info ) ;
		if( _tag == "REFRESH_STATE" )
		{
			this.RefreshState() ;
		}
	}

	private Sprite GetPriceTypeIcon( string _spriteName )
	{
		return Resources.Load( "Images/CashIcons/" + _spriteName , typeof( Sprite ) ) as Sprite ;
	}

	/// <summary>
	/// Row i reads passive i and its next-level data, so both lists need at least as many entries
	/// as there are rows.
	/// </summary>
	public void RefreshState()
	{
		BigInteger mCharacterGem = csCharacterController.instance.mCharacterGem ;
		BigInteger mCharacterGold = csCharacterController.instance.mCharacterGold ;
		for( int i = 0 ; i < this.mPassiveItemContainer.Count ; i++ )
		{
			Dictionary< string , string > dictionary = csCharacterController.instance.mCharacterPassive[i] ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillName.text = LO.String(dictionary["skillName"]) ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillAttack.text = "x" + dictionary["skillAtt"] + "%" ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillAttackPer.text = dictionary["skillPer"] + "%" ;
			Dictionary< string , string > dictionary2 = csCharacterController.instance.mCharacterPassiveNext[i] ;
			string text = dictionary2["sumPriceType"] ;
			BigInteger bigInteger = new BigInteger( dictionary2["sumPriceGold"], 10 ) ;
			BigInteger bigInteger2 = new BigInteger( dictionary2["sumPriceGem"], 10 ) ;
			// "GoldGem" uses the two-price button. Any other type uses the single button, which
			// shows the gold icon for "Gold" and the gem icon otherwise.
			if( text == "GoldGem" )
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeGem.text = csStringNumberConverter.ConvertStringToAlphabet( bigInteger2 , 2 ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeGold.text = csStringNumberConverter.ConvertStringToAlphabet( bigInteger , 2 ) ;
				// Both prices are checked even for single-currency types, so a price of 0 in the
				// unused currency always passes.
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.interactable = ( mCharacterGold >= bigInteger && mCharacterGem >= bigInteger2 ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeInfo.text = LO.String("LO_KEY_50") + " " + dictionary2["skillAtt"] + "%" ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.gameObject.SetActive( false ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.gameObject.SetActive( true ) ;
			}
			else
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceTypeImage.sprite = ( (!( text == "Gold" )) ? this.GetPriceTypeIcon( "p0_gem" ) : this.GetPriceTypeIcon( "p0_gold" ) ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceInfo.text = LO.String("LO_KEY_50") + " " + dictionary2["skillAtt"] + "%" ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPricePoint.text = csStringNumberConverter.ConvertStringToAlphabet( ((!( text == "Gold" )) ? bigInteger2 : bigInteger ) , 2 ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.interactable = ( mCharacterGold >= bigInteger && mCharacterGem >= bigInteger2 ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.gameObject.SetActive( true ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.gameObject.SetActive( false ) ;
			}
			// Level 100 disables mPriceButton and mPriceButton2, the one used for GoldGem prices.
			int num = 100 ;
			if( csCharacterController.instance.mCharacterPassiveLevel[i] == num )
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.interactable = false ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.interactable = false ;
			}
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillLevel.text = "Lv." + csCharacterController.instance.mCharacterPassiveLevel[i].ToString() ;
		}
	}
}
