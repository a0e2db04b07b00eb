#if EM_ADMOB

namespace EasyMobile
{
    // Interstitial ad orientation
    public enum AdOrientation
    {
        AdOrientationPortrait,
        AdOrientationLandscape,
        AdOrientationAll
    }
}

#endif
