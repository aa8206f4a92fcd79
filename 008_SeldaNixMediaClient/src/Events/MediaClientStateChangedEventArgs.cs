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
    public sealed class MediaClientStateChangedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the old value of the media client state.
        /// </summary>
        public MediaClientState OldValue { get; set; }

        /// <summary>
        /// Gets/sets the new value of the media client state.
        /// </summary>
        public MediaClientState NewValue { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaClientStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="oldValue">The media client state prior to the transition.</param>
        /// <param name="newValue">The media client state following the transition.</param>
        public MediaClientStateChangedEventArgs(MediaClientState oldValue, MediaClientState newValue)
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
        public MediaClientStateChangedEventArgs(MediaClientStateChangedEventArgs original)
        {
            // A null original returns early, so OldValue and NewValue stay at the default value of
            // MediaClientState, exactly as the default constructor leaves them.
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
