using UnityEngine;

/// <summary>
/// Class for Googleアナリティクス
/// </summary>
public class CGoogleAnalytics : MonoBehaviour {
    /// <summary>要設定 appname</summary>
    public string appname ;

    /// <summary>要設定 appversion</summary>
    public string appversion= "0.0.1";

    /// <summary>要設定 Google Analytics Tracking ID</summary>
    public string profileId ;

    /// <summary>自動でConnectします。</summary>
    public bool autoConnect = true;

    private GoogleAnalyticsForApps m_ga;

    /// <summary>
    /// GoogleAnalyticsオブジェクトを返します。
    /// autoConnect = falseの場合は、Connectをコールして、GoogleAnalyticsオブジェクトを取得してください。
    /// </summary>
    public GoogleAnalyticsForApps analytics
    {
        // Connects on first read when autoConnect is set; otherwise this stays null until Connect
        // is called.
        get
        {
            if (m_ga == null)
            {
                if (autoConnect) Connect();
            }
            return m_ga;
        }
    }


    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    /// <summary>
    /// GoogleAnalyticsに接続します。
    /// </summary>
    public void Connect()
    {
        // Repeat calls keep the first instance, so profileId, appname or appversion changed
        // afterwards have no effect.
        if (m_ga == null)
        {
            m_ga = new GoogleAnalyticsForApps(profileId, appname, appversion,this);
        }
    }
}
