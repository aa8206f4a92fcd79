/*
 * Wraps a WindowDescriptor for binding. The constructor rejects a null descriptor, then copies its
 * device, icon, application and window fields into change-notifying properties and marks the item
 * as a window share. Each property setter raises PropertyChanged only when the value actually
 * changes.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.ApplicationCore.DTOs;
using System;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// View model class of <see cref="WindowDescriptor"/>.
    /// </summary>
    public sealed class WindowDescriptorViewModel : BaseDescriptorViewModel
    {
        private ulong windowHandle;
        private string windowTitle;

        /// <summary>
        /// Constructs a WindowDescriptorViewModel
        /// </summary>
        public WindowDescriptorViewModel(WindowDescriptor descriptor)
        {
            if (descriptor == null)
            {
                throw new ArgumentNullException(nameof(descriptor), "Failed to create the window descriptor view model");
            }

            SetValues(descriptor);
        }

        /// <summary>
        /// Gets or sets window handle
        /// </summary>
        public ulong WindowHandle
        {
            get { return windowHandle; }
            set { SetProperty(ref windowHandle, value); }
        }

        /// <summary>
        /// Gets or sets window title
        /// </summary>
        public string WindowTitle
        {
            get { return windowTitle; }
            set { SetProperty(ref windowTitle, value); }
        }

        private void SetValues(WindowDescriptor descriptor)
        {
            if (descriptor == null) 
            {
                return;
            }

            // Always set to Window, whatever the descriptor holds, so bound views treat every
            // instance as a window item.
            ItemType = UIContentShareType.Window;
            
            DeviceName = descriptor.DeviceName;
            // The base class setter also raises a change for Icon, so the image binding picks up
            // the new icon without a separate notification.
            IconBase64 = descriptor.ApplicationIcon;
            ApplicationId = descriptor.ApplicationId;
            ApplicationName = descriptor.ApplicationName;
            WindowHandle = descriptor.Handle;
            WindowTitle = descriptor.Title;
        }
    }
}
