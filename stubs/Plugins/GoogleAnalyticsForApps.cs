// Stand-in for the GoogleAnalyticsForApps plug-in: there is no analytics server here, so each hit is
// printed with its fields instead of being sent.
using UnityEngine;

public class GoogleAnalyticsForApps
{
	private readonly string profileId;
	private readonly string appname;
	private readonly string appversion;

	public GoogleAnalyticsForApps(string profileId, string appname, string appversion, MonoBehaviour owner)
	{
		this.profileId = profileId;
		this.appname = appname;
		this.appversion = appversion;
	}

	public void TrackSession(bool start)
	{
		Send("session " + (start ? "start" : "end"));
	}

	public void TrackAppview(string screen)
	{
		Send("appview " + screen);
	}

	public void TrackEvent(string category, string action, string label = null, int value = 0)
	{
		Send("event " + category + " " + action + (label == null ? string.Empty : " " + label) + (value == 0 ? string.Empty : " " + value));
	}

	private void Send(string hit)
	{
		Debug.Log("Analytics " + profileId + " (" + appname + " " + appversion + "): " + hit);
	}
}
