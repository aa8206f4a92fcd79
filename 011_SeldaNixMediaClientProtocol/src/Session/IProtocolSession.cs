/*
 * Declares the protocol session contract in three layers. The base connects, disconnects and
 * closes, and sends requests, responses and notifications. The session layer adds a message
 * dispatcher and status events, and the client layer adds startup and shutdown. Connecting and
 * requesting each come in a Task form and a callback form.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Packet;
using Protobuf = global::Google.Protobuf;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public delegate void ConnectHandler(ProtocolSessionBase session);
    public delegate void ConnectErrorHandler(ProtocolSessionBase session, Exception exception);

    /// <summary>
    /// CanProcessPacket lets a session ask whether a dispatcher accepts a payload before handing it
    /// to ProcessPacket.
    /// </summary>
    public interface IMessageDispatcher
    {
        bool CanProcessPacket(PacketPayload payload);

        void ProcessPacket(PacketPayload payload);
    }

    public interface IProtocolSessionBase
    {
        bool IsClosed { get; }

        ProtocolSessionConnectionStatus Status { get; }

        void Close();

        Task<IResult> ConnectAsync();

        void Connect(ConnectHandler onConnect, ConnectErrorHandler onConnectError);

        void Disconnect();

        Task<IResponse> SendRequestAsync(IMessage request);

        Task<IResponse> SendRequestAsync(IMessage request, TimeSpan timeout);

        void SendRequest(
            IMessage request,
            ResponseHandler responseHandler);

        /// <summary>
        /// Only this overload takes an ExpireHandler and an explicit timeout; the shorter callback
        /// form and the single-argument async form leave the timeout to the implementation.
        /// </summary>
        void SendRequest(
            IMessage request,
            ResponseHandler responseHandler,
            ExpireHandler expireHandler,
            TimeSpan timeout);

        void SendResponse(long requestID, IMessage response);

        void SendNotification( IMessage notification);
    }

    public interface IProtocolSession : IProtocolSessionBase
    {
        IMessageDispatcher MessageDispatcher{ get; set; }

        event EventHandler<ConnectionStatusChangedEventArgs> OnConnectionStatusChanged;

        event EventHandler<ProtocolSessionDisconnectedEventArgs> OnSessionDisconnected;
    }

    public interface IProtocolSessionClient : IProtocolSession
    {
        Task<IResult> StartupAsync();

        Task<IResult> StartupAsync(TimeSpan timeout);

        void Shutdown();
    }    
}
