using UnityEngine;

/// <summary>
/// Singleton through which every saved value of the game is read and written; values live in
/// PlayerPrefs.
/// </summary>
public class csPlayerSecure : MonoBehaviour
{
	public static csPlayerSecure _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csPlayerSecure GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "PlayerSecure" );
			_instance = tmpGameObject.AddComponent<csPlayerSecure>();
		}

		return _instance;
	}

	/// <summary>
	/// An unset key reads as the empty string.
	/// </summary>
	public string GetString( string _key )
	{
		return PlayerPrefs.GetString( _key, string.Empty );
	}

	public void SetString( string _key, string _value )
	{
		PlayerPrefs.SetString( _key, _value );
		PlayerPrefs.Save();
	}
}
