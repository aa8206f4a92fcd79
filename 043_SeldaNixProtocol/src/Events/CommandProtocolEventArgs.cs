 /*
  * Event data for the command protocol. It adds no members and hands its context to the base
  * class, which replaces null with an empty context.
  */
 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class CommandProtocolEventArgs : ProtocolRequestEventArgs
    {
        public CommandProtocolEventArgs(ProtocolContext context)
            : base( context )
        { }
    }
}
