/// <summary>
/// Holds string constants in touch, level and stage series, each numbered 1 to 10, plus three
/// leader_ entries; every value is PLAY_GAMES_ID_ followed by the member's own name.
/// </summary>
public static class SolrofenGoogleService
{
    /// <summary>
    /// Being const, each value is inlined into callers at compile time.
    /// </summary>
    public const string touch_1 = "PLAY_GAMES_ID_touch_1";
    public const string touch_2 = "PLAY_GAMES_ID_touch_2";
    public const string touch_3 = "PLAY_GAMES_ID_touch_3";
    public const string touch_4 = "PLAY_GAMES_ID_touch_4";
    public const string touch_5 = "PLAY_GAMES_ID_touch_5";
    public const string touch_6 = "PLAY_GAMES_ID_touch_6";
    public const string touch_7 = "PLAY_GAMES_ID_touch_7";
    public const string touch_8 = "PLAY_GAMES_ID_touch_8";
    public const string touch_9 = "PLAY_GAMES_ID_touch_9";
    public const string level_1 = "PLAY_GAMES_ID_level_1";
    public const string level_2 = "PLAY_GAMES_ID_level_2";
    public const string level_3 = "PLAY_GAMES_ID_level_3";
    /// <summary>
    /// leader_stage, leader_touch and leader_lev are interleaved with the numbered series;
    /// declaration order has no effect, since each is an independent constant.
    /// </summary>
    public const string leader_stage = "PLAY_GAMES_ID_leader_stage";
    public const string stage_8 = "PLAY_GAMES_ID_stage_8";
    /// <summary>
    /// touch_10, level_10 and stage_10 sit apart from the rest of their series, so look members up
    /// by name and not by position.
    /// </summary>
    public const string touch_10 = "PLAY_GAMES_ID_touch_10";
    public const string stage_10 = "PLAY_GAMES_ID_stage_10";
    public const string leader_touch = "PLAY_GAMES_ID_leader_touch";
    public const string leader_lev = "PLAY_GAMES_ID_leader_lev";
    public const string stage_1 = "PLAY_GAMES_ID_stage_1";
    public const string stage_2 = "PLAY_GAMES_ID_stage_2";
    public const string stage_3 = "PLAY_GAMES_ID_stage_3";
    public const string stage_4 = "PLAY_GAMES_ID_stage_4";
    public const string stage_5 = "PLAY_GAMES_ID_stage_5";
    public const string stage_6 = "PLAY_GAMES_ID_stage_6";
    public const string level_4 = "PLAY_GAMES_ID_level_4";
    public const string level_5 = "PLAY_GAMES_ID_level_5";
    public const string level_6 = "PLAY_GAMES_ID_level_6";
    public const string level_7 = "PLAY_GAMES_ID_level_7";
    public const string level_8 = "PLAY_GAMES_ID_level_8";
    public const string level_9 = "PLAY_GAMES_ID_level_9";
    public const string stage_7 = "PLAY_GAMES_ID_stage_7";
    public const string level_10 = "PLAY_GAMES_ID_level_10";
    public const string stage_9 = "PLAY_GAMES_ID_stage_9";
}
