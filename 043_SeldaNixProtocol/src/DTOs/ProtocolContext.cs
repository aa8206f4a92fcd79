 using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.DTOs
{
    /// <summary>
    /// A simple wrapper around a string of data and whether it was authenticated.
    /// </summary>
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class ProtocolContext
    {
        #region Properties

        /// <summary>
        /// The payload of data that was passed to the method.
        /// </summary>
        public string Contents { get; }
        /// <summary>
        /// If true, the contents have been authenticated. If false, the contents
        /// should be treated as untrusted input.
        /// </summary>
        public bool Authenticated { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// An empty, unauthenticated context.
        /// </summary>
        public ProtocolContext()
            : this( string.Empty, false )
        { }
        public ProtocolContext(string contents)
            : this( contents, false )
        { }
        /// <summary>
        /// Null contents become an empty string, so Contents is never null through this path.
        /// </summary>
        public ProtocolContext(string contents, bool authenticated)
        {
            Contents = ( contents ?? string.Empty );
            Authenticated = authenticated;
        }
        /// <summary>
        /// Copies both values; on a null original the method returns before setting either.
        /// </summary>
        public ProtocolContext(ProtocolContext original)
        {
            if( original == null )
            {
                return;
            }

            Contents = ( original.Contents ?? string.Empty );
            Authenticated = original.Authenticated;
        }

        #endregion
    }
}
