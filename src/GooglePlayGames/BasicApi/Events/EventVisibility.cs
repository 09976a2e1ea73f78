namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Values specifying whether to fetch all events or only publicly visible ones.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Fetch only hidden events.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Fetch only revealed events.
        /// </summary>
        Revealed = 2
    }
}
