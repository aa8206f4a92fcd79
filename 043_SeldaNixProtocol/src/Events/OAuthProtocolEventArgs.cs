 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    /// <summary>
    /// Event data for a sign-in request, tagged with the service it came from.
    /// </summary>
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class OAuthProtocolEventArgs : ProtocolRequestEventArgs
    {
        #region Properties

        /// <summary>
        /// The type of OAuth service for which the instance of command came from.
        /// </summary>
        public OAuthType OAuthType { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// A null context becomes an empty, unauthenticated one in the base constructor.
        /// </summary>
        public OAuthProtocolEventArgs(ProtocolContext context, OAuthType oAuthType)
            : base( context )
        {
            OAuthType = oAuthType;
        }

        #endregion
    }
}
