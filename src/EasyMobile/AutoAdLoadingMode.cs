#if EM_ADMOB || EM_FBADS || EM_IRONSOURCE || EM_MOPUB || EM_HEYZAP || UNITY_ADS

namespace EasyMobile
{
    public enum AutoAdLoadingMode
    {
        None,                        // No auto ad loading.
        LoadDefaultAds,              // Auto load Default banner, interstitial and rewarded placements.
        LoadAllDefinedPlacements     // Auto load all placements that are defined in the Advertising settings window.
    }
}

#endif
