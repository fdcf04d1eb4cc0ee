// Stand-in for the Facebook SDK for Unity (FB, FBResult, FbDebug, Facebook.FacebookDelegate): there is
// no Facebook here. Feed stands in for the share dialog: it hides the game, prints the post, shows the
// game again and answers with a result without error. Nobody is logged in.
using System;
using UnityEngine;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	// The stand-in's dialog never fails.
	public string Error => null;
}

public static class FB
{
	private static Action<bool> hideUnity;

	public static bool IsLoggedIn => false;

	public static string UserId => string.Empty;

	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
	{
		hideUnity = onHideUnity;
		onInitComplete();
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, object properties, Facebook.FacebookDelegate callback)
	{
		hideUnity(false);
		Debug.Log("Facebook post: " + linkName + " <" + link + "> " + linkDescription);
		hideUnity(true);
		callback?.Invoke(new FBResult());
	}
}

public static class FbDebug
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
