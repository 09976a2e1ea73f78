namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The status when the Service is initialized or the Version is updated
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Success at initialize Nearby.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Needs to update Google Play services.
        /// </summary>
        VersionUpdateRequired = 1,

        /// <summary>
        /// Internal error by something wrong in system. In most cases a retry can
        /// recover it.
        /// </summary>
        InternalError = 2
    }
}
