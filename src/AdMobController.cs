/*
 * Keeps one banner ad for the whole app in static fields. The first CreateBannerAds call, made
 * from Awake when the auto flag is set, builds the banner at the bottom of the screen and loads
 * it; later calls only log.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobController : MonoBehaviour{
	private static BannerView bannerView;
	private static bool isCreateBanner = false;
	public bool isAutoCreateBanner = true;
	void Awake(){
		if (isAutoCreateBanner) {
			CreateBannerAds();
		}
	}
	
	public static void CreateBannerAds () {
		if (!isCreateBanner) {
			bannerView = new BannerView(LMConfig.adsID, AdSize.SmartBanner, AdPosition.Bottom);
			RequestAd ();
			isCreateBanner = true;
		} else {
			Debug.Log("Error : Banner was created ! Didn't create again");
		}
	}
	
	public static void RequestAd(){
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		isCreateBanner = true;
	}
	
	/// <summary>
	/// Loads a fresh ad request into the existing banner before showing it.
	/// </summary>
	public static void ShowNewBanner(){
		RequestAd ();
		bannerView.Show();
	}
	
	public static void ShowBanner(){
		bannerView.Show();
	}
	
	public static void HideBanner(){
		bannerView.Hide();
	}
}
