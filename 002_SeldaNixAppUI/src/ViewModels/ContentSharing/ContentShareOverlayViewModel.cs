namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.AppUI.DTOs.ContentSharing;
    using SeldaNix.AppUI.Events.ContentSharing;
    using SeldaNix.AppUI.Properties;
    using SeldaNix.Common.Utilities;

    using Prism.Commands;
    using Prism.Mvvm;

    #endregion                   // Using directives

    /// <summary>
    /// Class used as the view model for one content share overlay window
    /// </summary>
    public class ContentShareOverlayViewModel : BindableBase
    {
        #region Private data members

        /// <summary>
        /// The screen info we are running on
        /// </summary>
        private readonly ScreenInfo screenInfo;

        /// <summary>
        /// The application list view model
        /// </summary>
        private ApplicationListViewModel applicationListViewModel;

        /// <summary>
        /// Is the sharing button hovered
        /// </summary>
        private bool isSharingButtonHovered;

        /// <summary>
        /// The method to execute when the view loaded event is invoked
        /// </summary>
        private DelegateCommand loadCommand;

        /// <summary>
        /// The method to execute when the view unloaded event is invoked
        /// </summary>
        private DelegateCommand unloadCommand;

        /// <summary>
        /// The method to execute when the cancel button is clicked
        /// </summary>
        private DelegateCommand cancelCommand;

        /// <summary>
        /// The method to execute when the share screen button is clicked
        /// </summary>
        private DelegateCommand screenSelectedCommand;

        #endregion                  // Private data members

        #region Public properties

        /// <summary>
        /// Gets the monitor info
        /// </summary>
        public MonitorInfo MonitorInfo
        {
            get
            {
                // The constructor rejects a null screen info and a null MonitorInfo, so this
                // returns a value for any constructed instance.
                return screenInfo?.MonitorInfo;
            }
        }

        /// <summary>
        /// Gets the initial overlay window title
        /// </summary>
        public string ButtonTitle
        {
            get { return Resources.ContentShareOverlayWindow_ClickHereToStartSharingText; }
        }

        /// <summary>
        /// Gets the app list title
        /// </summary>
        public string Title
        {
            get
            {
                // Appends the display number to the localized title; for display "2", this gives
                // the title text followed by " 2".
                return $"{Resources.ContentShareOverlay_AppList_Title} {this.DisplayNumber}";
            }
        }

        #endregion                      // Public properties

        #region Constructors

        /// <summary>
        /// Initializes new instance of the <see cref="ContentShareOverlayViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="screenInfo">The screen info associated with this window</param>
        public ContentShareOverlayViewModel(
            IApplicationManager applicationManager,
            ScreenInfo screenInfo)
            : this(applicationManager, screenInfo, null, null)
        {
        }

        /// <summary>
        /// Initializes new instance of the <see cref="ContentShareOverlayViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="screenInfo">The screen info associated with this window</param>
        /// <param name="initialApplicationList">The initial list of applications to load</param>
        public ContentShareOverlayViewModel(
            IApplicationManager applicationManager,
            ScreenInfo screenInfo,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList)
            : this(applicationManager, screenInfo, initialApplicationList, null)
        {
        }

        /// <summary>
        /// Initializes new instance of the <see cref="ContentShareOverlayViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="screenInfo">The screen info associated with this window</param>
        /// <param name="initialApplicationList">The initial list of applications to load</param>
        /// <param name="initialSelection">The initial content share selection</param>
        public ContentShareOverlayViewModel(
            IApplicationManager applicationManager,
            ScreenInfo screenInfo,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList,
            ContentShareSelection initialSelection)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create content share overlay view model");
            }

            if (screenInfo == null)
            {
                throw new ArgumentNullException(nameof(screenInfo), "Failed to create content share overlay view model");
            }

            // MonitorInfo is required because the share-screen command reads DeviceName from it.
            if (screenInfo.MonitorInfo == null)
            {
                throw new ArgumentException("Failed to create content share overlay view model - No MonitorInfo");
            }

            this.screenInfo = screenInfo;

            // The application list is created only for screens that show it; otherwise
            // ApplicationList stays null, and only whole-screen sharing can be offered.
            if (this.screenInfo.ShowAppList)
            {
                List<ApplicationDescriptor> descriptorList = null;
                if (initialApplicationList != null)
                {
                    // The caller's collection is copied so later changes to it do not reach the
                    // list view model.
                    descriptorList =
                        new List<ApplicationDescriptor>(initialApplicationList);
                }

                this.applicationListViewModel =
                    new ApplicationListViewModel(applicationManager, descriptorList, initialSelection);
                // List selections are re-raised from this overlay. The handler is removed again on
                // unload.
                this.applicationListViewModel.SelectedEvent += this.OnContentShareSelectedEvent;

            }

            // SetHoverValueCommand is get-only, so it can only be assigned here in the
            // constructor.
            this.SetHoverValueCommand = new DelegateCommand<object>(this.SetIsHovered);
        }

        #endregion                      // Constructors

        /// <summary>
        /// The event to fire when the content share cancel event occurs
        /// </summary>
        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;

        /// <summary>
        /// The event to fire when the content share selection event occurs
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether to show the app list
        /// </summary>
        public bool ShowAppList
        {
            get
            {
                return screenInfo.ShowAppList;
            }
        }

        /// <summary>
        /// Gets the display number for the associated monitor
        /// </summary>
        public string DisplayNumber
        {
            get
            {
                return screenInfo.DisplayNumber;
            }
        }

        /// <summary>
        /// Gets a value indicating whether to show escape text
        /// Note that we always want to display this information because we
        /// can never predict what happens as the window layout changes
        /// </summary>
        public bool ShowEscText
        {
            // This always returns true, whatever the layout or screen.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the application list
        /// </summary>
        public ApplicationListViewModel ApplicationList
        {
            get
            {
                return this.applicationListViewModel;
            }

            protected set
            {
                this.SetProperty(ref this.applicationListViewModel, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is the sharing button hovered
        /// </summary>
        public bool IsSharingButtonHovered
        {
            get
            {
                return this.isSharingButtonHovered;
            }

            set
            {
                this.SetProperty(ref this.isSharingButtonHovered, value);
            }
        }

        /// <summary>
        /// The method to execute when the view loaded event is invoked
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return this.loadCommand ?? (this.loadCommand = new DelegateCommand(this.OnExecuteLoadCommand));
            }
        }

        /// <summary>
        /// Performs the loading processing for the view
        /// </summary>
        private void OnExecuteLoadCommand()
        {
        }

        /// <summary>
        /// The method to execute when the view unloaded event is invoked
        /// </summary>
        public ICommand UnloadCommand
        {
            get
            {
                return this.unloadCommand ?? (this.unloadCommand = new DelegateCommand(this.OnExecuteUnloadCommand));
            }
        }

        /// <summary>
        /// Performs the unloading processing for the view
        /// </summary>
        private void OnExecuteUnloadCommand()
        {
            // Unload may run without a list, or more than once, so a missing list is a no-op.
            if (this.applicationListViewModel == null)
            {
                return;
            }

            // Unsubscribing drops the list's reference to this overlay before the field is
            // released.
            this.applicationListViewModel.SelectedEvent -= this.OnContentShareSelectedEvent;
            this.applicationListViewModel = null;
        }

        /// <summary>
        /// The method to execute when the cancel button is clicked
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand ?? (this.cancelCommand = new DelegateCommand(this.OnExecuteCancelCommand));
            }
        }

        /// <summary>
        /// Performs the cancel button processing for the view
        /// </summary>
        private void OnExecuteCancelCommand()
        {
            this.FireCanceledEvent();
        }

        /// <summary>
        /// The method to execute when the share screen button is clicked
        /// </summary>
        public DelegateCommand ScreenSelectedCommand
        {
            get
            {
                return this.screenSelectedCommand ?? (this.screenSelectedCommand = new DelegateCommand(this.OnExecuteScreenSelectedCommand));
            }
        }

        /// <summary>
        /// Performs the share screen button processing for the view
        /// </summary>
        private void OnExecuteScreenSelectedCommand()
        {
            // The monitor's device name becomes the selection's MonitorId, and the monitor number
            // is parsed from that same name.
            var monitorId = screenInfo.MonitorInfo.DeviceName;

            ContentShareSelection selection = new ContentShareSelection()
            {
                ShareType = UIContentShareType.Desktop,
                MonitorId = monitorId,
                MonitorNumber = MonitorUtilities.ParseMonitorNumber(monitorId)
            };

            FireSelectedEvent(selection);
        }

        #endregion                  // Public members

        #region Public methods

        /// <summary>
        /// Sets whether the sharing buttonis hovered
        /// </summary>
        /// <param name="obj">
        /// True if the sharing button is hovered
        /// </param>
        private void SetIsHovered(object obj)
        {
            // The command parameter must be a boolean; any other value makes this cast throw.
            this.IsSharingButtonHovered = (bool)obj;
        }

        /// <summary>
        /// The command to execute to set the hover value
        /// </summary>
        public ICommand SetHoverValueCommand { get; }

        #endregion                  // Public methods

        #region Private methods

        /// <summary>
        /// Called when the application list view model selection change event is fired
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="args">The event arguments</param>
        private void OnContentShareSelectedEvent(
            object sender,
            ContentShareSelectedEventArgs args)
        {
            // Null args are forwarded as a null selection rather than dropped.
            this.FireSelectedEvent(args?.Selection);
        }

        /// <summary>
        /// Fires the canceled event notifying subscribers that the
        /// overlay window has been canceled
        /// </summary>
        private void FireCanceledEvent()
        {
            this.CanceledEvent?.Invoke(this, new ContentShareCanceledEventArgs());
        }

        /// <summary>
        /// Fires the selected event notifying subscribers that the
        /// overlay window selection was made
        /// </summary>
        /// <param name="selection">The content share selection</param>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            if (this.SelectedEvent == null)
            {
                return;
            }

            // Each subscriber set receives a deep copy, and a null selection stays null through
            // the null-conditional call.
            var args = new ContentShareSelectedEventArgs()
            {
                Selection = selection?.DeepCopy()
            };

            this.SelectedEvent(this, args);
        }

        #endregion                  // Private methods
    }
}
