/*
 * Event data pairing a message type with a JSON payload, both read-only after construction.
 */
using SeldaNix.MediaClient.DTOs.Rdc;
using Newtonsoft.Json.Linq;
using System;

namespace SeldaNix.MediaClient.Events
{
    public sealed class RdcEventArgs : EventArgs
    {
        public MessageType MessageType { get; }

        public JObject Data { get; }

        public RdcEventArgs(MessageType messageType, JObject data)
        {
            this.MessageType = messageType;
            this.Data = data;
        }

        public override string ToString()
        {
            // Yields text such as "RdcEventArgs: Type: …, Data: {…}"; JObject prints its JSON, and
            // a null Data leaves that part empty.
            return String.Format("{0}: Type: {1}, Data: {2}",
                                 nameof(RdcEventArgs),
                                 MessageType,
                                 Data);
        }
    }
}
