#if EM_FBADS
namespace AudienceNetwork
{
    enum NativeAdType
    {
        NativeAd,
        NativeBannerAd
    }
}
#endif
