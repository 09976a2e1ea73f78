namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Interface used for message send and receive purposes. Is used to detect when a message
    /// is received, as well as detecting when a remote endpoint has disconnected.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called when a message is received.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint id.</param>
        /// <param name="data">Sent data.</param>
        /// <param name="isReliableMessage">Value describing if the message was Reliable or not.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when a remoteEndpoint asks for a disconnect from this local endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint id.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
