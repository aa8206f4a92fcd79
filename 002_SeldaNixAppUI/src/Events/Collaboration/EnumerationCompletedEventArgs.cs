using System;
using System.Collections.Generic;
using SeldaNix.ApplicationCore.DTOs;

namespace SeldaNix.AppUI.Events.Collaboration
{
    /// <summary>
    /// The applications found by an enumeration, by process id.
    /// </summary>
    public class EnumerationCompletedEventArgs : EventArgs
    {
        public EnumerationCompletedEventArgs(Dictionary<int, ApplicationDescriptor> descriptors)
        {
            Descriptors = descriptors;
        }

        public Dictionary<int, ApplicationDescriptor> Descriptors { get; }
    }
}
