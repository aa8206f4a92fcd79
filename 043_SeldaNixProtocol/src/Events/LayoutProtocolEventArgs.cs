 /*
  * Event data for the layout protocol. It adds no members and forwards its context, where null
  * becomes an empty context in the base.
  */
 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class LayoutProtocolEventArgs : ProtocolRequestEventArgs
    {
        public LayoutProtocolEventArgs(ProtocolContext context)
            : base( context )
        { }
    }
}
