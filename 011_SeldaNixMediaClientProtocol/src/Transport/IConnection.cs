/*
 * Abstracts a byte transport: Connect and Disconnect control the link and Send pushes raw bytes.
 * Events report connection changes, pause and resume, received data, and connect or I/O errors.
 */
namespace SeldaNix.MediaClient.Protocol.Transport
{
    using System;

    public interface IConnection
    {
        void Connect();        
        void Disconnect();

        bool IsConnected { get; }
        void Send(Byte[] data);        

        event EventHandler<EventArgs> OnConnected;
        event EventHandler<EventArgs> OnDisconnected;
        event EventHandler<EventArgs> OnPause;
        event EventHandler<EventArgs> OnResume;
        event EventHandler<ReceiveEventArgs> OnReceive;
        event EventHandler<ErrorEventArgs> OnConnectError;
        event EventHandler<ErrorEventArgs> OnIOError;
    }
}
