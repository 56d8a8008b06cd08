/*
 * Exposes the GoogleAnalyticsV4 component on this singleton's own GameObject, fetched by
 * GetComponent on first access and cached after that.
 */
using UnityEngine;

public class GoogleAnalyticManager : Singleton<GoogleAnalyticManager>
{
	private GoogleAnalyticsV4 _googleAnalyticsV4;


    public GoogleAnalyticsV4 Analytics
    {
        get
        {
            // Unity's overloaded null check is also true for a destroyed component, so the lookup
            // runs again in that case.
            if (_googleAnalyticsV4 == null)
            {
                _googleAnalyticsV4 = gameObject.GetComponent<GoogleAnalyticsV4>();
            }

            return _googleAnalyticsV4;
        }
    }
}
