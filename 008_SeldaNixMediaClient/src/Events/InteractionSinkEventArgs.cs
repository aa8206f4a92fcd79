/*
 * Event data that hands an IInteractionSink to handlers.
 */
#region Using Directives

using SeldaNix.MediaClient.Interfaces;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{

    public sealed class InteractionSinkEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The sink is stored as given with no null check, and the public setter lets a handler
        /// replace it later.
        /// </summary>
        public InteractionSinkEventArgs(IInteractionSink interactionSink)
        {
            InteractionSink = interactionSink;

        }
        #endregion
        #region properties
        public IInteractionSink InteractionSink
        {
            get; set;
        }
        #endregion properties
    }
}
