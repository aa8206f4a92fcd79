 /*
  * Base event data for protocol requests, carrying the ProtocolContext the request arrived with.
  * The derived event args pass their context through the second constructor.
  */
 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class ProtocolRequestEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// The context when the protocol instance came in.
        /// </summary>
        public ProtocolContext Context { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Context null, unlike the other constructor. Handlers cannot assume a non-null
        /// Context when this constructor was used.
        /// </summary>
        public ProtocolRequestEventArgs()
        { }
        public ProtocolRequestEventArgs(ProtocolContext context)
        {
            // A null argument becomes an empty, unauthenticated context, with Contents set to ""
            // and Authenticated false.
            Context = context ?? new ProtocolContext();
        }

        #endregion
    }
}
