using UnityEngine;

/// <summary>
/// Singleton that tells the screens to redraw after the game state changed.
/// </summary>
public class csUpdateController : MonoBehaviour
{
	public enum UpdateType
	{
		UpdateType_TopCash,
	}

	public static csUpdateController _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csUpdateController GetUpdateController()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "UpdateController" );
			_instance = tmpGameObject.AddComponent<csUpdateController>();
		}

		return _instance;
	}

	/// <summary>
	/// Sends "REFRESH_STATE" to every active csEventListener: the top bar and the tabs.
	/// </summary>
	public void RefreshGameState( UpdateType _type )
	{
		foreach( csEventListener tmpListener in FindObjectsOfType<csEventListener>() )
		{
			tmpListener.Listener( "REFRESH_STATE" );
		}
	}
}
