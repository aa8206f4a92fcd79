#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Threading;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Content sharing event arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Event sequence in case we need to verify event ordering
        /// </summary>
        [JsonIgnore]
        public int SequenceNumber { get; }

        /// <summary>
        /// Gets/sets the event type.
        /// </summary>
        public ContentShareEventType EventType { get; set; }

        /// <summary>
        /// Gets/sets the new media session content sharing state.
        /// </summary>
        public ContentShareState? NewState { get; set; }

        /// <summary>
        /// Gets/sets the old media session content sharing state.
        /// </summary>
        public ContentShareState? OldState { get; set; }

        /// <summary>
        /// Gets/sets the content share info.
        /// </summary>
        public ContentShareInfo ContentShareInfo { get; set; }

        /// <summary>
        /// Gets/sets the content share participant info.
        /// </summary>
        public ContentShareParticipantInfo Participant { get; set; }

        /// <summary>
        /// Gets/sets optional <see cref="Exception"/> that caused the sharing state change.
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// Shared by every instance and starts at 1, so the first event created gets sequence 1.
        /// </summary>
        static int nextSequenceNumber = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ContentShareEventArgs()
        {
            // The read and the increment are two separate steps, so two threads constructing at
            // once can read the same value and get equal sequence numbers.
            SequenceNumber = nextSequenceNumber;
            Interlocked.Increment(ref nextSequenceNumber);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <remarks>
        /// Note that null arguments result in default values.
        /// </remarks>
        public ContentShareEventArgs(ContentShareEventArgs original)
        {
            // A null original returns before any number is taken, leaving SequenceNumber 0, a
            // value no constructed event otherwise gets.
            if (original == null)
            {
                return;
            }

            // A copy takes a new sequence number instead of the original's, so copying one event
            // advances the counter, for example original 5, copy 6.
            SequenceNumber = nextSequenceNumber;
            Interlocked.Increment(ref nextSequenceNumber);
            EventType = original.EventType;
            NewState = original.NewState;
            OldState = original.OldState;
            // ContentShareInfo and Participant are deep-copied, but Error stays shared by
            // reference.
            ContentShareInfo = original.ContentShareInfo?.DeepCopy();
            Participant = original.Participant?.DeepCopy();
            Error = original.Error;
        }
        #endregion
    }
}
