namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface used for discovery purposes. Is used to detect a discovered remote endpoint
    /// and to detect when a remote endpoint is lost.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Indicates when an endpoint is found.
        /// </summary>
        /// <param name="discoveredEndpoint">Discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Indicates when an endpoint is lost.
        /// </summary>
        /// <param name="lostEndpointId">A Lost endpoint id.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
