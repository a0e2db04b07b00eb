#if EM_ADMOB

namespace EasyMobile
{
    // Represents a region's status in terms of European Economic Area (EEA).
    public enum EEARegionStatus
    {
        Unknown,
        InEEA,
        NotInEEA
    }
}

#endif
