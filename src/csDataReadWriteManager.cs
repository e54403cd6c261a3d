using UnityEngine;

/// <summary>
/// Singleton over the saved data as a whole.
/// </summary>
public class csDataReadWriteManager : MonoBehaviour
{
	public static csDataReadWriteManager _instance;

	private void Awake()
	{
		DontDestroyOnLoad( gameObject );
	}

	public static csDataReadWriteManager GetInstance()
	{
		if( _instance == null )
		{
			GameObject tmpGameObject = new GameObject( "DataReadWriteManager" );
			_instance = tmpGameObject.AddComponent<csDataReadWriteManager>();
		}

		return _instance;
	}

	/// <summary>
	/// Deletes every saved value, so the scene loaded next starts afresh.
	/// </summary>
	public void ClearAllDataReload()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}
