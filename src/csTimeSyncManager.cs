using System;
using UnityEngine;

/// <summary>
/// Singleton keeping today's date under CURRENT_DAY_STRING, the day the offer-wall rewards are
/// counted against.
/// </summary>
public class csTimeSyncManager : MonoBehaviour
{
	public static csTimeSyncManager _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csTimeSyncManager GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "TimeSyncManager" );
			_instance = tmpGameObject.AddComponent<csTimeSyncManager>();
		}

		return _instance;
	}

	/// <summary>
	/// Stores the device's date as yyyyMMdd under CURRENT_DAY_STRING; _isForce is not read.
	/// </summary>
	public void CheckServerTime( bool _isForce )
	{
		csPlayerSecure.GetInstance().SetString( "CURRENT_DAY_STRING", DateTime.Now.ToString( "yyyyMMdd" ) );
	}
}
