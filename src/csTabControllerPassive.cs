/*
 * Redraws each passive-skill row from csCharacterController on REFRESH_STATE. A row shows the
 * current name, attack and percent, the next level's price and attack, and whether the upgrade can
 * be bought. Row i reads entry i of mCharacterPassive, mCharacterPassiveNext and
 * mCharacterPassiveLevel, so those must be at least as long as mPassiveItemContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class csTabControllerPassive : csEventListener
{
	/// <summary>
	/// Only the first instance to wake is stored.
	/// </summary>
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

	/// <summary>
	/// Loads a currency icon from Resources; the result is null if no sprite has that name.
	/// </summary>
	private Sprite GetPriceTypeIcon( string _spriteName )
	{
		return Resources.Load( "Images/CashIcons/" + _spriteName , typeof( Sprite ) ) as Sprite ;
	}

	public void RefreshState()
	{
		BigInteger mCharacterGem = csCharacterController.instance.mCharacterGem ;
		BigInteger mCharacterGold = csCharacterController.instance.mCharacterGold ;
		for( int i = 0 ; i < this.mPassiveItemContainer.Count ; i++ )
		{
			// The current level's data fills the labels; the next level's data, read below, fills
			// the price and preview.
			Dictionary< string , string > passive = csCharacterController.instance.mCharacterPassive[i] ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillName.text = LO.String(passive["skillName"]) ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillAttack.text = "x" + passive["skillAtt"] + "%" ;
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillAttackPer.text = passive["skillPer"] + "%" ;
			Dictionary< string , string > passiveNext = csCharacterController.instance.mCharacterPassiveNext[i] ;
			string priceType = passiveNext["sumPriceType"] ;
			// Both sums are parsed in base 10 whatever the price type, so every next-level entry
			// needs numeric sumPriceGold and sumPriceGem.
			BigInteger priceGold = new BigInteger( passiveNext["sumPriceGold"], 10 ) ;
			BigInteger priceGem = new BigInteger( passiveNext["sumPriceGem"], 10 ) ;
			// A GoldGem price shows the two-price button with both amounts. Any other type shows
			// the single-price button, whose icon is gold only for "Gold" and gem otherwise.
			if( priceType == "GoldGem" )
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeGem.text = csStringNumberConverter.ConvertStringToAlphabet( priceGem , 2 ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeGold.text = csStringNumberConverter.ConvertStringToAlphabet( priceGold , 2 ) ;
				// Enabled only when both balances reach their sums. Example: 1500 gold and 20 gems
				// against sums of 1000 and 20 enables it.
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.interactable = ( mCharacterGold >= priceGold && mCharacterGem >= priceGem ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceDoubleTypeInfo.text = LO.String("LO_KEY_50") + " " + passiveNext["skillAtt"] + "%" ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.gameObject.SetActive( false ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.gameObject.SetActive( true ) ;
			}
			else
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceTypeImage.sprite = ( (!( priceType == "Gold" )) ? this.GetPriceTypeIcon( "p0_gem" ) : this.GetPriceTypeIcon( "p0_gold" ) ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceInfo.text = LO.String("LO_KEY_50") + " " + passiveNext["skillAtt"] + "%" ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPricePoint.text = csStringNumberConverter.ConvertStringToAlphabet( ((!( priceType == "Gold" )) ? priceGem : priceGold ) , 2 ) ;
				// The single-price button also compares both balances with both sums, so the sum
				// of the currency not displayed must be covered as well.
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.interactable = ( mCharacterGold >= priceGold && mCharacterGem >= priceGem ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.gameObject.SetActive( true ) ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.gameObject.SetActive( false ) ;
			}
			// Level 100 disables mPriceButton and mPriceButton2, the one used for GoldGem prices.
			if( csCharacterController.instance.mCharacterPassiveLevel[i] == 100 )
			{
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton.interactable = false ;
				this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mPriceButton2.interactable = false ;
			}
			// The level label is written last, after the cap check, on every row.
			this.mPassiveItemContainer[i].GetComponent<csTabPassiveItem>().mSkillLevel.text = "Lv." + csCharacterController.instance.mCharacterPassiveLevel[i].ToString() ;
		}
	}
}
