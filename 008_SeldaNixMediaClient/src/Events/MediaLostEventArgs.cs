#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media lost Event arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaLostEventArgs : EventArgs
    {
        /// <summary>
        /// Media Event Type
        /// </summary>
        public MediaFlowEventType EventType { get; set; }

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaLostEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="eventType">media event type</param>
        public MediaLostEventArgs(MediaFlowEventType eventType)
        {
            // The event type is the only data carried.
            EventType = eventType;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original state transition.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaLostEventArgs(MediaLostEventArgs original)
        {
            // A null original leaves EventType at the enum's default, as the default constructor
            // does.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // An enum copies by value.
            EventType = original.EventType;
        }

        #endregion
    }
}
