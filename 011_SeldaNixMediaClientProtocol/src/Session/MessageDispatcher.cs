/*
 * Routes incoming request and notification packets to handlers registered per message type, and
 * falls back to a default handler for each kind. A caller first asks CanProcessPacket whether any
 * handler would take a payload, then calls ProcessPacket. ProcessPacket wraps the message in a
 * ProtocolRequest or a received ProtocolNotification and passes the handler lookup and call to a
 * CallDispatcher through AsyncInvoke. Each handler table is a concurrent dictionary that holds one
 * handler per MessageType. Subscribing or unsubscribing logs an error instead of throwing when the
 * key is already present or missing.
 */
using System;
using System.Collections.Concurrent;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Utils;

namespace SeldaNix.MediaClient.Protocol.Session
{
    public class MessageDispatcher : IMessageDispatcher
    {
        private readonly ILogger logger;
        /// <summary>
        /// Built with the logger argument as passed, before a null logger is replaced by a
        /// DisabledLogger, so that fallback applies only to this class's own logging.
        /// </summary>
        private readonly CallDispatcher dispatcher;

        /// <summary>
        /// Used for any request whose MessageType has no entry in RequestHandlers. When neither
        /// exists, the request is logged and dropped.
        /// </summary>
        public RequestHandler DefaultRequestHandler { get; set; }

        public NotificationHandler DefaultNotificationHandler { get; set; }

        /// <summary>
        /// A registered entry takes priority over DefaultRequestHandler. The dictionary is public,
        /// so entries can also be changed without going through SubscribeToRequest.
        /// </summary>
        public ConcurrentDictionary<MessageType, RequestHandler> RequestHandlers { get; } = new ConcurrentDictionary<MessageType, RequestHandler>();

        public ConcurrentDictionary<MessageType, NotificationHandler> NotificationHandlers { get; } = new ConcurrentDictionary<MessageType, NotificationHandler>();

        /// <summary>
        /// Wraps the facade in a LazyLogger for this type and delegates to the ILogger constructor.
        /// </summary>
        public MessageDispatcher(ILoggerFacade loggerFacade)
            : this(CreateLogger(loggerFacade))
        {
        }

        public MessageDispatcher(ILogger logger)
        {
            dispatcher = new CallDispatcher(nameof(PacketPayload), logger);
            this.logger = logger ?? new DisabledLogger();
        }

        /// <summary>
        /// The CallDispatcher is released here, when the object is finalized.
        /// </summary>
        ~MessageDispatcher()
        {
            dispatcher?.Dispose();
        }

        /// <summary>
        /// Gives true for a request or notification when either a handler is registered for its
        /// MessageType or the matching default handler is set. A null payload gives false, and so
        /// does any other packet type, including Response. An exception while reading the payload
        /// is logged and also gives false.
        /// </summary>
        public virtual bool CanProcessPacket(PacketPayload payload)
        {
            if (payload == null)
            {
                return false;
            }

            PacketType packetType = payload.PacketType;
            MessageType messageType = payload.MessageType;

            try
            {
                if (packetType == PacketType.Request)
                {
                    // Example: a PingRequest with no default handler is accepted only if
                    // RequestHandlers holds a PingRequest key.
                    return (DefaultRequestHandler != null || RequestHandlers.ContainsKey(messageType));
                }

                if (packetType == PacketType.Notify)
                {
                    return (DefaultNotificationHandler != null || NotificationHandlers.ContainsKey(messageType));
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Failed while examining packet payload - {0}", e));
            }

            return false;
        }

        public virtual void ProcessPacket(PacketPayload payload)
        {
            if (payload == null)
            {
                return;
            }

            // The packet type, message type and its string form are read before queuing, so the
            // delegate uses these captured values. RequestID and Message are still read from the
            // payload inside the delegate.
            PacketType packetType = payload.PacketType;
            MessageType messageType = payload.MessageType;
            string messageTypeString = payload.MessageTypeString;

            dispatcher.AsyncInvoke(() =>
            {
                logger.Debug(string.Format("Process incoming message {0} : {1}", packetType, messageTypeString));

                try
                {
                    if (packetType == PacketType.Request)
                    {
                        // The request keeps the packet's RequestID so a handler can answer with a
                        // response carrying the same id.
                        ProtocolRequest request = new ProtocolRequest(
                            payload.RequestID,
                            payload.Message);

                        // A registered entry wins over the default even if the stored handler is
                        // null. In that case nothing runs and no warning is logged.
                        if (RequestHandlers.TryGetValue(messageType, out RequestHandler handler))
                        {
                            handler?.Invoke(request);
                        }
                        else if (DefaultRequestHandler != null)
                        {
                            DefaultRequestHandler(request);
                        }
                        else
                        {
                            logger.Warn(
                                $"Handler for incoming request : {messageTypeString} not found, message ignored");
                        }
                    }
                    else if (packetType == PacketType.Notify)
                    {
                        // Received notifications are marked Receiving. The one-argument
                        // ProtocolNotification constructor would mark them Sending.
                        ProtocolNotification notification = new ProtocolNotification(payload.Message, ProtocolDirection.Receiving);

                        if (NotificationHandlers.TryGetValue(messageType, out NotificationHandler handler))
                        {
                            handler?.Invoke(notification);
                        }
                        else if (DefaultNotificationHandler != null)
                        {
                            DefaultNotificationHandler(notification);
                        }
                        else
                        {
                            logger.Warn(
                                $"Handler for incoming notification : {messageTypeString} not found, message ignored");
                        }
                    }
                    else
                    {
                        // Any other packet type, such as Response, is logged and dropped.
                        logger.Warn($"Wrong packet type {packetType}, message ignored");
                    }
                }
                catch (Exception e)
                {
                    // Handler exceptions are caught inside the delegate and only logged.
                    logger.Error(string.Format("Failed while processing packet - {0}", e));
                }
            });
        }

        /// <summary>
        /// TryAdd keeps the first handler for a type, so subscribing again for the same MessageType
        /// logs an error and leaves the existing handler in place. Unsubscribe first to replace it.
        /// </summary>
        public void SubscribeToRequest(MessageType messageType, RequestHandler handler)
        {
            if (!RequestHandlers.TryAdd(messageType, handler))
            {
                logger.Error(string.Format("Unable to subscribe to the request message {0}", messageType));
            }
        }

        /// <summary>
        /// Removing a type that was never subscribed logs an error and changes nothing.
        /// </summary>
        public void UnsubscribeFromRequest(MessageType messageType)
        {
            if (!RequestHandlers.TryRemove(messageType, out RequestHandler _))
            {
                logger.Error(string.Format("Unable to unsubscribe from the request message {0}", messageType));
            }
        }

        /// <summary>
        /// Follows the same one-handler-per-type rule as SubscribeToRequest, applied to
        /// NotificationHandlers.
        /// </summary>
        public void SubscribeToNotification(MessageType messageType, NotificationHandler handler)
        {
            if (!NotificationHandlers.TryAdd(messageType, handler))
            {
                logger.Error(string.Format("Unable to subscribe to the notification message {0}", messageType));
            }
        }

        public void UnsubscribeFromNotification(MessageType messageType)
        {
            if (!NotificationHandlers.TryRemove(messageType, out NotificationHandler _))
            {
                logger.Error(string.Format("Unable to unsubscribe from the notification message {0}", messageType));
            }
        }

        /// <summary>
        /// Static, so the constructor chain can call it before the instance exists.
        /// </summary>
        private static ILogger CreateLogger(ILoggerFacade loggerFacade)
        {
            return new LazyLogger<MessageDispatcher>(loggerFacade);
        }
    }
}
