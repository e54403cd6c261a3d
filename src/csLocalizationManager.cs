using UnityEngine;

public class csLocalizationManager : MonoBehaviour {
	public static csLocalizationManager _instance;
	/// <summary>
	/// Loads the Korean text resource into Localization once, when the singleton is first built;
	/// the object is kept across scene loads.
	/// </summary>
	void Awake() {
		DontDestroyOnLoad(gameObject);
		Localization.Load((TextAsset)Object.Instantiate(Resources.Load("Texts/KO")));
	}
	
	public static csLocalizationManager GetInstance() {
		if (_instance == null) {
			_instance = new GameObject("LocalizationManager").AddComponent<csLocalizationManager>();
		}
		return _instance;
	}
	
	/// <summary>
	/// Returns whatever Localization holds for the key.
	/// </summary>
	public string GetCurrentKorean(string _key) {
		return Localization.Get(_key);
	}
}
