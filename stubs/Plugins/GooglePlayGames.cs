// Stand-in for the Google Play Games plug-in: PlayGamesPlatform routes Social to the client that
// PlayGamesClientFactory picks. DummyClient stands in for the editor (sign-in fails); AndroidClient for
// Play services on the phone (a local player signs in a frame after asking, the best score per
// leaderboard is kept, and the leaderboard UI prints them).
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		bool IsAuthenticated();
		string GetUserId();
		string GetUserDisplayName();
		void SubmitScore(string leaderboardId, long score, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Play Games: no sign-in in the editor");
			callback(false);
		}

		public bool IsAuthenticated()
		{
			return false;
		}

		public string GetUserId()
		{
			return string.Empty;
		}

		public string GetUserDisplayName()
		{
			return string.Empty;
		}

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
		{
			callback(false);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games: no leaderboard in the editor");
		}
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
		private bool signedIn;
		private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in here never fails: the callback always gets true once SignIn runs on the next
			// frame, whereas the real Play services sign-in can answer false.
			new GameObject("PlayGamesSignIn").AddComponent<SignIn>().answer = () =>
			{
				signedIn = true;
				callback(true);
			};
		}

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		public string GetUserId()
		{
			return signedIn ? "local" : string.Empty;
		}

		public string GetUserDisplayName()
		{
			return signedIn ? "Player" : string.Empty;
		}

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
		{
			// These scores live only in memory and are lost when the process ends, whereas the
			// real client sends them to the Play Games servers.
			if (signedIn && (!bestScores.TryGetValue(leaderboardId, out long best) || score > best))
			{
				bestScores[leaderboardId] = score;
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> board in bestScores)
			{
				Debug.Log("Leaderboard " + board.Key + ": " + GetUserDisplayName() + " " + board.Value);
			}
		}
	}
}

namespace GooglePlayGames
{
	// Runs a sign-in's answer in the frame after it was asked for, as the service answers later.
	public class SignIn : MonoBehaviour
	{
		public Action answer;

		void Update()
		{
			answer();
			Destroy(gameObject);
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		private readonly IPlayGamesClient client;

		private PlayGamesPlatform(IPlayGamesClient client)
		{
			this.client = client;
			localUser = new PlayGamesLocalUser(client);
		}

		public ILocalUser localUser { get; }

		public static void Activate()
		{
			if (DebugLogEnabled)
			{
				Debug.Log("Activating Play Games " + PluginVersion.VersionString);
			}
			Social.Active = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient());
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			client.SubmitScore(board, score, callback);
		}

		public void ShowLeaderboardUI()
		{
			client.ShowLeaderboardUI();
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		private readonly IPlayGamesClient client;

		public PlayGamesLocalUser(IPlayGamesClient client)
		{
			this.client = client;
		}

		public string userName => client.GetUserDisplayName();

		public string id => client.GetUserId();

		public bool underage => false;

		public bool authenticated => client.IsAuthenticated();

		public void Authenticate(Action<bool> callback)
		{
			client.Authenticate(callback);
		}
	}
}
