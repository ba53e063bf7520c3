/*
 * String constants for Google Play Games achievement and leaderboard IDs, so other code can refer
 * to them by name.
 */
using Com.Google.Android.Gms.Games;
using EasyMobile;
using Com.Google.Android.Gms.Games.Stats;

using Com.Google.Android.Gms.Common.Api;

using UnityEngine;
using UnityEngine.SceneManagement;


public static class BMGPS
{
    public const string
    achievement_first_play = "ACHIEVEMENT_FIRST_PLAY_ID";
}

public static class EM_GPGSIds
{
    public const string leaderboard_city = "LEADERBOARD_CITY_ID";
    public const string leaderboard_social = "LEADERBOARD_SOCIAL_ID";
    public const string achievement_welcome = "ACHIEVEMENT_WELCOME_ID";
    public const string leaderboard_global = "LEADERBOARD_GLOBAL_ID";
    public const string leaderboard_country = "LEADERBOARD_COUNTRY_ID";
}
