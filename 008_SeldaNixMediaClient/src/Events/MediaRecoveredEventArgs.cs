#region Using Directives

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.MediaClient.DTOs;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media recovery notifications.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaRecoveredEventArgs : EventArgs
    {
        /// <summary>
        /// Media Event Type
        /// </summary>
        public MediaFlowEventType EventType { get; set; }

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaRecoveredEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="eventType">media event type</param>
        public MediaRecoveredEventArgs(MediaFlowEventType eventType)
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
        public MediaRecoveredEventArgs(MediaRecoveredEventArgs original)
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
