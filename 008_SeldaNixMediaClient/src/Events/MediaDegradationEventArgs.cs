#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media connection degradation arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDegradationEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the degradation set.
        /// </summary>
        public MediaDegradationSet Degradations { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaDegradationEventArgs()
        {
        }

        /// <summary>
        /// Vector constructor.
        /// </summary>
        /// <param name="degradations">media degradations</param>
        public MediaDegradationEventArgs(MediaDegradationSet degradations)
        {
            // The set is stored by reference, not copied, so later changes to it by the caller
            // show through this event.
            Degradations = degradations;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original state transition.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaDegradationEventArgs(MediaDegradationEventArgs original)
        {
            // With a null original Degradations stays null, as after the default constructor;
            // handlers must allow for a null set.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // The copy shares the same MediaDegradationSet instance as the original, unlike
            // payloads here that deep-copy their members.
            Degradations = original.Degradations;
        }

        #endregion
    }
}
