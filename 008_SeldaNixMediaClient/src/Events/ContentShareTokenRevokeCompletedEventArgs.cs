namespace SeldaNix.MediaClient.Events
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Event arguments raised when revoking a content share token has completed.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareTokenRevokeCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContentShareTokenRevokeCompletedEventArgs"/> class.
        /// </summary>
        public ContentShareTokenRevokeCompletedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentShareTokenRevokeCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="original">The instance to copy from.</param>
        public ContentShareTokenRevokeCompletedEventArgs(ContentShareTokenRevokeCompletedEventArgs original)
        {
        }
    }
}
