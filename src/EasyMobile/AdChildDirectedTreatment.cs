#if EM_ADMOB

namespace EasyMobile
{
    // Child-Directed setting for ad requests
    public enum AdChildDirectedTreatment
    {
        Unspecified,
        Yes,
        No
    }
}

#endif
