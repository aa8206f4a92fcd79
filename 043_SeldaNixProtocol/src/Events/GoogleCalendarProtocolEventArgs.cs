 /*
  * Event data for the Google Calendar protocol. It adds nothing to the base class, which turns a
  * null context into an empty one.
  */
 using System;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.Protocol.Events
{
    [Serializable]
    [JsonObject( NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
    public class GoogleCalendarProtocolEventArgs : ProtocolRequestEventArgs
    {
        public GoogleCalendarProtocolEventArgs(ProtocolContext context)
            : base( context )
        { }
    }
}
