// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad is served here; the banner prints what
// it does.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdSize
	{
		SmartBanner,
	}

	public enum AdPosition
	{
		Bottom,
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		private readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("Banner " + adUnitId + " created: " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Banner " + adUnitId + " loads an ad (none is served here)");
		}

		public void Show()
		{
			Debug.Log("Banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Debug.Log("Banner " + adUnitId + " hidden");
		}
	}
}
