 /*
  * Event data for the meeting protocol. Its only content is the ProtocolContext passed to the base
  * constructor, where null becomes empty.
  */
 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class MeetingProtocolEventArgs : ProtocolRequestEventArgs
    {
        public MeetingProtocolEventArgs(ProtocolContext context)
            : base( context )
        { }
    }
}
