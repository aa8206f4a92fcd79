#region Using Directives

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media client deinitializing event data.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaClientDeinitializingEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaClientDeinitializingEventArgs()
        {
        }

        #endregion
    }
}
