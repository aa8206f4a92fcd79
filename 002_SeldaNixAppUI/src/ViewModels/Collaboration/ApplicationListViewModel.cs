/*
 * Keeps the share picker's rows in step with application descriptors and turns a clicked row into
 * a selection event. The constructor starts LoadAsync on a pool thread. LoadAsync merges
 * descriptors into descriptorsCollection by Id, builds or replaces rows through CreateViewModel on
 * the dispatcher, removes rows whose Id disappeared, and then restores the saved Selection.
 * Applications, descriptorsCollection, Selection and isLoading are shared between that thread and
 * the UI thread under objectLocker. SelectedCommand maps a row to a ContentShareSelection and
 * raises SelectedEvent. Moves of the main window update the SeldaNix row's device name, and
 * Dispose unhooks the handler and clears the list.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Utilities;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Interop;

namespace SeldaNix.AppUI.ViewModels.Collaboration
{
    /// <summary>
    /// View model for the share picker. Applications holds one row per application, or one row per
    /// monitor for an application with windows on several monitors. New rows go before the SeldaNix
    /// row, so that row stays last. SelectedEvent reports the user's pick as a DeepCopy.
    /// </summary>
    [Logger(Name = "ApplicationList")]
    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Will remove this message once we start using it")]
    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "We're ok fail quitely for this case")]
    public sealed class ApplicationListViewModel : Prism.Mvvm.BindableBase, IDisposable
    {
        /// <summary>
        /// Rows are recognised by exact ApplicationName equality with this value; AddDescriptor
        /// inserts before the first such row and OnMainWindowLocationChanged updates its device
        /// name.
        /// </summary>
        private const string SeldaNixAppName = "SeldaNix";

        // Core stuff
        private readonly ILogger logger;

        /// <summary>
        /// Source of the UI dispatcher, the main window and AppId; the constructor throws when it
        /// is null.
        /// </summary>
        private readonly IApplicationManager applicationManager;
        /// <summary>
        /// Maps a monitor device name to the screen number put into each outgoing selection.
        /// </summary>
        private readonly ScreensInfoSource screensInfo;
        /// <summary>
        /// Single-slot gate held for the body of LoadAsync and released in its finally block
        /// through ReleaseSemaphore.
        /// </summary>
        private readonly SemaphoreSlim semaphoreSlim;
        private string title;
        private ContentShareSelection currentSelection;
        private bool isLoading;
        /// <summary>
        /// Guards isLoading, descriptorsCollection and Applications. C# lock is reentrant, so
        /// nested calls take it again on the same thread without blocking, such as
        /// SetSelectionInternal calling ClearSelectionInternal and FindDescriptor.
        /// </summary>
        private readonly object objectLocker = new object();
        /// <summary>
        /// Holds the applications currently represented, keyed by ApplicationDescriptor.Id.
        /// ProcessDescriptor uses it to choose between adding and replacing rows, and UpdateAppList
        /// uses it to find Ids that disappeared.
        /// </summary>
        private readonly Dictionary<int, ApplicationDescriptor> descriptorsCollection = new Dictionary<int, ApplicationDescriptor>();
        private Prism.Commands.DelegateCommand<BaseDescriptorViewModel> selectedCommand;
        /// <summary>
        /// Set by Dispose(bool), so repeated Dispose calls do nothing.
        /// </summary>
        private bool disposedValue;

        #region Constructors,Destructor, & Dispose Method

        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;

        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        /// <summary>
        /// With no preselection and no descriptors, the background load finds nothing to merge and
        /// no selection to restore.
        /// </summary>
        public ApplicationListViewModel(IApplicationManager applicationManager, ScreensInfoSource screensInfo)
            : this(applicationManager, null, null, screensInfo)
        {
        }

        /// <summary>
        /// A preselection is kept only for Application or Window shares; any other type leaves
        /// Selection null.
        /// </summary>
        public ApplicationListViewModel(IApplicationManager applicationManager, ContentShareSelection selectedItem, IEnumerable<ApplicationDescriptor> appDescriptors, ScreensInfoSource screensInfo)
        {
            this.applicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create application list view model");

            if (selectedItem != null && (selectedItem.ShareType == UIContentShareType.Application || selectedItem.ShareType == UIContentShareType.Window))
            {
                Selection = selectedItem.DeepCopy();
            }

            semaphoreSlim = new SemaphoreSlim(1, 1);

            // Create logger for this class
            logger = new LazyLogger<ApplicationListViewModel>();

            Applications = new ObservableCollection<ApplicationDescriptorViewModel>();

            this.screensInfo = screensInfo;

            // Fire-and-forget: the constructor returns before any row exists, and LoadAsync logs
            // its own failures. The dictionary is built inside the task, so duplicate Ids make
            // ToDictionary throw there before LoadAsync starts, and no rows are loaded. A null
            // sequence passes null, and LoadAsync skips merging.
            Task.Run(() => LoadAsync(appDescriptors?.ToDictionary(x => x.Id)));

            // Track the main window moving between monitors
            applicationManager.AppMainWindow.LocationChanged += OnMainWindowLocationChanged;
        }

        /// <summary>
        /// Finds the monitor now holding the main window and writes its device name into the
        /// SeldaNix row, so that row reports the monitor SeldaNix is on. Nothing changes when no
        /// monitor is found or no such row exists. Only the first row with that name is updated.
        /// </summary>
        private void OnMainWindowLocationChanged(object sender, EventArgs e)
        {
            var monitorInfo = MonitorUtilities.GetMonitorFromHandle(new WindowInteropHelper(applicationManager.AppMainWindow).Handle);
            if (monitorInfo == null)
            {
                return;
            }
            var seldaNixDescriptor = Applications.FirstOrDefault(x => x.ApplicationName == SeldaNixAppName);
            if (seldaNixDescriptor != null)
            {
                seldaNixDescriptor.DeviceName = monitorInfo.DeviceName;
            }
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true. disposedValue is set in finally, so
        /// even if unhooking or ClearList throws, later calls return at once. The semaphore is
        /// disposed before the list is cleared, so a load still waiting to finish fails its
        /// Release, which ReleaseSemaphore logs.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            try
            {
                if (disposing)
                {
                    semaphoreSlim?.Dispose();
                    if (applicationManager.AppMainWindow != null)
                    {
                        applicationManager.AppMainWindow.LocationChanged -= OnMainWindowLocationChanged;
                    }
                    ClearList();
                }
            }
            finally
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// Passes false, so the finalizer touches no other object.
        /// </summary>
        ~ApplicationListViewModel()
        {
            // Do not change this code. Put clean-up code in 'Dispose (bool disposing)' method
            Dispose(false);
        }

        /// <summary>
        /// Dispose of the object created
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in 'Dispose (bool disposing)' method
            Dispose(true);
            // Finalization is no longer needed once managed cleanup has run.
            GC.SuppressFinalize(this);
        }

        #endregion Constructors,Destructor, & Dispose Method

        #region Properties

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        /// <summary>
        /// A plain auto-property: ClearListInternal assigns a new collection here without raising
        /// PropertyChanged.
        /// </summary>
        public ObservableCollection<ApplicationDescriptorViewModel> Applications { get; set; }

        public ContentShareSelection Selection
        {
            get => currentSelection;
            set => SetProperty(ref currentSelection, value);
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public ICommand SelectedCommand
        {
            get
            {
                return selectedCommand ?? (selectedCommand = new Prism.Commands.DelegateCommand<BaseDescriptorViewModel>(OnExecuteSelectedCommand));
            }
        }

        /// <summary>
        /// Only Application and Window rows produce a selection. Nothing is raised for None, for
        /// other types, or for a row whose runtime type does not match its ItemType, because the
        /// as-cast gives null and the helper returns null. The command does not change Selection or
        /// IsSelected; it only raises SelectedEvent.
        /// </summary>
        private void OnExecuteSelectedCommand(BaseDescriptorViewModel obj)
        {
            if (obj == null || obj.ItemType == UIContentShareType.None)
            {
                return;
            }

            ContentShareSelection selection = null;

            // Application
            if (obj.ItemType == UIContentShareType.Application)
            {
                var appDescriptor = obj as ApplicationDescriptorViewModel;
                selection = ContentShareSelectionFromApplicationDescriptor(appDescriptor);
            }
            // Window
            else if (obj.ItemType == UIContentShareType.Window)
            {
                var winDescriptor = obj as WindowDescriptorViewModel;
                selection = ContentShareSelectionFromWindowDescriptor(winDescriptor);
            }

            if (selection != null)
            {
                FireSelectedEvent(selection);
            }
        }

        #endregion Properties

        #region public Methods

        /// <summary>
        /// A call made while another load is running returns at once and its descriptors are
        /// dropped. isLoading is tested and set under objectLocker before the try block, so that
        /// early return also skips the finally that belongs to the running load. Errors are logged
        /// and not rethrown.
        /// </summary>
        public async Task LoadAsync(Dictionary<int, ApplicationDescriptor> appDescriptors)
        {
            lock (objectLocker)
            {
                if (isLoading)
                {
                    return;
                }
                else
                {
                    isLoading = true;
                }
            }

            try
            {
                await semaphoreSlim.WaitAsync();

                var descriptors = appDescriptors;

                // Process data
                if (descriptors != null && descriptors.Any())
                {
                    // Each descriptor is merged in turn: a known Id has its rows replaced, and a
                    // new Id is recorded and gets new rows. A null or empty dictionary skips this
                    // step and the removal step, so existing rows stay.
                    foreach (var descriptor in descriptors)
                    {
                        await ProcessDescriptor(descriptor.Value);
                    }

                    // Runs after the merge, so descriptorsCollection already holds every incoming
                    // Id. Example: stored {1, 2} and incoming {2, 3}. The loop replaces the rows
                    // for 2 and adds 3, leaving {1, 2, 3}; UpdateAppList then finds 1 to remove
                    // and nothing to add.
                    await UpdateAppList(descriptors);
                }

                // We have to restore prev selection
                if (Selection != null)
                {
                    // Passes the stored Selection. SetSelectionInternal sets the property to null
                    // first and assigns it again only if a matching row still exists, so a
                    // selection whose row vanished is dropped.
                    SetSelection(Selection);
                }
                return;
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to load application list - {ex}");
                return;
            }
            finally
            {
                ReleaseSemaphore();

                lock (objectLocker)
                {
                    isLoading = false;
                }
            }
        }

        /// <summary>
        /// Swallows and logs any failure, such as Release on a semaphore already disposed by
        /// Dispose, so the finally block in LoadAsync can still reset isLoading.
        /// </summary>
        private void ReleaseSemaphore()
        {
            try
            {
                semaphoreSlim?.Release();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to release semaphore - {ex}");
            }
        }

        /// <summary>
        /// Reads and writes descriptorsCollection while LoadAsync holds the semaphore. On the
        /// update path the stored descriptor object stays as first recorded; only the rows are
        /// rebuilt.
        /// </summary>
        private async Task ProcessDescriptor(ApplicationDescriptor descriptor)
        {
            if (descriptorsCollection.ContainsKey(descriptor.Id))
            {
                await UpdateDescriptor(descriptor);
            }
            else
            {
                descriptorsCollection.Add(descriptor.Id, descriptor);
                await AddDescriptor(descriptor);
            }
        }

        private async Task UpdateAppList(Dictionary<int, ApplicationDescriptor> appDescriptors)
        {
            // Set differences on Ids: Ids that are stored but not incoming are removed, and Ids
            // that are incoming but not stored are added.
            var appIdsToRemove = descriptorsCollection.Keys.Except(appDescriptors.Keys).ToList();
            var appIdsToAdd = appDescriptors.Keys.Except(descriptorsCollection.Keys).ToList();

            lock (objectLocker)
            {
                foreach (var appId in appIdsToRemove)
                {
                    descriptorsCollection.Remove(appId);
                }

                foreach (var appId in appIdsToAdd)
                {
                    descriptorsCollection.Add(appId, appDescriptors[appId]);
                }
            }

            // Remove apps that are no longer there
            if (appIdsToRemove.Count > 0)
            {
                // Row removal runs on the dispatcher because Applications is the collection the UI
                // observes.
                await applicationManager.Dispatcher.RunAsync(
                    () =>
                    {
                        lock (objectLocker)
                        {
                            // Every row whose Id matches is removed, including several rows for
                            // one application. ToArray takes a snapshot first, because removing
                            // from Applications while the Where query is still enumerating it
                            // would throw.
                            foreach (var item in Applications.Where(x => appIdsToRemove.Contains(x.Id)).ToArray())
                            {
                                Applications.Remove(item);
                            }
                        }
                    });
            }

            // Add new ones here
            if (appIdsToAdd.Count > 0)
            {
                foreach (var appId in appIdsToAdd)
                {
                    await ProcessDescriptor(appDescriptors[appId]);
                }
            }
        }

        /// <summary>
        /// Each new row is inserted just before the SeldaNix row, or appended if there is none.
        /// Example: [A, SeldaNix] plus B on two monitors gives [A, B1, B2, SeldaNix]. The index is
        /// looked up again each time, so the order of the new rows is kept.
        /// </summary>
        private async Task AddDescriptor(ApplicationDescriptor descriptor)
        {
            // CreateViewModel and the insertion both run on the dispatcher, so new rows are built
            // on the UI thread.
            await applicationManager.Dispatcher.RunAsync(
                () =>
                {
                    // Create list of ViewModels
                    var viewModelList = CreateViewModel(descriptor);
                    // An empty list happens when the descriptor spans several monitors but every
                    // entry of MonitorIds is null. No row is added then, although
                    // ProcessDescriptor has already recorded the Id.
                    if (viewModelList.Count == 0)
                    {
                        return;
                    }

                    lock (objectLocker)
                    {
                        if (viewModelList.Count == 1)
                        {
                            var threadItem = Applications.FirstOrDefault(x => x.ApplicationName == SeldaNixAppName);
                            if (threadItem == null)
                            {
                                Applications.Add(viewModelList[0]);
                                return;
                            }
                            else
                            {
                                // Insert before the SeldaNix application node
                                var insertPosition = Applications.IndexOf(threadItem);
                                Applications.Insert(insertPosition, viewModelList[0]);
                                return;
                            }
                        }

                        // Multiple monitors on same application
                        foreach (var viewModel in viewModelList)
                        {
                            var threadItem = Applications.FirstOrDefault(x => x.ApplicationName == SeldaNixAppName);
                            if (threadItem == null)
                            {
                                Applications.Add(viewModel);
                            }
                            else
                            {
                                // Insert before the SeldaNix application node
                                var insertPosition = Applications.IndexOf(threadItem);
                                Applications.Insert(insertPosition, viewModel);
                            }
                        }
                    }
                });
        }

        /// <summary>
        /// The rows with the descriptor's Id are replaced by the new rows, at the first such row's
        /// position. If no row matches, nothing is added. The replacement is a new instance, so an IsSelected set on the old one does not
        /// carry over; LoadAsync restores the selection afterwards.
        /// </summary>
        private async Task UpdateDescriptor(ApplicationDescriptor descriptor)
        {
            await applicationManager.Dispatcher.RunAsync(
                () =>
                {
                    // Create list of ViewModels
                    var viewModelList = CreateViewModel(descriptor);
                    if (viewModelList.Count == 0)
                    {
                        return;
                    }

                    lock (objectLocker)
                    {
                        var insertPosition = -1;
                        // Walks backwards so RemoveAt does not shift indexes not yet visited;
                        // insertPosition ends at the lowest matching index. Example: [A, B1, B2,
                        // C] with B's Id removes index 2 and then 1, giving [A, C] and position 1.
                        // The new rows go in at 1 and 2, giving [A, B1', B2', C].
                        for (int ii = Applications.Count - 1; ii >= 0; ii--)
                        {
                            // Rows are matched on the Id of the first new row.
                            if (Applications[ii].Id == viewModelList[0].Id)
                            {
                                Applications.RemoveAt(ii);
                                insertPosition = ii;
                            }
                        }

                        if (insertPosition < 0)
                        {
                            return;
                        }

                        foreach (var viewModel in viewModelList)
                        {
                            // Post-increment keeps the new rows in CreateViewModel order.
                            Applications.Insert(insertPosition++, viewModel);
                        }
                    }
                });
        }

        /// <summary>
        /// Returns one row for the whole application unless it has windows on several monitors and
        /// MonitorIds is non-empty. In that case it returns one row per non-null device name. Each
        /// row is built from a copy of the descriptor whose DeviceName is that monitor and which is
        /// given that monitor's non-null windows. Example: MonitorIds [M1, null, M2] yields two
        /// rows, for M1 and M2.
        /// </summary>
        private static List<ApplicationDescriptorViewModel> CreateViewModel(ApplicationDescriptor descriptor)
        {
            var returnList = new List<ApplicationDescriptorViewModel>();

            ApplicationDescriptorViewModel appViewModel = null;

            var deviceNames = descriptor.MonitorIds;
            if (!descriptor.WindowsOnMultipleMonitors || deviceNames == null || deviceNames.Count == 0)
            {
                appViewModel = new ApplicationDescriptorViewModel(descriptor);
                returnList.Add(appViewModel);
                return returnList;
            }

            // Iterate for all device names getting the relevant windows on that device and creating another application view model with the same details appart from the device name
            foreach (var deviceName in deviceNames)
            {
                if (deviceName == null)
                {
                    continue;
                }

                var descClone = new ApplicationDescriptor(descriptor)
                {
                    DeviceName = deviceName
                };

                var windows = descriptor.GetWindowsByMonitor(deviceName);
                if (windows != null && windows.Count > 0)
                {
                    foreach (var win in windows)
                    {
                        if (win == null)
                        {
                            continue;
                        }
                        descClone.AddWindow(win, deviceName);
                    }
                }

                appViewModel = new ApplicationDescriptorViewModel(descClone);
                returnList.Add(appViewModel);
            }
            return returnList;
        }

        /// <summary>
        /// Performs the selection on the UI thread: directly when already there, otherwise through
        /// Dispatcher.Run.
        /// </summary>
        public void SetSelection(ContentShareSelection selection)
        {
            if (applicationManager.Dispatcher.HasThreadAccess)
            {
                SetSelectionInternal(selection);
            }
            else
            {
                applicationManager.Dispatcher.Run(() =>
                {
                    SetSelectionInternal(selection);
                });
            }
        }

        /// <summary>
        /// Null names become empty strings, while WindowTitle is passed through unchanged and may
        /// stay null. MonitorNumber comes from screensInfo using the row's device name.
        /// </summary>
        private ContentShareSelection ContentShareSelectionFromApplicationDescriptor(ApplicationDescriptorViewModel appDescriptor)
        {
            if (appDescriptor == null)
            {
                return null;
            }

            return new ContentShareSelection()
            {
                ShareType = appDescriptor.ItemType,

                DeviceName = appDescriptor.DeviceName != null ? string.Copy(appDescriptor.DeviceName) : string.Empty,
                MonitorNumber = screensInfo.GetScreenNumber(appDescriptor.DeviceName),

                ApplicationId = appDescriptor.ApplicationId,
                ApplicationName = appDescriptor.ApplicationName != null ? string.Copy(appDescriptor.ApplicationName) : string.Empty,
                WindowTitle = appDescriptor.WindowTitle,

                Icon = new AppIcon(appDescriptor.IconBase64),
            };
        }

        /// <summary>
        /// Like the application variant, but it also carries the window handle, and a null window
        /// title becomes an empty string.
        /// </summary>
        private ContentShareSelection ContentShareSelectionFromWindowDescriptor(WindowDescriptorViewModel winDescriptor)
        {
            if (winDescriptor == null)
            {
                return null;
            }

            return new ContentShareSelection()
            {
                ShareType = winDescriptor.ItemType,
                DeviceName = winDescriptor.DeviceName != null ? string.Copy(winDescriptor.DeviceName) : string.Empty,
                MonitorNumber = screensInfo.GetScreenNumber(winDescriptor.DeviceName),
                ApplicationId = winDescriptor.ApplicationId,
                ApplicationName = winDescriptor.ApplicationName != null ? string.Copy(winDescriptor.ApplicationName) : string.Empty,
                WindowHandle = winDescriptor.WindowHandle,
                WindowTitle = winDescriptor.WindowTitle != null ? string.Copy(winDescriptor.WindowTitle) : string.Empty,
                Icon = new AppIcon(winDescriptor.IconBase64),
            };
        }

        /// <summary>
        /// Modifies the application list with any required changes.
        /// <para>If the SeldaNix application is in the list, we move it to the end</para>
        /// <para>If the SeldaNix application has windows, we remove them</para>
        /// </summary>
        /// <param name="descriptorViewModelList"></param>
        /// <returns></returns>
        private ObservableCollection<ApplicationDescriptorViewModel> ModifyApplicationList(ObservableCollection<ApplicationDescriptorViewModel> descriptorViewModelList)
        {
            if (descriptorViewModelList == null || descriptorViewModelList.Count == 0)
            {
                return descriptorViewModelList;
            }

            var updatedList = descriptorViewModelList.ToList();
            var appList = updatedList.FirstOrDefault(item => item.ApplicationId == applicationManager.AppId);

            // Remove it first then add it at the end... that way if for whatever reason there is more than one in the list, we only have one entry
            updatedList.RemoveAll(item => item.ApplicationId == applicationManager.AppId);

            appList?.WindowList?.Clear();

            updatedList.Add(appList);

            return new ObservableCollection<ApplicationDescriptorViewModel>(updatedList);
        }

        /// <summary>
        /// Called from Dispose; the default also clears the selection.
        /// </summary>
        private void ClearList(bool resetSelectedItem = true)
        {
            if (applicationManager.Dispatcher.HasThreadAccess)
            {
                ClearListInternal(resetSelectedItem);
            }
            else
            {
                applicationManager.Dispatcher.Run(() =>
                {
                    ClearListInternal(resetSelectedItem);
                });
            }
        }

        /// <summary>
        /// Applications is replaced before ClearSelectionInternal runs. The reset loop therefore
        /// walks the new empty collection, so the effect of the reset is Selection becoming null
        /// while the old rows keep their IsSelected flags.
        /// </summary>
        private void ClearListInternal(bool resetSelectedItem = true)
        {
            lock (objectLocker)
            {
                Applications = new ObservableCollection<ApplicationDescriptorViewModel>();
                if (resetSelectedItem)
                {
                    ClearSelectionInternal();
                }
            }
        }

        /// <summary>
        /// descriptor is read right after Dispatcher.Run returns, so this relies on Run finishing
        /// the delegate before it returns.
        /// </summary>
        private BaseDescriptorViewModel FindDescriptor(ContentShareSelection selection)
        {
            BaseDescriptorViewModel descriptor = null;

            if (applicationManager.Dispatcher.HasThreadAccess)
            {
                descriptor = FindDescriptorInternal(selection);
            }
            else
            {
                applicationManager.Dispatcher.Run(() =>
                {
                    descriptor = FindDescriptorInternal(selection);
                });
            }

            return descriptor;
        }

        /// <summary>
        /// Dispatches by share type; a null selection or any other type gives null.
        /// </summary>
        private BaseDescriptorViewModel FindDescriptorInternal(ContentShareSelection selection)
        {
            lock (objectLocker)
            {
                if (selection == null)
                {
                    return null;
                }

                if (selection.ShareType == UIContentShareType.Application)
                {
                    return FindApplicationDescriptorInternal(selection);
                }
                else if (selection.ShareType == UIContentShareType.Window)
                {
                    return FindWindowDescriptorInternal(selection);
                }
            }

            return null;
        }

        /// <summary>
        /// Searches only the top-level rows; the first row passing CompareSelectionWithViewModel
        /// wins.
        /// </summary>
        private BaseDescriptorViewModel FindApplicationDescriptorInternal(ContentShareSelection selection)
        {
            lock (objectLocker)
            {
                if (selection == null || Applications == null || selection.ShareType != UIContentShareType.Application)
                {
                    return null;
                }

                foreach (var item in Applications)
                {
                    if (CompareSelectionWithViewModel(selection, item))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches only the windows nested in each row's WindowList, in row order, and returns the
        /// first match; top-level rows are not compared.
        /// </summary>
        private BaseDescriptorViewModel FindWindowDescriptorInternal(ContentShareSelection selection)
        {
            lock (objectLocker)
            {
                if (selection == null || Applications == null || selection.ShareType != UIContentShareType.Window)
                {
                    return null;
                }

                foreach (var item in Applications)
                {
                    if (item.WindowList != null)
                    {
                        foreach (var win in item.WindowList)
                        {
                            if (CompareSelectionWithViewModel(selection, win))
                            {
                                // Found the window within app
                                return win;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clears every flag and Selection first, so at most one item is marked afterwards. If no
        /// row matches, nothing is marked and Selection stays null. This runs on the UI thread, so
        /// FindDescriptor takes its direct path.
        /// </summary>
        private void SetSelectionInternal(ContentShareSelection selection)
        {
            lock (objectLocker)
            {
                ClearSelectionInternal();

                var descriptor = FindDescriptor(selection);
                if (descriptor != null)
                {
                    // Found it... update item and change current selection to the new item
                    descriptor.IsSelected = true;

                    // Make a copy to hold until we need to modify the state of the view models
                    Selection = selection.DeepCopy();
                }
            }
        }

        /// <summary>
        /// Resets IsSelected on every non-null row and on every non-null window in each row's
        /// WindowList, then sets Selection to null.
        /// </summary>
        private void ClearSelectionInternal()
        {
            lock (objectLocker)
            {
                if (Applications == null)
                {
                    return;
                }

                // Get the application list and reset the selection option state
                foreach (var viewModel in Applications)
                {
                    if (viewModel != null)
                    {
                        // Reset application state
                        viewModel.IsSelected = false;

                        // Reset window state
                        if (viewModel.WindowList != null && viewModel.WindowList.Count > 0)
                        {
                            foreach (var win in viewModel.WindowList)
                            {
                                if (win != null)
                                {
                                    win.IsSelected = false;
                                }
                            }
                        }
                    }
                }

                // Remove the item
                Selection = null;
            }
        }

        #endregion public Methods

        #region Utility Methods

        /// <summary>
        /// A match needs the same share type and the same device name, and then the same
        /// ApplicationId for an application or the same WindowHandle for a window. The device name
        /// check tells apart the per-monitor rows of one application: a selection for M2 does not
        /// match the M1 row. String comparison is exact, so null and empty differ.
        /// </summary>
        private static bool CompareSelectionWithViewModel(ContentShareSelection selection, BaseDescriptorViewModel viewModel)
        {
            if (selection == null || viewModel == null)
            {
                return false;
            }

            // There should only be two types of ContentShares
            if (selection.ShareType != viewModel.ItemType)
            {
                return false;
            }

            if (selection.DeviceName != viewModel.DeviceName)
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
                if (viewModel is WindowDescriptorViewModel window && selection.WindowHandle == window?.WindowHandle)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Utility Methods

        #region Fire Event Methods

        private void FireCanceledEvent()
        {
            CanceledEvent?.Invoke(this, new ContentShareCanceledEventArgs());
        }

        /// <summary>
        /// Does nothing when no handler is attached; otherwise handlers receive
        /// selection.DeepCopy() rather than the object built by the command.
        /// </summary>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            if (SelectedEvent == null)
            {
                return;
            }

            var args = new ContentShareSelectedEventArgs()
            {
                Selection = selection?.DeepCopy()
            };

            SelectedEvent(this, args);
        }

        #endregion Fire Event Methods
    }
}
