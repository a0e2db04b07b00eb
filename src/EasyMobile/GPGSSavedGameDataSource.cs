#if UNITY_ANDROID || UNITY_IOS

namespace EasyMobile
{
    public enum GPGSSavedGameDataSource
    {
        /// <summary>
        /// Opens a saved game from the network if available.  If a network connection
		/// is not available, will attempt to open the saved game 
		/// from the disk cache.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Opens a saved game entirely from the network.  Retrieves the
		/// saved game from the server and does *not* update the local disk cache.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}

#endif
