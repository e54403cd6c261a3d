/*
 * Hands out one shared component, built on the first call and kept across scene loads.
 */
using UnityEngine;

public class csSolrofenInAppManager : MonoBehaviour
{
	public static csSolrofenInAppManager _instance;

	private void Awake()
	{
		// Without this, a scene change would destroy the object.
		DontDestroyOnLoad( gameObject );
	}

	public static csSolrofenInAppManager GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "SolrofenInAppManager" );
			_instance = tmpGameObject.AddComponent<csSolrofenInAppManager>();
		}

		return _instance;
	}
}
