/// <summary>
/// Five string constants, each the PLAY_GAMES_ID_ prefix followed by the member's own name, with no
/// state or logic.
/// </summary>
public static class GooglePlaySettingData
{
	public const string achievement_5 = "PLAY_GAMES_ID_achievement_5";
	public const string achievement_1 = "PLAY_GAMES_ID_achievement_1";
	public const string achievement_2 = "PLAY_GAMES_ID_achievement_2";
	public const string achievement_3 = "PLAY_GAMES_ID_achievement_3";
	public const string achievement_4 = "PLAY_GAMES_ID_achievement_4";
}
