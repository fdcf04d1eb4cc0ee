using UnityEngine;

/// <summary>
/// Class for Googleアナリティクス
/// </summary>
public class SampleGoogleAnalytics : MonoBehaviour {
    /// <summary>
    /// This must be assigned in the scene, because Start uses it at once. The calls run in order:
    /// session start, view, event, session end.
    /// </summary>
    public CGoogleAnalytics ga;
    // Use this for initialization
    void Start () {
        /// <summary>タグ付けをする</summary>
        ga.analytics.TrackSession(true);

        /// <summary>アプリ内の特定の情報の検出する</summary>
        ga.analytics.TrackAppview("SceneA");

        /// <summary>ボタンクリックなど、ユーザーによるアプリ内での特定のアクションを検出する</summary>
        ga.analytics.TrackEvent("eventCategory", "eventLabel", "eventAction", 1234);
			
			/// <summary>タグ付けを解除する</summary>
			ga.analytics.TrackSession(false);
	}

    // Update is called once per frame
    void Update () {
    
    }
}
