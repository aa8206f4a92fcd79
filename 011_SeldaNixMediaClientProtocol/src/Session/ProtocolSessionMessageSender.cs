/*
 * Declares callbacks: handlers for received requests and notifications, ResponseHandler pairing a
 * request with its response, and ExpireHandler taking the request ID and request.
 */
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Packet;
using Protobuf = global::Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public delegate void RequestHandler(ProtocolRequest request);
    public delegate void NotificationHandler(ProtocolNotification request);
    public delegate void ResponseHandler(IMessage request, IResponse response);
    public delegate void ExpireHandler(long requestID, IMessage request);
}
