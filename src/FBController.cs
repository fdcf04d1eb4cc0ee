/*
 * Posts one feed story through the Facebook SDK. PostStatus stores the callback, message, link
 * name and store link, then initialises the SDK once per app run through a static flag or goes
 * straight to publishing. The posted flag blocks further posts until ResetPostedFB is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBController : MonoBehaviour {
	private Dictionary<string, string> param; 
	private Facebook.FacebookDelegate callback;
	private static bool isInit = false;
	private bool isPosted;
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		isPosted = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public bool isPostedFB(){
		return isPosted;
	}
	
	public void ResetPostedFB(){
		isPosted = false;
	}
	
	public void PostStatus(string nameLink, string message, Facebook.FacebookDelegate callback)
	{
		Debug.Log ("PostStatus");
		this.callback = callback;
		param = new Dictionary<string, string>(); 
		param.Add("message", message);
		param.Add("nameLink", nameLink);
		param.Add("link", "https://play.google.com/store/apps/details?id=" + LMConfig.appid);
		if (!isInit) {
			FB.Init(SetInit, OnHideUnity, null);
			isInit = true;
		} else {
			SetInit();
		}
	}

	private void SetInit()
	{
		Debug.Log ("SetInit");
		PublishStory ();
	}

	private void OnHideUnity(bool isGameShown)
	{
		FbDebug.Log("OnHideUnity");
		// Pauses game time while the Facebook UI hides the game and resumes it when the game is
		// shown again.
		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	private void LoginCallback(FBResult result)
	{
		FbDebug.Log("LoginCallback");
		if (FB.IsLoggedIn)
			PublishStory ();
		else
			Debug.Log ("UNITY Login Error : " + result.Error);
	}
	
	void PublishStory()
	{
		FbDebug.Log("Logged in. ID: " + FB.UserId);
		if (!isPosted) {
			// Only the link, link name and description slots are filled, and the caller's callback
			// receives the feed result.
			FB.Feed( string.Empty, param ["link"], param ["nameLink"],string.Empty ,
			        param ["message"],  string.Empty,  string.Empty,string.Empty,string.Empty, string.Empty, null,
			        this.callback);
			isPosted = true;
		}
	}
}
