/*
 * Contract for publishing protocol traffic through an event aggregator: generic dispatch routes a
 * message by its kind, while the other methods publish requests, responses, notifications, or a
 * built success or error response.
 */
using SeldaNix.MediaClient.Protocol.Session;
using Prism.Events;
using System;

namespace SeldaNix.MediaClient.Protocol.Services.Interfaces
{
    public interface IProtocolDispatcherService
    {
        IEventAggregator EventAggregator { get; }

        void Dispatch(ProtocolMessage message);
        void DispatchRequest(ProtocolRequest request);
        void DispatchSuccess(long requestId);
        void DispatchError(long requestId, Exception ex);
        void DispatchResponse(ProtocolResponse response);
        void DispatchNotification(ProtocolNotification notification);
    }
}
