/*
 * Event source for stream attach and detach notifications: two events, each with a virtual Raise
 * pair. The one-argument form forwards raiseAsync false to the two-argument form. The two-argument
 * form rejects null arguments, then hands the event's current delegate to RaiseEvent from
 * EventSourceBase.
 */
#region Imports

using System;
using System.Runtime.CompilerServices;
using SeldaNix.Common;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaFacade.Events;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.MediaClient.DTOs;

#endregion Imports

namespace SeldaNix.MediaFacade {

    public class MediaStreamManagerEventSourceBase : EventSourceBase, IMediaStreamManagerEventSource, IMediaStreamManagerEventEmitter {
        #region Public Variables

        public event EventHandler<MediaStreamAttachEventArgs> StreamAttachEvent;
        public event EventHandler<MediaStreamDetachEventArgs> StreamDetachEvent;

        #endregion Public Variables

        #region Public Methods

        public virtual void RaiseStreamAttachEvent(MediaStreamAttachEventArgs args) {
            RaiseStreamAttachEvent(args, false);
        }

        /// <summary>
        /// Overriding this overload alone also changes the one-argument path, since that path calls
        /// it.
        /// </summary>
        public virtual void RaiseStreamAttachEvent(MediaStreamAttachEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(StreamAttachEvent, args, raiseAsync);
        }

        public virtual void RaiseStreamDetachEvent(MediaStreamDetachEventArgs args) {
            RaiseStreamDetachEvent(args, false);
        }

        public virtual void RaiseStreamDetachEvent(MediaStreamDetachEventArgs args, bool raiseAsync) {
            if (args == null) throw new ArgumentNullException(nameof(args));
            RaiseEvent(StreamDetachEvent, args, raiseAsync);
        }

        #endregion Public Methods

        #region Virtual Methods

        /// <summary>
        /// The empty subscribe and unsubscribe hooks add no work of their own.
        /// </summary>
        protected override void OnSubscribe() {
        }

        protected override void OnUnsubscribe() {
        }

        #endregion Virtual Methods
    }
}
