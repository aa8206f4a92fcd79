using System;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.Common.Utilities;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    /// <summary>
    /// Manages the window descriptor
    /// </summary>
    public sealed class WindowDescriptorViewModel : BaseDescriptorViewModel
    {
        #region Fields

        /// <summary>
        /// The backing to the window handle
        /// </summary>
        private ulong windowHandle;

        /// <summary>
        /// The backing field for title
        /// </summary>
        private string windowTitle;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates an instance of the window descriptor
        /// </summary>
        /// <param name="descriptor"></param>
        public WindowDescriptorViewModel(WindowDescriptor descriptor) 
        {
            // Check it out
            if (descriptor == null)
            {
                // The null check in SetValues cannot trigger from here, because this check runs
                // first.
                throw new ArgumentNullException(nameof(descriptor), "Failed to create the window descriptor view model");
            }

            // Set the content now
            SetValues(descriptor);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the window handle
        /// </summary>
        public ulong WindowHandle
        {
            get { return this.windowHandle; }
            set { SetProperty(ref this.windowHandle, value); }
        }

        /// <summary>
        /// Gets or sets the window title
        /// </summary>
        public string WindowTitle
        {
            get { return this.windowTitle; }
            set { SetProperty(ref this.windowTitle, value); }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the values on this object
        /// </summary>
        /// <param name="descriptor"></param>
        private void SetValues(WindowDescriptor descriptor)
        {
            // Check it out
            if(descriptor == null)
            {
                return;
            }

            //  Set common values
            this.ItemType = UIContentShareType.Window;
            // Null text fields become empty strings, so bindings never see null. This set also
            // updates MonitorNumber through the base setter.
            this.MonitorId = descriptor.MonitorId != null ? String.Copy(descriptor.MonitorId) : String.Empty;
            // An AppIcon is always created, even when the descriptor has no icon, so IconBase64 is
            // never null for a window item.
            this.IconBase64 = new AppIcon(descriptor.ApplicationIcon);
            this.ApplicationId = descriptor.ApplicationId;
            this.ApplicationName = descriptor.ApplicationName != null ? String.Copy(descriptor.ApplicationName) : String.Empty;


            // Set the window specific values
            this.WindowHandle = descriptor.Handle;
            this.WindowTitle = descriptor.Title != null ? String.Copy(descriptor.Title) : String.Empty;
        }
        #endregion Methods
    }
}
