namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress on an achievement.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
