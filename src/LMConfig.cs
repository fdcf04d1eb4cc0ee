/*
 * Static app and ad identifiers read by the ad, sharing and store-link code.
 */
using UnityEngine;

public class LMConfig{
	public static string appid = "com.ixrevex.tinythief";
	public static string adsID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
}
