#if EM_ADBUDDIZ || EM_ADCOLONY || EM_ADMOB || UNITY_ADS || EM_CHARTBOOST || EM_FBADS || EM_HEYZAP || EM_IRONSOURCE || EM_TAPJOY || EM_MOPUB

namespace EasyMobile
{
    // Ad service providers.
    public enum AdNetwork
    {
        None,
        AdColony,
        AdMob,
        AudienceNetwork,
        Chartboost,
        Heyzap,
        IronSource,
        MoPub,
        TapJoy,
        UnityAds,
    }
}

#endif
