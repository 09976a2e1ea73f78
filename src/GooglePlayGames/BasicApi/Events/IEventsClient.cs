namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Manages events of the light-weight event framework. Events represent durable recordings
    /// of player actions.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Asynchronously retrieves a list of all the events visible to the player.
        /// </summary>
        /// <param name="source">Desired Data Source</param>
        /// <param name="callback">
        /// The callback with a status indicating success or failure, plus
        /// the list of events.
        /// </param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Asynchronously retrieves the details about an event.
        /// </summary>
        /// <param name="source">Desired Data Source</param>
        /// <param name="eventId">Event id to retrieve</param>
        /// <param name="callback">
        /// The callback with a status indicating success or failure, plus
        /// the Event, if it exists.
        /// </param>
        void FetchEvent(
            DataSource source,
            string eventId,
            System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the specified event.
        /// </summary>
        /// <param name="eventId">Event id to increment</param>
        /// <param name="stepsToIncrement">Value to increment</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
