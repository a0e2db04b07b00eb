#if EM_ADMOB

namespace EasyMobile
{
    // Publisher's ad experience preference control based on the consent they have received.
    public enum ConsentStatus
    {
        Unknown,
        Granted,
        Revoked
    }
}

#endif
