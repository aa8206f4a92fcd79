using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.ContentSharing;
using Prism.Commands;
using Prism.Mvvm;

namespace SeldaNix.AppUI.ViewModels.ContentSharing
{
    /// <summary>
    /// Manages the content sharing view model
    /// </summary>
    public class ContentSharingViewModel : BindableBase
    {
        #region Fields

        /// <summary>
        /// The backing field for the content share selection
        /// </summary>
        private ContentShareSelection contentShareSelection;

        /// <summary>
        /// The backing field for the application list view model
        /// </summary>
        private ApplicationListViewModel applicationListViewModel;

        /// <summary>
        /// The backing field for the selection
        /// </summary>
        private ContentShareSelectionViewModel selectionViewModel;

        /// <summary>
        /// The backing field for the load command
        /// </summary>
        private DelegateCommand loadCommand;

        /// <summary>
        /// The backing field for the unload command
        /// </summary>
        private DelegateCommand unloadCommand;

        /// <summary>
        /// The backing field for the switch screen command
        /// </summary>
        private DelegateCommand switchScreenSelectedCommand;

        /// <summary>
        /// The lock for the object
        /// </summary>
        private readonly object objectLocker = new object();
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates an instance of the content sharing manager
        /// </summary>
        public ContentSharingViewModel(IApplicationManager applicationManager)
            :this(applicationManager, null, null)
        {
        }

        /// <summary>
        /// Creates an instance of the content sharing manager
        /// </summary>
        public ContentSharingViewModel(IApplicationManager applicationManager, IReadOnlyCollection<ApplicationDescriptor> initialApplicationList)
            :this(applicationManager, initialApplicationList, null)
        {
        }

        /// <summary>
        /// Creates an instance of the content sharing manager
        /// </summary>
        public ContentSharingViewModel(IApplicationManager applicationManager, IReadOnlyCollection<ApplicationDescriptor> initialApplicationList, ContentShareSelection selection)
        {
            // Check it out
            if (applicationManager == null)
            {
                // Only the manager is required; the application list and selection may be null.
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create content sharing view model");
            }

            // Initial listing
            IReadOnlyCollection<ApplicationDescriptor> initialList = null;
            if(initialApplicationList != null)
            {
                // Copies the list so later changes to the caller's collection do not reach the
                // application list view model.
                initialList = new List<ApplicationDescriptor>(initialApplicationList);
            }

            // Create the application listing view model
            this.applicationListViewModel = new ApplicationListViewModel(applicationManager, initialList, selection)
            {
                Title = Properties.Resources.ContentShareOverlay_ActiveSharing_AppList_Title
            };

            // Subscribe to events
            this.applicationListViewModel.SelectedEvent += OnContentShareSelectedEvent;

            // Set the selection
            SetSelection(selection);
        }
        #endregion Constructors

        #region Events

        /// <summary>
        /// Gets the fired canceled event whenever the content sharing operation is canceled
        /// </summary>
        public event EventHandler<ContentShareCanceledEventArgs> CanceledEvent;

        /// <summary>
        /// Gets the fired selected event whenever the some content to share is selected
        /// </summary>
        public event EventHandler<ContentShareSelectedEventArgs> SelectedEvent;

        /// <summary>
        /// Gets the fired event whenever the some action is requested from the UI
        /// </summary>
        public event EventHandler<ContentShareRequestEventArgs> RequestEvent;
        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the content share type
        /// </summary>
        public UIContentShareType ContentShareType => Selection?.ShareType ?? UIContentShareType.None;
        
        /// <summary>
        /// Gets whether to show esc text in the view
        /// </summary>
        public bool ShowEscText => false;

        /// <summary>
        /// Gets or sets the application list view model
        /// </summary>
        public ApplicationListViewModel ApplicationList
        {
            get { return this.applicationListViewModel; }
            // The unload command clears the field directly, without this setter, so no change
            // notification goes out for it.
            set { SetProperty(ref this.applicationListViewModel, value); }
        }

        /// <summary>
        /// Gets or sets the currently selected content for sharing
        /// </summary>
        public ContentShareSelectionViewModel Selection
        {
            get { return this.selectionViewModel; }
            // ContentShareType is derived from Selection, so it must be announced alongside it.
            set { SetProperty(ref this.selectionViewModel, value); RaisePropertyChanged(nameof(ContentShareType)); }
        }
        #endregion Properties

        #region Commands

        /// <summary>
        /// The command to load the window content
        /// </summary>
        public ICommand LoadCommand => this.loadCommand ?? (this.loadCommand = new DelegateCommand(OnExecuteLoadCommand));

