/*
 * Keeps an in-memory log of protocol traffic by listening to the request, response and
 * notification events published on the aggregator. Each request or notification becomes a new
 * record numbered by a shared sequence generator, and a later response finds the pending request
 * record by request id and completes it. The handlers and RecordList readers share one list
 * guarded by a lock, and the Added and Updated events tell listeners when records change. Dispose
 * unsubscribes the handlers.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Events;
using SeldaNix.MediaClient.Protocol.Services.Events;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using Newtonsoft.Json;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.MediaClient.Protocol.Services.Services
{
    public sealed class ProtocolRecordRepositoryService : Disposable, IProtocolRecordRepositoryService
    {
        #region Properties

        private IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Shared by background handlers and RecordList readers; every access locks on this list
        /// itself.
        /// </summary>
        private readonly List<ProtocolRecord> protocolRecordList = new List<ProtocolRecord>();

        /// <summary>
        /// Supplies the number given to each new request or notification record.
        /// </summary>
        private readonly SequenceNumberGenerator sequenceNumberGenerator = new SequenceNumberGenerator();

        private readonly ILogger logger;

        #endregion Properties

        #region constructor/destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProtocolRecordRepositoryService(IEventAggregator eventAggregator, ILoggerFacade loggerFacade)
        {
            // set the event aggregator
            EventAggregator = eventAggregator ?? throw new ArgumentNullException("eventAggregator", "Event aggregator argument is required!");
            // subscribe to all protocol events
            SubscribeToProtocolEvents();
            // create the single instance logger
            logger = new LazyLogger<ProtocolRecordRepositoryService>(loggerFacade);
            logger.Info("Created");
        }
        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A repeated or reentrant call skips the unsubscribe work and only forwards to the
            // base class.
            if (IsDisposed || IsDisposing)
            {
                base.Dispose(disposing);
            }
            else
            {
                try
                {
                    IsDisposing = true;
                    logger.Info("Disposing...");
                    // Unsubscribing runs only on explicit disposal, when disposing is true; the
                    // finally block still reaches the base class if unsubscribing throws.
                    if (disposing)
                    {
                        // un-subscribe all protocol events
                        UnsubscribeFromProtocolEvents();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                    logger.Info("Disposed...");
                }
            }
        }

        #endregion constructor/destructor

        #region IProtocolRespositoryService implementation

        public event EventHandler<ProtocolRecordEventArgs> Added;

        public event EventHandler<ProtocolRecordEventArgs> Updated;

        public IReadOnlyList<IProtocolRecord> RecordList
        {
            get
            {
                // Returns a read-only copy made under the lock, so callers can enumerate while
                // handlers add records; the copy holds the same record objects, so later status
                // changes still show through it.
                lock (protocolRecordList) return new System.Collections.ObjectModel.ReadOnlyCollection<IProtocolRecord>(
                    protocolRecordList.Cast<IProtocolRecord>().ToList()
                );
            }
        }

        #endregion IProtocolRespositoryService implementation

        #region private methods

        private void SubscribeToProtocolEvents()
        {
            // Handlers run on background threads, so adds and lookups from different events lock
            // the list. The last argument keeps a strong reference, so
            // only Dispose stops the callbacks.
            EventAggregator.GetEvent<ProtocolRequestEvent>().Subscribe(OnProtocolRequestEvent, ThreadOption.BackgroundThread, true);
            EventAggregator.GetEvent<ProtocolResponseEvent>().Subscribe(OnProtocolResponseEvent, ThreadOption.BackgroundThread, true);
            EventAggregator.GetEvent<ProtocolNotificationEvent>().Subscribe(OnProtocolNotificationEvent, ThreadOption.BackgroundThread, true);
        }

        private void UnsubscribeFromProtocolEvents()
        {
            // Passes the same method references that were given at subscription, so each handler
            // is matched and removed.
            EventAggregator.GetEvent<ProtocolRequestEvent>().Unsubscribe(OnProtocolRequestEvent);
            EventAggregator.GetEvent<ProtocolResponseEvent>().Unsubscribe(OnProtocolResponseEvent);
            EventAggregator.GetEvent<ProtocolNotificationEvent>().Unsubscribe(OnProtocolNotificationEvent);
        }

        private void OnProtocolRequestEvent(Session.ProtocolRequest request)
        {
            // A request starts as Pending with empty response text; its payload is stored as JSON
            // text, so the record does not hold the live message object.
            ProtocolRecord record = new ProtocolRecord(sequenceNumberGenerator.GetNext())
            {
                RecordStatus = ProtocolRecordStatus.Pending,
                RecordType = ProtocolRecordType.Request,
                Direction = ProtocolDirection.Sending,
                MessageType = request.MessageType,
                RequestId = request.RequestId,
                RequestMessage = JsonConvert.SerializeObject(request.Message),
                ResponseMessage = string.Empty,
                NotificationMessage = string.Empty
            };
            lock (protocolRecordList) protocolRecordList.Add(record);
            // Raised after the lock is released, on the background thread that ran this handler.
            Added?.Invoke(this, new ProtocolRecordEventArgs { Record = record });
        }

        private void OnProtocolResponseEvent(Session.ProtocolResponse response)
        {
            ProtocolRecord record = null;
            // The lock covers only the search and update; if several records share the RequestId,
            // only the first one added is completed.
            lock (protocolRecordList)
            foreach (ProtocolRecord r in protocolRecordList)
            {
                if (r.RequestId == response.RequestId)
                {
                    r.RecordStatus = ProtocolRecordStatus.Completed;
                    r.ResponseMessage = JsonConvert.SerializeObject(response.Message);
                    record = r;
                    break;
                }
            }
            // A response whose RequestId matches no record changes nothing and raises no event.
            if (record != null)
            {
                Updated?.Invoke(this, new ProtocolRecordEventArgs { Record = record });
            }
        }

        private void OnProtocolNotificationEvent(Session.ProtocolNotification notification)
        {
            // A notification has no request or response, so it is stored as Completed at once,
            // with RequestId 0 and its direction taken from the message.
            ProtocolRecord record = new ProtocolRecord(sequenceNumberGenerator.GetNext())
            {
                RecordStatus = ProtocolRecordStatus.Completed,
                RecordType = ProtocolRecordType.Notification,
                Direction = notification.Direction,
                MessageType = notification.MessageType,
                RequestId = 0,
                RequestMessage = string.Empty,
                ResponseMessage = string.Empty,
                NotificationMessage = JsonConvert.SerializeObject(notification.Message)
            };
            lock (protocolRecordList) protocolRecordList.Add(record);
            Added?.Invoke(this, new ProtocolRecordEventArgs { Record = record });
        }

        #endregion private methods
    }
}
