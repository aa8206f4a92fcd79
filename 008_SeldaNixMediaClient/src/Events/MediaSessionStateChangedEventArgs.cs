#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Describes a media client's state transition.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionStateChangedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the old value of the media session state.
        /// </summary>
        public MediaSessionState OldValue { get; set; }

        /// <summary>
        /// Gets/sets the new value of the media session state.
        /// </summary>
        public MediaSessionState NewValue { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaSessionStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="oldValue">The media session's state prior to the transition.</param>
        /// <param name="newValue">The media session's state following the transition.</param>
        public MediaSessionStateChangedEventArgs(MediaSessionState oldValue, MediaSessionState newValue)
        {
            // No check is made that the two states differ; a transition to the same state is
            // carried as given.
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original state transition.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaSessionStateChangedEventArgs(MediaSessionStateChangedEventArgs original)
        {
            // A null original returns early, so OldValue and NewValue stay at the default value of
            // MediaSessionState, exactly as the default constructor leaves them.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // Both values are enums, so this plain assignment is a full copy.
            OldValue = original.OldValue;
            NewValue = original.NewValue;
        }

        #endregion
    }
}
