#if EM_ADBUDDIZ || EM_ADCOLONY || EM_ADMOB || UNITY_ADS || EM_CHARTBOOST || EM_HEYZAP || EM_IRONSOURCE || EM_TAPJOY || EM_FBADS || EM_MOPUB

namespace EasyMobile
{
    // Types of mobile ad.
    public enum AdType
    {
        Banner,
        Interstitial,
        Rewarded
    }
}

#endif
