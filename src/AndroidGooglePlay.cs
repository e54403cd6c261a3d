/*
 * Holds thirty achievement names and one leaderboard name as compile-time string constants, with
 * no state or logic. Each value is PLAY_GAMES_ID_ followed by the member's own name, so code that
 * needs one of these strings refers to the constant instead of typing the literal.
 */
using UnityEngine;

/// <summary>
/// Because every member is const, its value is copied into each calling assembly at compile time,
/// so changing a string means rebuilding the code that reads it, not only this class.
/// </summary>
public static class AndroidGooglePlay
{
    /// <summary>
    /// Several names differ only by a trailing underscore, such as achievement__20 and
    /// achievement__20_; they are separate constants with separate values.
    /// </summary>
    public const string achievement__50 = "PLAY_GAMES_ID_achievement__50";
    public const string achievement__60_ = "PLAY_GAMES_ID_achievement__60_";
    public const string achievement_3000_ = "PLAY_GAMES_ID_achievement_3000_";
    public const string achievement__500_ = "PLAY_GAMES_ID_achievement__500_";
    public const string achievement__100_ = "PLAY_GAMES_ID_achievement__100_";
    public const string achievement__90 = "PLAY_GAMES_ID_achievement__90";
    public const string achievement__20 = "PLAY_GAMES_ID_achievement__20";
    public const string achievement__200_ = "PLAY_GAMES_ID_achievement__200_";
    public const string achievement_3000000_ = "PLAY_GAMES_ID_achievement_3000000_";
    public const string achievement__99 = "PLAY_GAMES_ID_achievement__99";
    public const string achievement_60000_ = "PLAY_GAMES_ID_achievement_60000_";
    public const string achievement__250_ = "PLAY_GAMES_ID_achievement__250_";
    public const string achievement__60 = "PLAY_GAMES_ID_achievement__60";
    public const string achievement_10000_ = "PLAY_GAMES_ID_achievement_10000_";
    public const string achievement__40_ = "PLAY_GAMES_ID_achievement__40_";
    public const string achievement_5000_ = "PLAY_GAMES_ID_achievement_5000_";
    public const string achievement__30 = "PLAY_GAMES_ID_achievement__30";
    public const string achievement__300_ = "PLAY_GAMES_ID_achievement__300_";
    /// <summary>
    /// The single leaderboard entry follows the same prefix rule as the achievements.
    /// </summary>
    public const string leaderboard_ = "PLAY_GAMES_ID_leaderboard_";
    public const string achievement_300000_ = "PLAY_GAMES_ID_achievement_300000_";
    public const string achievement__70 = "PLAY_GAMES_ID_achievement__70";
    public const string achievement__80_ = "PLAY_GAMES_ID_achievement__80_";
    public const string achievement_30000_ = "PLAY_GAMES_ID_achievement_30000_";
    public const string achievement__40 = "PLAY_GAMES_ID_achievement__40";
    public const string achievement_1000_ = "PLAY_GAMES_ID_achievement_1000_";
    public const string achievement_1000000_ = "PLAY_GAMES_ID_achievement_1000000_";
    public const string achievement__20_ = "PLAY_GAMES_ID_achievement__20_";
    public const string achievement_100_ = "PLAY_GAMES_ID_achievement_100_";
    public const string achievement__80 = "PLAY_GAMES_ID_achievement__80";
    public const string achievement__10 = "PLAY_GAMES_ID_achievement__10";
    public const string achievement__150_ = "PLAY_GAMES_ID_achievement__150_";
}
