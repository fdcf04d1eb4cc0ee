/*
 * Wraps Unity's Social API with Google Play Games behind it. Start enables debug logging and
 * activates the platform, and Login authenticates and logs the user's details before passing the
 * result on. The store and page helpers open external URLs.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;


public class SocialPlatform : MonoBehaviour {
	// Use this for initialization
	void Start () {
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
	}
	
	public static void Login(System.Action<bool> onLogin){
		Social.localUser.Authenticate((bool success) => {
			
			if (success) {
				Debug.Log("Authentication successful");
				string userInfo = "Username: " + Social.localUser.userName + 
					"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;
				Debug.Log(userInfo);
			}
			else{
				Debug.Log("Authentication failed");
			}
			onLogin(success);
		});
	}
	
	/// <summary>
	/// Authenticate answers through a callback, so the score is reported and the leaderboard shown
	/// once it has answered.
	/// </summary>
	public static void OpenLeaderboard(int score, string leaderboardID){
		// The callback runs whatever the login result, so the leaderboard UI is requested either
		// way; ReportScore itself skips users who are not signed in.
		Login ((bool success) => {
			ReportScore (score, leaderboardID);
			Social.ShowLeaderboardUI ();
		});
	}	
	public static void OpenAppInStore(){
		Application.OpenURL ("market://details?id=" + LMConfig.appid);
	}
	
	public static void OpenPublisherPageInStore(){
		Application.OpenURL ("market://search?q=pub:IxreVex");
	}
	
	public static void OpenPublisherPageInFacebook(){
		Application.OpenURL ("fb://profile/000000000000000");
	}
	
	public static void ReportScore(int score,string leaderboardID){
		// Users who are not signed in are skipped silently, and the report result is only logged.
		if (Social.localUser.authenticated) {
			Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
			Social.ReportScore(score, leaderboardID, success => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
		}
	}
}
