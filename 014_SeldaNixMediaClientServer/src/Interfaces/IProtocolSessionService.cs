using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Session;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Protocol Session Service.
    /// </summary>
    public interface IProtocolSessionService
    {
        /// <summary>
        /// Event published on shutdown request.
        /// </summary>
        event EventHandler ShutdownEvent;

        /// <summary>
        /// Attempt to connect to bass.
        /// </summary>
        /// <returns>Task.</returns>
        Task<IResult> ConnectAsync();

        /// <summary>
        /// Attempt to connect to bass with the specified onConnect callback.
        /// </summary>
        /// <param name="onConnect">The connect callback.</param>
        /// <param name="onConnectError">The connect error callback.</param>
        void Connect(ConnectHandler onConnect, ConnectErrorHandler onConnectError);

        /// <summary>
        /// Disconnect from bass.
        /// </summary>
        void Disconnect();
    }
}
