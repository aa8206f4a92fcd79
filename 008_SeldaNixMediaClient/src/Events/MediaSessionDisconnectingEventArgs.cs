#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media session disconnecting event data.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaSessionDisconnectingEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Media session information.
        /// </summary>
        public MediaSessionInfo SessionInfo { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaSessionDisconnectingEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="mediaSessionInfo">The media session information.</param>
        public MediaSessionDisconnectingEventArgs(MediaSessionInfo mediaSessionInfo)
        {
            // Keeps a deep-copied snapshot of the session info; a null argument leaves SessionInfo
            // null.
            SessionInfo = mediaSessionInfo?.DeepCopy();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaSessionDisconnectingEventArgs(MediaSessionDisconnectingEventArgs original)
        {
            // A null original leaves SessionInfo null, matching the default constructor.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // The copy owns its own session info, separate from the original's.
            SessionInfo = original.SessionInfo?.DeepCopy();
        }

        #endregion
    }
}
