/*
 * Looks up localized text by key through csLocalizationManager, and maps the device's system
 * language to a numeric language index.
 */
using UnityEngine;

public static class LO
{
	public static string String( string _key )
	{
		return csLocalizationManager.GetInstance().GetCurrentKorean( _key );
	}

	/// <summary>
	/// 0:EN, 1:KR, 3:JP, 4:CN_HANT, 5:CN_HANS, as csMainGameController reads them.
	/// </summary>
	public static int GetLanguageIndex()
	{
		switch( Application.systemLanguage )
		{
		case SystemLanguage.Korean:
			return 1;
		case SystemLanguage.Japanese:
			return 3;
		case SystemLanguage.ChineseTraditional:
			return 4;
		case SystemLanguage.ChineseSimplified:
		// Plain Chinese counts as simplified (5); no language yields 2, and any language not
		// listed here falls to 0.
		case SystemLanguage.Chinese:
			return 5;
		default:
			return 0;
		}
	}
}
