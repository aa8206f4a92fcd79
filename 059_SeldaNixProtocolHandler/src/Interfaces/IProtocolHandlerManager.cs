/*
 * Declares the contract for a protocol handler manager: five typed events that callers subscribe
 * to, eight read-only ProtocolRequest properties and a parameterless Reset method.
 */
using SeldaNix.ProtocolHandler.Events;
using SeldaNix.ProtocolHandler.Requests;
using System;

namespace SeldaNix.ProtocolHandler.Interfaces
{
    public interface IProtocolHandlerManager
    {
        event EventHandler<OAuthProtocolEventArgs> OAuthProtocolEvent;
        event EventHandler<GoogleCalendarProtocolEventArgs> GoogleCalendarProtocolEvent;
        event EventHandler<MeetingProtocolEventArgs> MeetingProtocolEvent;
        event EventHandler<LayoutProtocolEventArgs> LayoutProtocolEvent;
        event EventHandler<CommandProtocolEventArgs> CommandProtocolEvent;

        /// <summary>
        /// The requests have getters only, so callers can read them through this interface but
        /// cannot replace them.
        /// </summary>
        ProtocolRequest SsoTokenRequest { get; }
        ProtocolRequest GoogleTokenRequest { get; }
        ProtocolRequest O365TokenRequest { get; }
        ProtocolRequest SlackTokenRequest { get; }
        ProtocolRequest GoogleCalendarRequest { get; }
        ProtocolRequest MeetingRequest { get; }
        ProtocolRequest LayoutRequest { get; }
        ProtocolRequest CommandRequest { get; }
        void Reset();
    }
}
