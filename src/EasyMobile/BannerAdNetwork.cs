#if EM_ADMOB || EM_FBADS || EM_IRONSOURCE || EM_MOPUB || EM_HEYZAP || UNITY_ADS

namespace EasyMobile
{
    // Supported banner provider networks. "None" isn't a banner provider, but it is needed when setting 
    // a mediation network for the Default placement (global default value of banner ad network)
    public enum BannerAdNetwork
    {
        None = 0,
        AdMob = 2,
        AudienceNetwork = 3,
        Heyzap = 5,
        IronSource = 6,
        MoPub = 7,
    }
}

#endif
