#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media client initializing event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientInitializingEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Initialization settings.
        /// </summary>
        public MediaClientInitializationSettings Settings { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaClientInitializingEventArgs()
        {
        }

        /// <summary>
        /// Custom constructor.
        /// </summary>
        /// <param name="settings">Initialization settings.</param>
        public MediaClientInitializingEventArgs(MediaClientInitializationSettings settings)
        {
            // Unlike the copy constructor, this one stores the caller's settings by reference, so
            // later changes to them show through.
            Settings = settings;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original event args.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaClientInitializingEventArgs(MediaClientInitializingEventArgs original)
        {
            // A null original leaves Settings null, matching the default constructor.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // Deep copy, so the copy's settings are separate from the original's.
            Settings = original.Settings?.DeepCopy();
        }

        #endregion
    }
}
