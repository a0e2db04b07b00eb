#if EM_ADMOB

namespace EasyMobile
{
    public enum EEARegionValidationMethods
    {
        GoogleService, // Obtain user's region from Google's service. This method requires networking.
        Telephony,     // Determine country based on the local ISO country code, MMC, and MNC.
        Timezone,      // Use the timezone to determine if the user is likely located in one of the 
                       // defined EEA countries
 
        Locale      // Same as the Timezone method, except this method checks the locale instead of 
                    // the timezone. This method requires API level 21 or higher
    }
}

#endif