        /// <summary>
        /// Processes the load command request
        /// </summary>
        private void OnExecuteLoadCommand()
        {
        }

        /// <summary>
        /// The command to unload the window content
        /// </summary>
        public ICommand UnloadCommand => this.unloadCommand ?? (this.unloadCommand = new DelegateCommand(OnExecuteUnloadCommand));

        /// <summary>
        /// Processes the unload command request
        /// </summary>
        private void OnExecuteUnloadCommand()
        {
            // Lock it up
            lock(this.objectLocker)
            {
                // Check it out
                if(this.applicationListViewModel == null)
                {
                    // Unload can run more than once; after the first time the list is already null
                    // and nothing is done.
                    return;
                }

                // Unsubscribe from window selected event
                this.applicationListViewModel.SelectedEvent -= OnContentShareSelectedEvent;

                // Finally set it to null
                this.applicationListViewModel = null;
            }
        }

        /// <summary>
        /// The command to switch the screen
        /// </summary>
        public ICommand ScreenSelectedCommand => this.switchScreenSelectedCommand ?? (this.switchScreenSelectedCommand = new DelegateCommand(OnExecuteSwitchScreenSelectedCommand));

        /// <summary>
        /// Processes the screen selected command
        /// </summary>
        private void OnExecuteSwitchScreenSelectedCommand()
        {
            FireRequestEvent(ContentShareRequestType.PromptForDesktopSelection);
        }
        #endregion Commands

        #region Methods

        /// <summary>
        /// Updates the application list
        /// </summary>
        public async Task UpdateAsync()
        {
            // Get the application list
            ApplicationListViewModel viewModel;

            // Make a local copy
            lock (this.objectLocker)
            {
                // Check it out
                if (this.applicationListViewModel == null)
                {
                    // Nothing to load once the window content has been unloaded.
                    return;
                }

                // The list is copied under the lock and then used outside it, so the await never
                // runs while the lock is held.
                viewModel = this.applicationListViewModel;
            }

            // Load the data
            await viewModel.LoadAsync().ConfigureAwait(false);

            // Make sure the selection is set on that
            viewModel.SetSelection(this.contentShareSelection);
        }

        /// <summary>
        /// Sets the selection
        /// </summary>
        /// <param name="selection"></param>
        public void SetSelection(ContentShareSelection selection)
        {
            // Lock it up
            lock (this.objectLocker)
            {
                // Set this now
                var safeCopy = selection?.DeepCopy();
                // One copy is shared by the field, the selection view model and the list, and the
                // caller's object is never kept.
                this.contentShareSelection = safeCopy;

                // Create the view model
                this.Selection = safeCopy != null ? new ContentShareSelectionViewModel(safeCopy) : null;

                // Do it
                this.applicationListViewModel?.SetSelection(safeCopy);
            }
        }

        /// <summary>
        /// Processes the content share selected event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnContentShareSelectedEvent(object sender, ContentShareSelectedEventArgs args)
        {
            // Check it out
            if (args?.Selection == null)
            {
                // Empty event data is ignored and no selected event goes out.
                return;
            }

            // Make the call
            var copiedSelection = args.Selection.DeepCopy();

            // Create a local copy and fire it out
            FireSelectedEvent(copiedSelection.DeepCopy());
        }

        /// <summary>
        /// Fires the canceled event
        /// </summary>
        private void FireCanceledEvent()
        {
            // Create the event args
            var args = new ContentShareCanceledEventArgs();

            // and fire the event out
            this.CanceledEvent?.Invoke(this, args);
        }


        /// <summary>
        /// Fires the selected event
        /// </summary>
        private void FireSelectedEvent(ContentShareSelection selection)
        {
            // Check it out
            if (this.SelectedEvent == null)
            {
                // With no listeners, no copy or event args are made.
                return;
            }

            // Create the event args
            var args = new ContentShareSelectedEventArgs
            {
                Selection = selection?.DeepCopy()
            };

            // and fire the event out
            this.SelectedEvent.Invoke(this, args);
        }


        /// <summary>
        /// Fires the request event out
        /// </summary>
        /// <param name="requestType">The type of the request</param>
        private void FireRequestEvent(ContentShareRequestType requestType)
        {
            // Check it out
            if (this.RequestEvent == null)
            {
                // With no listeners the request is dropped and nothing is queued.
                return;
            }

            // Create the event args
            var args = new ContentShareRequestEventArgs
            {
                RequestType = requestType
            };

            // and fire the event out
            this.RequestEvent.Invoke(this, args);
        }
        #endregion Methods
    }
}
