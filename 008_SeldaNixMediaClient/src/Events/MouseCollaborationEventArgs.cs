using System;

namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs.Rdc;

    /// <summary>
    /// Mouse Collaboration event args
    /// </summary>
    public sealed class MouseCollaborationEventArgs : EventArgs
    {
        /// <summary>
        /// Mouse Collaboration data
        /// </summary>
        public MouseCollaborationObject MouseCollaborationObject { get; }

        /// <summary>
        /// Mouse Collaboration event
        /// </summary>
        /// <param name="mouseMouseCollaborationObject">Mouse collaboration object</param>
        public MouseCollaborationEventArgs(MouseCollaborationObject mouseMouseCollaborationObject)
        {
            // The collaboration object is stored by reference and may be null. This class has no
            // copy constructor or JSON attributes, unlike most event args here.
            this.MouseCollaborationObject = mouseMouseCollaborationObject;
        }
    }
}
