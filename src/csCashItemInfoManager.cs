/*
 * Keeps the player's gold, honor and gem totals as decimal strings in csPlayerSecure, one key per
 * currency. Reads strip any "Cash_" prefix, parse the rest as a base-10 BigInteger and keep
 * results at zero or above. An empty stored value reads as zero, becomes the starting total on
 * add, or makes a subtraction return null. The Cash methods map a CashStateType to its key, call
 * the key-based methods, then may refresh the top currency display.
 */
using System;
using UnityEngine;

public class csCashItemInfoManager : MonoBehaviour
{
	public enum CashStateType
	{
		CashStateType_GOLD,         
		CashStateType_HONOR,        
		CashStateType_GEM,          
	}

	/// <summary>
	/// Only GetInstance assigns this; the object it builds survives scene loads through Awake.
	/// </summary>
	public static csCashItemInfoManager _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	/// <summary>
	/// On first call, creates a GameObject with this component, caches the component and runs
	/// CustomInit; later calls return the cached component.
	/// </summary>
	public static csCashItemInfoManager GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "CashItemInfoManager" );
			tmpGameObject.AddComponent<csCashItemInfoManager>();
			
			_instance = tmpGameObject.GetComponent<csCashItemInfoManager>();
			_instance.CustomInit();
		}
		
		return _instance;
	}
	
	public void CustomInit()
	{
	}

	/// <summary>
	/// An empty value yields 0 without writing; a negative stored value is returned as 0 and also
	/// overwritten with "0".
	/// </summary>
	public BigInteger GetItemCount( string _key )
	{
		string tmpCount = csPlayerSecure.GetInstance().GetString( _key );
		tmpCount = tmpCount.Replace( "Cash_", string.Empty );

		if( tmpCount == string.Empty )
		{
			tmpCount = "0";
		}
		BigInteger tmpReturnCount = new BigInteger( tmpCount , 10);

		if( tmpReturnCount < 0)
		{
			tmpReturnCount = 0;

			SetItemCount( _key, 0 );
		}

		return tmpReturnCount;
	}
	
	/// <summary>
	/// Writes the plain decimal string, with no "Cash_" prefix, and triggers no refresh.
	/// </summary>
	public void SetItemCount( string _key, BigInteger _count )
	{
		csPlayerSecure.GetInstance().SetString( _key, _count.ToString() );
	}

	public BigInteger AddItemCount( string _key, BigInteger _count )
	{
		string tmpCount = csPlayerSecure.GetInstance().GetString( _key );
		tmpCount = tmpCount.Replace( "Cash_", string.Empty );
		// With nothing stored, _count is saved and returned as given, without the zero clamp
		// below.
		if( tmpCount == string.Empty )
		{
			csPlayerSecure.GetInstance().SetString( _key, _count.ToString() );
			CheckRefreshEvent( _key );

			return _count;
		}
		BigInteger tmpReturnCount = new BigInteger( tmpCount , 10);

		tmpReturnCount = tmpReturnCount + _count;
		// Clamps at zero: stored "Cash_150" plus -200 gives -50, so "0" is stored and returned.
		if(tmpReturnCount < 0)
		{
			tmpReturnCount = 0;
		}

		csPlayerSecure.GetInstance().SetString( _key, tmpReturnCount.ToString() );
		CheckRefreshEvent (_key);
		return tmpReturnCount;
	}

	public BigInteger SubItemCount( string _key, BigInteger _count )
	{
		string tmpCount = csPlayerSecure.GetInstance().GetString( _key );
		tmpCount = tmpCount.Replace( "Cash_", string.Empty );

		// Writes nothing when the key has no stored value.
		if( tmpCount == string.Empty )
		{
			return null;
		}
		BigInteger tmpReturnCount = new BigInteger( tmpCount , 10);
		// Stored "100" minus 30 stores and returns 70; a result below zero stores 0 instead.
		tmpReturnCount = tmpReturnCount - _count;
		
		if(tmpReturnCount < 0)
		{
			tmpReturnCount = 0;
		}
		csPlayerSecure.GetInstance().SetString( _key, tmpReturnCount.ToString() );

		CheckRefreshEvent( _key );
		
		return tmpReturnCount;
	}

	public void CheckRefreshEvent ( string _type )
	{
	}

	public void AddItemCountCash( CashStateType _cashType, BigInteger _itemCount, bool _isPlayScene = true )
	{
		string tmpKey = string.Empty;
		if (_cashType == CashStateType.CashStateType_GOLD) 
		{
			// Only gold plays a pickup sound, and it plays before the amount is added.
			csSoundDelegater.PlayEffect( "Snd_GetTheCoin", 0.0f );
			tmpKey = "CURRENT_PLAYER_GOLD";
		} 
		else if (_cashType == CashStateType.CashStateType_HONOR) 
		{
			tmpKey = "CURRENT_PLAYER_HONOR";
		} 
		else if (_cashType == CashStateType.CashStateType_GEM) 
		{
			tmpKey = "CURRENT_PLAYER_GEM";
		} 
		else 
		{
			return;
		}
		
		AddItemCount( tmpKey, _itemCount );
		
		// Passing false skips refreshing the top currency display.
		if (_isPlayScene == true) {
			csUpdateController.GetUpdateController().RefreshGameState( csUpdateController.UpdateType.UpdateType_TopCash );
		}
	}
	
	public void SubItemCountCash( CashStateType _cashType, BigInteger _itemCount, bool _isPlayScene = true )
	{
		string tmpKey = string.Empty;
		if (_cashType == CashStateType.CashStateType_GOLD) 
		{
			tmpKey = "CURRENT_PLAYER_GOLD";
			SubItemCount(tmpKey, _itemCount);
		} 
		else if (_cashType == CashStateType.CashStateType_HONOR) 
		{
			tmpKey = "CURRENT_PLAYER_HONOR";
			SubItemCount(tmpKey, _itemCount);
		} 
		else if (_cashType == CashStateType.CashStateType_GEM) 
		{
			tmpKey = "CURRENT_PLAYER_GEM";
			SubItemCount(tmpKey, _itemCount);
		}
		else 
		{
			// Unknown types change nothing and skip the refresh.
			return;
		}
		
		
		
		if (_isPlayScene == true) {
			csUpdateController.GetUpdateController().RefreshGameState( csUpdateController.UpdateType.UpdateType_TopCash );
		}
	}

	public BigInteger GetItemCountCash( CashStateType _cashType )
	{		
		string tmpKey = string.Empty;
		if (_cashType == CashStateType.CashStateType_GOLD) 
		{
			tmpKey = "CURRENT_PLAYER_GOLD";
		} 
		else if (_cashType == CashStateType.CashStateType_HONOR) 
		{
			tmpKey = "CURRENT_PLAYER_HONOR";
		} 
		else if (_cashType == CashStateType.CashStateType_GEM) 
		{
			tmpKey = "CURRENT_PLAYER_GEM";
		} 
		else 
		{
			// Types outside the three currencies read as 0.
			return 0;
		}
		
		BigInteger tmpCash = GetItemCount (tmpKey);
		
		return tmpCash;
	}
}
