/*
 * Creates one manager component on a new GameObject the first time GetInstance is called, then
 * keeps returning it.
 */
using UnityEngine;

public class csSolrofenFacebookManager : MonoBehaviour {

	
	public static csSolrofenFacebookManager _instance;
	public static csSolrofenFacebookManager GetInstance() {
		if( _instance == null) {
			_instance = new GameObject("SolrofenFacebookManager").AddComponent<csSolrofenFacebookManager>();
		}
		
		return _instance;
	}			
	
	// Update is called once per frame
	void Update () {
		
	}
}
