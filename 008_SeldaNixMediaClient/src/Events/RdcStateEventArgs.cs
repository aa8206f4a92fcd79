/*
 * Event data carrying one session state value that the constructor sets and nothing changes
 * afterwards.
 */
using SeldaNix.MediaClient.DTOs.Rdc;
using Newtonsoft.Json.Linq;
using System;

namespace SeldaNix.MediaClient.Events
{
    public sealed class RdcStateEventArgs : EventArgs
    {
        public RdcSessionState SessionState { get; }

        public RdcStateEventArgs(RdcSessionState sessionState)
        {
            this.SessionState = sessionState;
        }
    }
}
