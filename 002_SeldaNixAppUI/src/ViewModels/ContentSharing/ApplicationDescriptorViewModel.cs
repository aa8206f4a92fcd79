namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    #region Using directives

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.AppUI.DTOs.ContentSharing;

    #endregion                       // Using directives

    /// <summary>
    /// Class used to contain application descriptor data
    /// </summary>
    public sealed class ApplicationDescriptorViewModel : BaseDescriptorViewModel
    {
        /// <summary>
        /// The show window list flag
        /// </summary>
        private bool showWindowList;

        /// <summary>
        /// The windows that this application owns
        /// </summary>
        private ObservableCollection<WindowDescriptorViewModel> windows;

        /// <summary>
        /// The window title
        /// </summary>
        private string windowTitle;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationDescriptorViewModel"/> class.
        /// </summary>
        /// <param name="descriptor">
        /// The descriptor used to initialize the new
        /// instance of the <see cref="ApplicationDescriptorViewModel"/> class.
        /// </param>
        public ApplicationDescriptorViewModel(ApplicationDescriptor descriptor)
        {
            // A descriptor is required, because every property below is copied from it.
            if (descriptor == null)
            {
                throw new ArgumentNullException(nameof(descriptor), "Failed to create the application descriptor view model");
            }

            this.SetValues(descriptor);
        }

        /// <summary>
        /// Gets or sets the window title
        /// </summary>
        public string WindowTitle
        {
            get
            {
                return this.windowTitle;
            }

            set
            {
                this.SetProperty(ref this.windowTitle, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether to show the windows for this application
        /// </summary>
        public bool ShowWindowList
        {
            get
            {
                return this.showWindowList;
            }

            set
            {
                this.SetProperty(ref this.showWindowList, value);
            }
        }

        /// <summary>
        /// Gets list of windows associated with this application
        /// </summary>
        public ObservableCollection<WindowDescriptorViewModel> WindowList
        {
            get
            {
                return this.windows;
            }

            set
            {
                this.SetProperty(ref this.windows, value);
            }
        }

        /// <summary>
        /// Gets a value indicating this is an app with windows on multiple monitors
        /// </summary>
        public bool IsAppWithWindowsOnMultipleMonitors { get; private set; }

        /// <summary>
        /// Sets the values from the supplied descriptor
        /// </summary>
        /// <param name="descriptor">
        /// The descriptor to use to initialize
        /// this view model descriptor
        /// </param>
        private void SetValues(
            ApplicationDescriptor descriptor)
        {
            if (descriptor == null)
            {
                return;
            }

            // The type is always Application, even for an entry created for one monitor of a
            // multi-monitor application.
            this.ItemType = UIContentShareType.Application;
            // A null MonitorId or Title becomes empty, but MainWindowTitle is passed through
            // unchanged.
            this.MonitorId = descriptor.MonitorId != null ? string.Copy(descriptor.MonitorId) : string.Empty;
            this.IconBase64 = new AppIcon(descriptor.ApplicationIcon);
            this.ApplicationId = descriptor.Id;
            this.ApplicationName = descriptor.Title != null ? string.Copy(descriptor.Title) : string.Empty;
            this.WindowTitle = descriptor.MainWindowTitle;
            this.IsAppWithWindowsOnMultipleMonitors = descriptor.WindowsOnMultipleMonitors;

            var windowList =
                descriptor.Windows;

            var windowListViewModel =
                new ObservableCollection<WindowDescriptorViewModel>();

            // WindowList is never null after this runs. Null windows are skipped, so the count can
            // be lower than the source list's.
            if (windowList != null
                && windowList.Any())
            {
                foreach (var item in windowList)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    var viewModelDescriptor = new WindowDescriptorViewModel(item);
                    windowListViewModel.Add(viewModelDescriptor);
                }
            }

            this.WindowList = windowListViewModel;

            // The window list is shown only for two or more windows; with zero or one window the
            // flag keeps its default of false. This never sets the flag back to false.
            if (this.WindowList.Count > 1)
            {
                this.ShowWindowList = true;
            }
        }
    }
}
