 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    /// <summary>
    /// Event data for a sign-in token callback, tagged with the service it belongs to.
    /// </summary>
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class OAuthTokenProtocolEventArgs : ProtocolRequestEventArgs
    {
        #region Properties

        /// <summary>
        /// The type of OAuth service for which the instance of command came from.
        /// </summary>
        public OAuthType OAuthType { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// The context goes through the base constructor, so a null context becomes an empty,
        /// unauthenticated one.
        /// </summary>
        public OAuthTokenProtocolEventArgs(ProtocolContext context, OAuthType oAuthType)
            : base( context )
        {
            OAuthType = oAuthType;
        }

        #endregion
    }
}
