/*
 * Hands out one shared component, creating its own GameObject on the first request.
 */
using UnityEngine;

public class csMovieAdController : MonoBehaviour
{
	public static csMovieAdController _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csMovieAdController GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "MovieAdController" );
			// Awake runs within AddComponent, keeping the object across scene loads.
			_instance = tmpGameObject.AddComponent<csMovieAdController>();
		}

		return _instance;
	}
}
