using System;
using System.Collections.ObjectModel;
using SeldaNix.AppUI.DTOs;

namespace SeldaNix.AppUI.Events
{
    /// <summary>
    /// A completed drag in a device list: the dragged device, the device it now stands before
    /// (null at the end) and the reordered list.
    /// </summary>
    public class DragEventArgs : EventArgs
    {
        public DragEventArgs(Device source, Device target, ObservableCollection<Device> items)
        {
            Source = source;
            Target = target;
            Items = items;
        }

        public Device Source { get; }

        public Device Target { get; }

        public ObservableCollection<Device> Items { get; }
    }
}
