#region Using Directives

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Local video event arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class LocalVideoEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the muted flag.
        /// </summary>
        public bool IsMuted { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LocalVideoEventArgs()
        {
        }

        /// <summary>
        /// Custom constructor.
        /// </summary>
        /// <param name="isMuted">True if local video is muted, false otherwise</param>
        public LocalVideoEventArgs(bool isMuted)
        {
            // IsMuted has no other input; the default constructor leaves it false, meaning not
            // muted.
            IsMuted = isMuted;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <remarks>
        /// Note that null arguments result in default values.
        /// </remarks>
        /// <param name="original">The original state transition.</param>
        public LocalVideoEventArgs(LocalVideoEventArgs original)
        {
            // A null original leaves IsMuted false, as the default constructor does.
            if (original == null)
            {
                return;
            }

            // A bool copies by value.
            IsMuted = original.IsMuted;
        }
        #endregion
    }
}
