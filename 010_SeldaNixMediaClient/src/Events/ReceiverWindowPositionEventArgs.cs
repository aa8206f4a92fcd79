using System;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Events
{
    public sealed class ReceiverWindowPositionEventArgs : EventArgs
    {
        /// <summary>
        /// Neither value is validated, so handlers should allow for a null geometry; both are fixed
        /// once constructed.
        /// </summary>
        public ReceiverWindowPositionEventArgs(RECT position, ICAWindowGeometry geometry)
        {
            Position = position;
            Geometry = geometry;
        }

        /// <summary>
        /// Last know position of the CA window in desktop coordinates.
        /// </summary>
        public RECT Position { get; }

        /// <summary>
        /// Last know geometry of the CA window in desktop coordinates.
        /// </summary>
        public ICAWindowGeometry Geometry { get; }
    }
}
