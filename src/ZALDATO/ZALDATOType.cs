namespace ZALDATO
{
    /// <summary>
    /// Ids of the ad networks in the config's adNetworkOrder (1 AdMob, 2 Unity, 3 Facebook, as the
    /// ad code's switches read them). START_APP has no banner.
    /// </summary>
    public class ZALDATOType
    {
        public enum adNetwork
        {
            ADMOB = 1,
            UNITY = 2,
            FACEBOOK = 3,
            START_APP = 4
        }
    }

    /// <summary>
    /// Banner kinds; None marks an entry that gets no banner.
    /// </summary>
    public class ZALDATOEnum
    {
        public enum bannerType
        {
            None = 0
        }
    }
}
