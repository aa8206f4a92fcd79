/*
 * Turns protocol messages into events published on a shared event aggregator, so that any
 * subscriber sees requests, responses and notifications. The generic Dispatch sorts a message by
 * its runtime kind. The success and error helpers build a ProtocolResponse tied to a request id
 * and send it down the same path as DispatchResponse.
 */
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Protocol.Services.Events;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using Prism.Events;
using System;

namespace SeldaNix.MediaClient.Protocol.Services.Services
{
    public class ProtocolDispatcherService : IProtocolDispatcherService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProtocolDispatcherService(IEventAggregator eventAggregator)
        {
            // A null aggregator is rejected at construction, so every publish method can use it
            // without checks.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "Event aggregator argument is required!");
            }
            EventAggregator = eventAggregator;
        }

        #region IProtocolDispatcherService implementations
        public IEventAggregator EventAggregator { get; }

        public void Dispatch(ProtocolMessage message)
        {
            // Checks run request, then response, then notification; a null message or any other
            // kind matches none and publishes nothing.
            ProtocolRequest request = message as ProtocolRequest;
            if (request != null)
            {
                EventAggregator.GetEvent<ProtocolRequestEvent>().Publish(request);
                return;
            }
            ProtocolResponse response = message as ProtocolResponse;
            if (response != null)
            {
                EventAggregator.GetEvent<ProtocolResponseEvent>().Publish(response);
                return;
            }
            ProtocolNotification notification = message as ProtocolNotification;
            if (notification != null)
            {
                EventAggregator.GetEvent<ProtocolNotificationEvent>().Publish(notification);
            }
        }

        public void DispatchRequest(ProtocolRequest request)
        {
            EventAggregator.GetEvent<ProtocolRequestEvent>().Publish(request);
        }

        public void DispatchSuccess(long requestId)
        {
            // Wraps a fixed success payload in a response keyed by the given request id, so
            // subscribers can match it to the pending request.
            DispatchResponse(new ProtocolResponse(requestId, Messages.GenericResponse.SuccessfullResponse));
        }

        public void DispatchError(long requestId, Exception ex)
        {
            // Flattens the exception chain into one text, e.g. outer "Timeout" with inner "Socket
            // closed" gives "Timeout ---> Socket closed"; a null exception leaves it empty.
            string message = String.Empty;
            if (ex != null)
            {
                message = ex.Message;
                Exception inner = ex.InnerException;
                while (inner != null)
                {
                    message += " ---> " + inner.Message;
                    inner = inner.InnerException;
                }
            }
            // The failure result carries both the flattened text and the original exception, and
            // goes out like any other response.
            DispatchResponse(
                new ProtocolResponse(
                    requestId,
                    new Messages.GenericResponse(
                        new SeldaNix.MediaClient.DTOs.Result(false, message, ex)
                    )
                )
            );
        }

        public void DispatchResponse(ProtocolResponse response)
        {
            EventAggregator.GetEvent<ProtocolResponseEvent>().Publish(response);
        }

        public void DispatchNotification(ProtocolNotification notification)
        {
            EventAggregator.GetEvent<ProtocolNotificationEvent>().Publish(notification);
        }
        #endregion IProtocolDispatcherService implementations
    }
}
