#if EM_ADMOB

namespace EasyMobile
{
    public enum ClipPlayerScaleMode
    {
        None,
        AutoHeight,
        AutoWidth
    }
}

#endif
