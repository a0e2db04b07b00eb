#if EM_ADMOB

namespace EasyMobile
{
    // Banner ad positions
    public enum BannerAdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}

#endif
