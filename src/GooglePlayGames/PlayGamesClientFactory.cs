/*
 * Picks the Play Games client: a dummy one in the Unity editor, otherwise the Android client.
 */
using UnityEngine;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	internal class PlayGamesClientFactory
	{
		internal static IPlayGamesClient GetPlatformPlayGamesClient()
		{
			if (Application.isEditor)
			{
				return new DummyClient();
			}
		
			return new AndroidClient();
		}
	}
}
