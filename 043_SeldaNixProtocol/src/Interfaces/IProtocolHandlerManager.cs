/*
 * Declares what a protocol handler manager exposes: one event per protocol family and one
 * ProtocolParser per request kind. OAuth and OAuth-token arrivals share one event, whose args
 * carry the OAuthType. The four token parsers line up with the Sso, Google, O365 and Slack values
 * of that enum. Reset takes no arguments and returns nothing.
 */
using System;
using SeldaNix.Protocol.Events;
using SeldaNix.Protocol.Parsers;

namespace SeldaNix.Protocol.Interfaces
{
    public interface IProtocolHandlerManager
    {
        #region Events

        event EventHandler<OAuthProtocolEventArgs> OAuthProtocolEvent;
        event EventHandler<GoogleCalendarProtocolEventArgs> GoogleCalendarProtocolEvent;
        event EventHandler<MeetingProtocolEventArgs> MeetingProtocolEvent;
        event EventHandler<LayoutProtocolEventArgs> LayoutProtocolEvent;
        event EventHandler<CommandProtocolEventArgs> CommandProtocolEvent;

        #endregion

        #region Properties

        /// <summary>
        /// Read-only parsers, one per incoming request kind. Implementations decide how each is
        /// created and matched.
        /// </summary>
        ProtocolParser SsoTokenRequest { get; }
        ProtocolParser GoogleTokenRequest { get; }
        ProtocolParser O365TokenRequest { get; }
        ProtocolParser SlackTokenRequest { get; }
        ProtocolParser GoogleCalendarRequest { get; }
        ProtocolParser MeetingRequest { get; }
        ProtocolParser LayoutRequest { get; }
        ProtocolParser CommandRequest { get; }

        #endregion

        #region Methods

        void Reset();

        #endregion
    }
}
