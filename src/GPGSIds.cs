/*
 * Holds two achievement identifier strings as compile-time constants.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public static class GPGSIds
{
    public const string achievement_2 = "ACHIEVEMENT_ID_2";
    public const string achievement = "ACHIEVEMENT_ID_1";
}
