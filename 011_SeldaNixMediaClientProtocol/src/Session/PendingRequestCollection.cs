using SeldaNix.MediaClient.Protocol.Packet;
using System;
using System.Collections.Generic;
using System.Timers;

namespace SeldaNix.MediaClient.Protocol.Session
{
    internal class PendingRequestCollection
    {
        #region Private Types

        private class PendingRequest
        {
            #region Public Properties

            /// <summary>
            /// The ID of the request.
            /// </summary>
            public long RequestID { get; }

            /// <summary>
            /// The request message.
            /// </summary>
            public IMessage Request { get; }

            /// <summary>
            /// The time the request was sent.
            /// </summary>
            public DateTime SentAt { get; }

            /// <summary>
            /// The time the request expires.
            /// </summary>
            public DateTime ExpiresAt { get; }

            /// <summary>
            /// The response handler for the request.
            /// </summary>
            public ResponseHandler OnResponse { get; }

            /// <summary>
            /// The expire handler for the request.
            /// </summary>
            public ExpireHandler OnExpire { get; }

            #endregion

            #region Public Constructor

            /// <summary>
            /// Creates a new instance of the <see cref="PendingRequest"/> class using the specified values.
            /// </summary>
            /// <param name="requestID">Unique request ID.</param>
            /// <param name="request">Request message.</param>
            /// <param name="onResponse">Response handler.</param>
            /// <param name="onExpire">Expiration handler.</param>
            /// <param name="timeout">How long this request remains pending</param>
            public PendingRequest(long requestID, IMessage request, ResponseHandler onResponse, ExpireHandler onExpire, TimeSpan timeout)
            {
                RequestID = requestID;
                Request = request;
                OnResponse = onResponse;
                OnExpire = onExpire;
                DateTime requestSentAt = SentAt = DateTime.Now;
                ExpiresAt = requestSentAt + timeout;
            }

            #endregion
        }

        #endregion

        #region Private Members

        private readonly Dictionary<long, PendingRequest> requests = new Dictionary<long, PendingRequest>();
        private System.Timers.Timer requestTimer;
        private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(1);

        #endregion

        /// <summary>
        /// Destructor.
        /// </summary>
        ~PendingRequestCollection()
        {
            requestTimer?.Dispose();
        }

        /// <summary>
        /// Adds a new request object to the collection.
        /// </summary>
        /// <param name="requestID">The request ID.</param>
        /// <param name="request">The request object.</param>
        /// <param name="onResponse">The response handler.</param>
        /// <param name="onExpire">The expire handler.</param>
        /// <param name="timeout">The request timeout value.</param>
        public void AddRequest(long requestID, IMessage request,
            ResponseHandler onResponse, ExpireHandler onExpire, TimeSpan timeout)
        {
            // update the pending request(s) list...
            lock (requests)
            {
                requests.Add(requestID, new PendingRequest(requestID, request, onResponse, onExpire, timeout));
            }

            // make sure the timer is set...
            StartRequestTimer();
        }

        /// <summary>
        /// Invokes the response from a request, if a pending request matches the request ID.
        /// </summary>
        /// <param name="requestID">The request ID.</param>
        /// <param name="response">The response message.</param>
        /// <returns>Returns a boolean value indicating whether or not the matching request was found.</returns>
        public bool ProcessResponse(long requestID, IResponse response)
        {
            bool pendingRequestsIsEmpty;
            PendingRequest request;

            // atomic access...
            lock (requests)
            {
                // bail out if the request isn't found...
                if (!requests.ContainsKey(requestID))
                {
                    return false;
                }

                request = requests[requestID];

                // remove the request...
                requests.Remove(requestID);
                pendingRequestsIsEmpty = requests.Count == 0;
            }

            // invoke the response handler...
            request?.OnResponse?.Invoke(request.Request, response);

            // stop the request timer if this is the last request...
            if (pendingRequestsIsEmpty)
            {
                StopRequestTimer();
            }

            return true;
        }

        /// <summary>
        /// Stops the pending requests and clears the pending requests collection.
        /// </summary>
        public void StopAndClear()
        {
            // atomic access...
            lock (requests)
            {
                // notify all callers that the request is being cleared from the collection...
                foreach (PendingRequest request in requests.Values)
                {
                    request.OnResponse?.Invoke(request.Request, null);
                }

                // clear the pending requests collection...
                requests.Clear();
            }

            // stop the request timer...
            StopRequestTimer();
        }

        private void StartRequestTimer()
        {
            lock (requests)
            {
            // make sure we have a timer...
            if (requestTimer == null)
            {
                // create the timer...
                requestTimer = new Timer()
                {
                    Interval = RequestTimeout.TotalMilliseconds,
                    AutoReset = true,
                };
                requestTimer.Elapsed += RequestTimerTick;
            }

            // start the timer if not already started...
            if (!requestTimer.Enabled)
            {
                requestTimer.Start();
            }
            }
        }

        /// <summary>
        /// Safely stops the request timer.
        /// </summary>
        private void StopRequestTimer()
        {
            lock (requests)
            {
                if (requests.Count != 0)
                {
                    return;
                }

                requestTimer?.Stop();
                requestTimer?.Dispose();
                requestTimer = null;
            }
        }

        /// <summary>
        /// Called when the request timer elapses expiring the individual message request objects.
        /// </summary>
        /// <param name="sender">Instance of object that raised the event.</param>
        /// <param name="e">Event parameters.</param>
        private void RequestTimerTick(object sender, ElapsedEventArgs e)
        {
            // build a collection of expired requests...
            DateTime now = DateTime.Now;
            bool pendingRequestsIsEmpty;
            Dictionary<long, PendingRequest> expiredRequests = new Dictionary<long, PendingRequest>();

            // atomic access...
            lock (requests)
            {
                foreach (long requestID in requests.Keys)
                {
                    PendingRequest request = requests[requestID];
                    if (request.ExpiresAt < now)
                    {
                        expiredRequests.Add(requestID, request);
                    }
                }

                // remove all the expired requests...
                foreach (long requestID in expiredRequests.Keys)
                {
                    requests.Remove(requestID);
                }

                pendingRequestsIsEmpty = requests.Count == 0;
            }

            // check and stop the request timer if we don't have any more requests...
            if (pendingRequestsIsEmpty)
            {
                StopRequestTimer();
            }

            // process the expired requests...
            foreach (long requestID in expiredRequests.Keys)
            {
                PendingRequest request = expiredRequests[requestID];

                // invoke the expire handler...
                request.OnExpire?.Invoke(requestID, request.Request);
            }
        }
    }
}
