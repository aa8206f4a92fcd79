#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Event arguments for media session connecting event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionConnectingEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the media session connect settings.
        /// </summary>
        public MediaSessionConnectSettings Settings { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaSessionConnectingEventArgs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="settings">The media session connect settings.</param>
        public MediaSessionConnectingEventArgs(MediaSessionConnectSettings settings)
        {
            // The settings are deep-copied so the event keeps a snapshot; a null argument leaves
            // Settings null.
            Settings = settings?.DeepCopy();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaSessionConnectingEventArgs(MediaSessionConnectingEventArgs original)
        {
            // A null original leaves Settings null, matching the default constructor.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // The deep copy keeps the copy's settings separate from the original's, and a null
            // Settings stays null.
            Settings = original.Settings?.DeepCopy();
        }

        #endregion
    }
}
