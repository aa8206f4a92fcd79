#region Using Directives

using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.MediaClient.Interfaces;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Arguments related to remote audio events.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class RemoteAudioEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the enabled flag.
        /// </summary>
        public bool Enabled { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RemoteAudioEventArgs()
        {
        }

        /// <summary>
        /// Custom constructor.
        /// </summary>
        /// <param name="enabled">New value of enabled flag</param>
        public RemoteAudioEventArgs(bool enabled)
        {
            // Enabled has no other input; the default constructor leaves it false.
            Enabled = enabled;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <remarks>
        /// Note that null arguments result in default values.
        /// </remarks>
        /// <param name="original">The original state transition.</param>
        public RemoteAudioEventArgs(RemoteAudioEventArgs original)
        {
            // A null original leaves Enabled false, matching the default constructor.
            if (original == null)
            {
                return;
            }

            // A bool copies by value, so the copy is fully independent.
            Enabled = original.Enabled;
        }

        #endregion
    }
}
