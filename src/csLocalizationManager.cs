using UnityEngine;

public class csLocalizationManager : MonoBehaviour {
	public static csLocalizationManager _instance;
	/// <summary>
	/// Loads and instantiates the Korean text resource once, when the singleton is first built.
	/// </summary>
	private csLocalizationManager() {
		Object.Instantiate(Resources.Load("Texts/KO"));
	}
	
	public static csLocalizationManager GetInstance() {
		if (_instance == null) {
			_instance = new csLocalizationManager();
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
