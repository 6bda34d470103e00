/*
 * Holds one achievement ID string constant for Google Play Games.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;

public static class GPGSIds
{
	public const string achievement_test = "YOUR_ACHIEVEMENT_ID";
}
