#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media device event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDeviceEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Application devices.
        /// </summary>
        public MediaDeviceCollection Devices { get; set; } = new MediaDeviceCollection();
        /// <summary>
        /// Optional device error.
        /// </summary>
        public Exception Error { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaDeviceEventArgs()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original">The original data.</param>
        /// <remarks>
        /// Note that null is equivalent to the default constructor.
        /// </remarks>
        public MediaDeviceEventArgs(MediaDeviceEventArgs original)
        {
            // A null original keeps the fresh empty collection from the initializer, so Devices is
            // non-null in that case.
            if (original == null)
            {
                // Matches default constructor results
                return;
            }

            // A new collection is built so that adding to or removing from the copy's list does
            // not touch the original's list.
            Devices = new MediaDeviceCollection(original.Devices);
            // The exception is shared by reference; it is not cloned.
            Error = original.Error;
        }
        #endregion
    }
}
