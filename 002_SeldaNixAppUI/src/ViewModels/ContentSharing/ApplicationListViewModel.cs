namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Data;
    using System.Windows.Input;

    using SeldaNix.ApplicationCore.DTOs;
    using SeldaNix.ApplicationCore.Interfaces;
    using SeldaNix.ApplicationCore.Utilities;
    using SeldaNix.AppUI.DTOs.ContentSharing;
    using SeldaNix.AppUI.Events.ContentSharing;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Attributes;
    using SeldaNix.Logging.Interfaces;

    using Prism.Commands;
    using Prism.Mvvm;

    #endregion                       // Using directives

    /// <summary>
    /// Class used as the view model representation of the application list
    /// </summary>
    [Logger(Name = "ApplicationList")]
    public sealed class ApplicationListViewModel : BindableBase
    {
        #region Private data members

        /// <summary>
        /// The common logger interface used throughout the app
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The application manager
        /// </summary>
        private readonly IApplicationManager applicationManager;

        /// <summary>
        /// The view model title
        /// </summary>
        private string title;

        /// <summary>
        /// The application list descriptor view models
        /// </summary>
        private ObservableCollection<ApplicationDescriptorViewModel> items;

        /// <summary>
        /// The current content share selection
        /// </summary>
        private ContentShareSelection currentSelection;

        /// <summary>
        /// Gets a value indicating whether loading is already in progress
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// The method to execute when the view loaded event is invoked
        /// </summary>
        private DelegateCommand loadCommand;

        /// <summary>
        /// The method to execute when the view unloaded event is invoked
        /// </summary>
        private DelegateCommand unloadCommand;

        /// <summary>
        /// The method to execute when an app or window item is selected
        /// </summary>
        private DelegateCommand<BaseDescriptorViewModel> selectedCommand;

        #endregion                 // Private data members

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationListViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <exception cref="ArgumentNullException">
        /// Failed to create application list view model
        /// </exception>
        public ApplicationListViewModel(IApplicationManager applicationManager)
            : this(applicationManager, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationListViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="initialApplicationList">The initial application list to display</param>
        /// <exception cref="ArgumentNullException">
        /// Failed to create application list view model
        /// </exception>
        public ApplicationListViewModel(
            IApplicationManager applicationManager,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList)
            : this(applicationManager, initialApplicationList, null)
        {
        }

        /// <summary>
        /// The private object for thread synchronization
        /// </summary>
        private readonly object objectLocker = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationListViewModel" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager</param>
        /// <param name="initialApplicationList">The initial application list to display</param>
        /// <param name="selectedItem">The selected item</param>
        /// <exception cref="ArgumentNullException">
        /// Failed to create application list view model
        /// </exception>
        public ApplicationListViewModel(
            IApplicationManager applicationManager,
            IReadOnlyCollection<ApplicationDescriptor> initialApplicationList,
            ContentShareSelection selectedItem)
        {
            // A null manager is rejected up front because every list, selection and dispatcher
            // step below goes through it.
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create application list view model");
            }

            this.applicationManager = applicationManager;

            if (selectedItem != null)
            {
                // Only Application and Window selections are kept; Desktop or None selections are
                // ignored, so this list never marks a whole-screen choice.
                if (selectedItem.ShareType == UIContentShareType.Application
                    || selectedItem.ShareType == UIContentShareType.Window)
                {
                    // A deep copy is stored so later changes to the caller's object do not alter
                    // this list's selection.
                    Selection = selectedItem.DeepCopy();
                }
            }

            // The logger must exist before LoadList runs, because loading an empty list logs a
            // warning through it.
            this.logger = new LazyLogger<ApplicationListViewModel>();

            if (initialApplicationList != null)
            {
                // The list is loaded after Selection is set, so the selection pass at the end of
                // loading can mark the preset item in the new list.
                LoadList(initialApplicationList);
            }
        }

        #endregion                 // Ctors

        /// <summary>
        /// The event to fire when the application list is canceled
        /// </summary>
        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;

        /// <summary>
        /// The event to fire when the application list selection changes
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        #region Public Properties

        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.SetProperty(ref this.title, value);
            }
        }

        /// <summary>
        /// Gets or sets the application list
        /// </summary>
        public ObservableCollection<ApplicationDescriptorViewModel> ApplicationList
        {
            get
            {
                return this.items;
            }

            set
            {
                this.SetProperty(ref this.items, value);
            }
        }

        /// <summary>
        /// Gets or sets the application list view model
        /// </summary>
        public ICollectionView ApplicationListView { get; set; }

        /// <summary>
        /// Gets or sets the current selection
        /// </summary>
        public ContentShareSelection Selection
        {
            get
            {
                return this.currentSelection;
            }

            set
            {
                this.SetProperty(ref this.currentSelection, value);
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
        private async void OnExecuteLoadCommand()
        {
            // LoadAsync catches and logs its own failures, so nothing escapes this async void
            // handler. Nothing runs after the await, so resuming off the UI thread is harmless
            // here.
            await this.LoadAsync().ConfigureAwait(false);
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
            this.Unload();
        }

        /// <summary>
        /// The method to execute when an app or window item is selected
        /// </summary>
        public ICommand SelectedCommand
        {
            get
            {
                return this.selectedCommand ?? (this.selectedCommand = new DelegateCommand<BaseDescriptorViewModel>(this.OnExecuteSelectedCommand));
            }
        }

        /// <summary>
        /// Performs the selection processing for the view
        /// </summary>
        /// <param name="obj">The item to process</param>
        private void OnExecuteSelectedCommand(BaseDescriptorViewModel obj)
        {
            // Null items and items of type None are ignored, and no event fires for them.
            if (obj == null
                || obj.ItemType == UIContentShareType.None)
            {
                // Should never happen
                return;
            }

            ContentShareSelection selection = null;
            if (obj.ItemType == UIContentShareType.Application)
            {
                // If the item's type does not match its class, the "as" cast yields null, the
                // helper returns null, and no event fires.
                selection = ContentShareSelectionFromApplicationDescriptor(obj as ApplicationDescriptorViewModel);
            }
            else if (obj.ItemType == UIContentShareType.Window)
            {
                selection = ContentShareSelectionFromWindowDescriptor(obj as WindowDescriptorViewModel);
            }

            if (selection != null)
            {
                this.FireSelectedEvent(selection);
            }
        }

        #endregion                 // Public Properties

        #region Public methods

        /// <summary>
        /// Loads the list of applications to display
        /// </summary>
        /// <returns>Nothing</returns>
        public async Task LoadAsync()
        {
            // A call made while a load is running returns at once instead of queueing, so at most
            // one enumeration runs at a time.
            lock (this.objectLocker)
            {
                if (this.isLoading)
                {
                    return;
                }

                this.isLoading = true;
            }

            try
            {
                // ConfigureAwait(true) resumes on the captured context, so LoadList normally finds
                // it is already on the dispatcher thread. The map is keyed by int, and the order
                // of its values is not defined.
                Dictionary<int, ApplicationDescriptor> descriptorMap =
                    await AppEnumerator.GetApplications(this.logger).ConfigureAwait(true);

                List<ApplicationDescriptor> descriptorList =
                    descriptorMap.Values.ToList();

                this.LoadList(descriptorList);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the list keeps whatever it showed
                // before.
                logger.Error($"Failed to load application list - {ex}");
            }
            finally
            {
                // The flag is cleared in finally so a failed enumeration does not block later
                // loads.
                lock (objectLocker)
                {
                    this.isLoading = false;
                }
            }
        }

        /// <summary>
        /// Performs the unloading processing for the view
        /// </summary>
        public void Unload()
        {
            this.ClearList();
        }

        /// <summary>
        /// Sets the content share selection
        /// </summary>
        /// <param name="selection">
        /// The new content share selection
        /// </param>
        public void SetSelection(
            ContentShareSelection selection)
        {
            // This is a reference check: passing the same instance again does nothing. An equal
            // but distinct object still goes through the full clear-and-mark pass.
            if (selection == this.currentSelection)
            {
                return;
            }

            // Selection marks are bound view model state, so they are changed on the dispatcher
            // thread.
            if (applicationManager.Dispatcher.HasThreadAccess)
            {
                this.SetSelectionInternal(selection);
            }
            else
            {
                applicationManager.Dispatcher.Run(() =>
                {
                    this.SetSelectionInternal(selection);
                });
            }
        }

        #endregion              // Public methods

        #region Private methods

        /// <summary>
        /// Creates a content share selection instance from an application descriptor view model
        /// </summary>
        /// <param name="appDescriptor">
        /// The application descriptor view model used to create
        /// the content share selection
        /// </param>
        /// <returns>
        /// The new content share selection
        /// </returns>
        private static ContentShareSelection ContentShareSelectionFromApplicationDescriptor(
            ApplicationDescriptorViewModel appDescriptor)
        {
            if (appDescriptor == null)
            {
                return null;
            }

            // Null strings become empty, except WindowTitle, which is passed through as is.
            // WindowHandle is not set for an application selection.
            return new ContentShareSelection()
            {
                ShareType = appDescriptor.ItemType,
                MonitorId = appDescriptor.MonitorId != null ? string.Copy(appDescriptor.MonitorId) : string.Empty,
                MonitorNumber = appDescriptor.MonitorNumber,
                ApplicationId = appDescriptor.ApplicationId,
                ApplicationName = appDescriptor.ApplicationName != null ? string.Copy(appDescriptor.ApplicationName) : string.Empty,
                WindowTitle = appDescriptor.WindowTitle,
                Icon = new AppIcon(appDescriptor.IconBase64)
            };
        }

        /// <summary>
        /// Creates a content share selection instance from a window descriptor view model
        /// </summary>
        /// <param name="winDescriptor">
        /// The window descriptor view model used to create
        /// the content share selection
        /// </param>
        /// <returns>
        /// The new content share selection
        /// </returns>
        private static ContentShareSelection ContentShareSelectionFromWindowDescriptor(
            WindowDescriptorViewModel winDescriptor)
        {
            if (winDescriptor == null)
            {
                return null;
            }

            // Unlike the application case, this copies WindowHandle, which is what window matching
            // compares.
            return new ContentShareSelection()
            {
                ShareType = winDescriptor.ItemType,
                MonitorId = winDescriptor.MonitorId != null ? string.Copy(winDescriptor.MonitorId) : string.Empty,
                MonitorNumber = winDescriptor.MonitorNumber,
                ApplicationId = winDescriptor.ApplicationId,
                ApplicationName = winDescriptor.ApplicationName != null ? string.Copy(winDescriptor.ApplicationName) : string.Empty,
                WindowHandle = winDescriptor.WindowHandle,
                WindowTitle = winDescriptor.WindowTitle != null ? string.Copy(winDescriptor.WindowTitle) : string.Empty,
                Icon = new AppIcon(winDescriptor.IconBase64)
            };
        }

        /// <summary>
        /// Modifies the application descriptor list
        /// </summary>
        /// <param name="descriptorViewModelList">
        /// The list of application descriptor view models to modify
        /// </param>
        /// <returns>
        /// The new modified descriptor list
        /// </returns>
        private ObservableCollection<ApplicationDescriptorViewModel> ModifyApplicationList(
            ObservableCollection<ApplicationDescriptorViewModel> descriptorViewModelList)
        {
            // A null or empty list is returned unchanged, and this program's own entry is not
            // moved.
            if (descriptorViewModelList == null
                || descriptorViewModelList.Count == 0)
            {
                return descriptorViewModelList;
            }

            var descriptorList =
                descriptorViewModelList.ToList();

            // Only the first entry with this program's id is kept. The rest are dropped, and that
            // first entry is placed at the end of the list with its windows cleared. For example,
            // if this program has windows on two monitors and so two entries, only one entry
            // remains, and it is last.
            var myselfAppDescriptor =
                descriptorList.FirstOrDefault(
                    item => item.ApplicationId == this.applicationManager.AppId);

            descriptorList.RemoveAll(
                item => item.ApplicationId == this.applicationManager.AppId);

            // Don't share anything associated with the app's own windows
            // Note that application windows on our main monitor will appear as a list of app items
            myselfAppDescriptor?.WindowList?.Clear();

            // Note that myself descriptor, if present, is added at the end of the list
            if (myselfAppDescriptor != null)
            {
                descriptorList.Add(myselfAppDescriptor);
            }

            return new ObservableCollection<ApplicationDescriptorViewModel>(descriptorList);
        }

        /// <summary>
        /// Loads the app/window list
        /// </summary>
        /// <param name="applicationList">The application list to load</param>
        private void LoadList(
            IReadOnlyCollection<ApplicationDescriptor> applicationList)
        {
            // When called off the dispatcher thread, this uses RunAsync, so the list may not be
            // updated yet when LoadList returns.
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                this.LoadListInternal(applicationList);
            }
            else
            {
                this.applicationManager.Dispatcher.RunAsync(() =>
                {
                    this.LoadListInternal(applicationList);
                });
            }
        }

        /// <summary>
        /// Loads the app/window list
        /// </summary>
        /// <param name="descriptorList">The view model content share list to load</param>
        private void LoadListInternal(
            IReadOnlyCollection<ApplicationDescriptor> descriptorList)
        {
            lock (objectLocker)
            {
                // Empty input clears both the list and the selection marks.
                if (descriptorList == null
                    || descriptorList.Count == 0)
                {
                    this.logger.Warn("Application list is empty");
                    this.ClearListInternal();
                    return;
                }

                var viewModelDescriptorList = new ObservableCollection<ApplicationDescriptorViewModel>();
                foreach (var appDescriptor in descriptorList)
                {
                    if (appDescriptor == null)
                    {
                        continue;
                    }

                    // An application whose windows are on one monitor gets one entry. An
                    // application spread over several monitors gets one entry per monitor id, each
                    // holding only that monitor's windows. For example, an application on monitors
                    // 1 and 2 gives two entries with the same ApplicationId and different
                    // MonitorId.
                    if (appDescriptor.WindowsOnMultipleMonitors == false)
                    {
                        var viewModelDescriptor = new ApplicationDescriptorViewModel(appDescriptor);
                        viewModelDescriptorList.Add(viewModelDescriptor);
                    }
                    else
                    {
                        var monitorIds = appDescriptor.MonitorIds;
                        // With no monitor ids to split by, the application falls back to a single
                        // entry.
                        if (monitorIds == null
                            || monitorIds.Count == 0)
                        {
                            var viewModelDescriptor = new ApplicationDescriptorViewModel(appDescriptor);
                            viewModelDescriptorList.Add(viewModelDescriptor);
                        }
                        else
                        {
                            foreach (var id in monitorIds)
                            {
                                // Null monitor ids are skipped, so fewer entries than ids may be
                                // produced.
                                if (id == null)
                                {
                                    continue;
                                }

                                // The copy takes its MonitorId from the loop, and its windows are
                                // added below, filtered to that monitor.
                                var monitorSpecificDescriptor =
                                    new ApplicationDescriptor(appDescriptor)
                                    {
                                        MonitorId = id
                                    };

                                var windowList =
                                    appDescriptor.GetWindowsByMonitor(id);
                                if (windowList != null
                                    && windowList.Count > 0)
                                {
                                    foreach (var window in windowList)
                                    {
                                        if (window == null)
                                        {
                                            continue;
                                        }

                                        monitorSpecificDescriptor.AddWindow(window, id);
                                    }
                                }

                                var viewModelDescriptor =
                                    new ApplicationDescriptorViewModel(monitorSpecificDescriptor);
                                viewModelDescriptorList.Add(viewModelDescriptor);
                            }
                        }
                    }
                }

                // The order matters: first this program's own entry is handled, then the list is
                // published, and only then are selection marks applied to the new view models.
                var updatedDescriptorList = this.ModifyApplicationList(viewModelDescriptorList);
                this.SetApplicationList(updatedDescriptorList);
                // The previous selection is re-applied to the fresh items. If it is no longer in
                // the list, Selection ends up null.
                this.SetSelectionInternal(this.Selection);
            }
        }

        /// <summary>
        /// Sets the list of applications
        /// </summary>
        /// <param name="applicationList">
        /// The list of applications to set
        /// </param>
        private void SetApplicationList(
            ObservableCollection<ApplicationDescriptorViewModel> applicationList)
        {
            lock (objectLocker)
            {
                if (applicationList == null
                    || applicationList.Count == 0)
                {
                    this.logger.Warn("Application list will be set to the empty list");
                }

                this.ApplicationList = applicationList;
                // A new collection view is built over each new list, so the view always wraps the
                // current collection.
                this.ApplicationListView = new CollectionViewSource() { Source = this.ApplicationList }.View;
            }
        }

        /// <summary>
        /// Clear the current list of applications
        /// </summary>
        /// <param name="resetSelectedItem">Should the selected item be reset</param>
        private void ClearList(
            bool resetSelectedItem = true)
        {
            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                this.ClearListInternal(resetSelectedItem);
            }
            else
            {
                this.applicationManager.Dispatcher.Run(() =>
                {
                    this.ClearListInternal(resetSelectedItem);
                });
            }
        }

        /// <summary>
        /// Clear the current list of applications
        /// </summary>
        /// <param name="resetSelectedItem">Should the selected item be reset</param>
        private void ClearListInternal(
            bool resetSelectedItem = true)
        {
            lock (objectLocker)
            {
                // The list is replaced with a new empty collection rather than cleared in place,
                // so bindings see a property change.
                this.ApplicationList = new ObservableCollection<ApplicationDescriptorViewModel>();

                // The selection reset is on by default, so Unload clears Selection as well as the
                // items.
                if (resetSelectedItem)
                {
                    ClearSelectionInternal();
                }
            }
        }

        /// <summary>
        /// Finds a view model descriptor that matches
        /// the specified content share selection
        /// </summary>
        /// <param name="selection">
        /// The content share selection to evaluate
        /// </param>
        /// <returns>
        /// The base view model descriptor that partially or completely
        /// matches the content share selection
        /// </returns>
        private BaseDescriptorViewModel FindDescriptor(
            ContentShareSelection selection)
        {
            BaseDescriptorViewModel descriptor = null;

            if (this.applicationManager.Dispatcher.HasThreadAccess)
            {
                descriptor = this.FindDescriptorInternal(selection);
            }
            else
            {
                // The search is handed to the dispatcher, and the local variable is assigned from
                // inside the delegate.
                this.applicationManager.Dispatcher.Run(() =>
                {
                    descriptor = this.FindDescriptorInternal(selection);
                });
            }

            return descriptor;
        }

        /// <summary>
        /// Finds a view model descriptor that matches
        /// the specified content share selection
        /// </summary>
        /// <param name="selection">
        /// The content share selection to evaluate
        /// </param>
        /// <returns>
        /// The base view model descriptor that partially or completely
        /// matches the content share selection
        /// </returns>
        private BaseDescriptorViewModel FindDescriptorInternal(
            ContentShareSelection selection)
        {
            lock (this.objectLocker)
            {
                // A null selection, or one of another type such as Desktop, matches nothing.
                if (selection == null)
                {
                    return null;
                }

                if (selection.ShareType == UIContentShareType.Application)
                {
                    return this.FindApplicationDescriptorInternal(selection);
                }

                if (selection.ShareType == UIContentShareType.Window)
                {
                    return this.FindWindowDescriptorInternal(selection);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a view model application descriptor that matches
        /// the specified content share selection
        /// </summary>
        /// <param name="selection">
        /// The content share selection to evaluate
        /// </param>
        /// <returns>
        /// The application descriptor view model that partially or completely
        /// matches the content share selection
        /// </returns>
        private BaseDescriptorViewModel FindApplicationDescriptorInternal(
            ContentShareSelection selection)
        {
            lock (this.objectLocker)
            {
                // Application items match on type, monitor number and ApplicationId. Split entries
                // share an ApplicationId, so the monitor number is what tells them apart.
                if (selection == null
                    || this.ApplicationList == null
                    || selection.ShareType != UIContentShareType.Application)
                {
                    return null;
                }

                foreach (var descendant in this.ApplicationList)
                {
                    if (CompareSelectionWithViewModel(selection, descendant))
                    {
                        return descendant;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a view model window descriptor that matches
        /// the specified content share selection
        /// </summary>
        /// <param name="selection">
        /// The content share selection to evaluate
        /// </param>
        /// <returns>
        /// The window descriptor view model that partially or completely
        /// matches the content share selection
        /// </returns>
        private BaseDescriptorViewModel FindWindowDescriptorInternal(
            ContentShareSelection selection)
        {
            lock (this.objectLocker)
            {
                if (selection == null
                    || this.ApplicationList == null
                    || selection.ShareType != UIContentShareType.Window)
                {
                    return null;
                }

                // Windows under every application entry are searched, and the first window
                // matching type, monitor number and handle wins.
                foreach (var ancestor in this.ApplicationList)
                {
                    if (ancestor.WindowList != null)
                    {
                        foreach (var descendant in ancestor.WindowList)
                        {
                            if (CompareSelectionWithViewModel(selection, descendant))
                            {
                                return descendant;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the content share selection
        /// </summary>
        /// <param name="selection">
        /// The new content share selection
        /// </param>
        private void SetSelectionInternal(
            ContentShareSelection selection)
        {
            // All marks are cleared first, so at most one item is ever marked selected. If no item
            // matches, Selection stays null.
            lock (this.objectLocker)
            {
                // Clear the previous selection state
                ClearSelectionInternal();

                // Find the overall descriptor associated with the selection
                BaseDescriptorViewModel descriptor =
                    this.FindDescriptorInternal(selection);

                // No overall descriptor found - no selection
                if (descriptor == null)
                {
                    // The selection will remain cleared
                    return;
                }

                // Found the descriptor - mark it as selected
                descriptor.IsSelected = true;

                // Save it as selected
                this.Selection = selection.DeepCopy();
            }
        }

        /// <summary>
        /// Clears the content share selection
        /// </summary>
        private void ClearSelectionInternal()
        {
            lock (this.objectLocker)
            {
                // With no list, this returns before Selection is reset, so the previous selection
                // survives.
                if (this.ApplicationList == null)
                {
                    return;
                }

                foreach (var appDescriptor in this.ApplicationList)
                {
                    if (appDescriptor != null)
                    {
                        // Clear the application
                        appDescriptor.IsSelected = false;

                        if (appDescriptor.WindowList != null
                            && appDescriptor.WindowList.Count > 0)
                        {
                            // Clear each window
                            foreach (var winDescriptor in appDescriptor.WindowList)
                            {
                                if (winDescriptor != null)
                                {
                                    winDescriptor.IsSelected = false;
                                }
                            }
                        }
                    }
                }

                // Clear the selection
                this.Selection = null;
            }
        }

        /// <summary>
        /// Determines if a view model descriptor is the target of 
        /// the selection
        /// </summary>
        /// <param name="selection">The content sharing target</param>
        /// <param name="viewModel">The content descriptor we are evaluating</param>
        /// <returns>
        /// True if the content descriptor and the content sharing target match,
        /// False otherwise
        /// </returns>
        private static bool CompareSelectionWithViewModel(
            ContentShareSelection selection,
            BaseDescriptorViewModel viewModel)
        {
            if (selection == null
                || viewModel == null)
            {
                return false;
            }

            // A type mismatch rejects the item early, so an application selection can never match
            // a window item, and the reverse.
            if (selection.ShareType != viewModel.ItemType)
            {
                return false;
            }

            // The monitor number must also match, because the same application or window can
            // appear under each monitor it spans.
            if (selection.MonitorNumber != viewModel.MonitorNumber)
            {
                return false;
            }

            if (selection.ShareType == UIContentShareType.Application)
            {
                if (selection.ApplicationId == viewModel.ApplicationId)
                {
                    return true;
                }
            }
            else if (selection.ShareType == UIContentShareType.Window)
            {
                // If the item is not a window view model, the comparison uses a null handle.
                var win = viewModel as WindowDescriptorViewModel;
                if (selection.WindowHandle == win?.WindowHandle)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fires the canceled event notifying subscribers that the
        /// app list has been canceled
        /// </summary>
        private void FireCanceledEvent()
        {
            this.CanceledEvent?.Invoke(this, new ContentShareCanceledEventArgs());
        }

        /// <summary>
        /// Fires the selected event notifying subscribers that the
        /// app list selection was made
        /// </summary>
        /// <param name="selection">The content share selection</param>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            // With no subscribers, this returns early and no copy is made.
            if (this.SelectedEvent == null)
            {
                return;
            }

            // Subscribers get a deep copy, so they cannot change this list's own selection through
            // it.
            var args = new ContentShareSelectedEventArgs()
            {
                Selection = selection?.DeepCopy()
            };

            this.SelectedEvent(this, args);
        }

        #endregion              // Private methods
    }
}
