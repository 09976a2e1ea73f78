namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The data source the caller will accept from the Games SDK APIs.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Return cached data if available, otherwise fetch from network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Fetch from network only.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
