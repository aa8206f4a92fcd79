/*
 * Connects React Native content sharing views to the collaboration manager. Each created view gets
 * its own view model, kept with the view under the view's key. The manager listens to that view
 * model's selection, request, sound and video clip events and passes them on to the collaboration
 * manager. In the other direction, sharing started or updated events from the collaboration
 * manager are copied into every stored view model. Audio availability and installer progress go
 * only to the view model held in contentSharingViewModel. Views leave the map when dropped or when
 * the manager is disposed, and their view models are then unsubscribed and disposed.
 */
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.AppUI.ViewModels.Collaboration;
using SeldaNix.AppUI.Views;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AudioDriver;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using ReactNative.UIManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace SeldaNix.AppUI.ViewManagers.Collaboration
{
    internal sealed class ContentSharingViewManager : SimpleViewManager<ContentSharingView>, IDisposable
    {
        private readonly ILogger logger = new LazyLogger<ContentSharingViewManager>();
        private readonly IApplicationManager applicationManager;
        private readonly CollaborationManager collaborationManager;
        private readonly IActiveSessionManager activeSessionManager;
        private readonly IWeatherPersonModeManager weatherPersonModeManager;
        private ContentSharingViewModel contentSharingViewModel;
        private bool isDisposed;
        /// <summary>
        /// React Native looks this manager up by this string, so the JavaScript side must use the
        /// same name.
        /// </summary>
        public override string Name => "ContentSharingViewManager";
        /// <summary>
        /// Guards viewKeyToView, and the moves of contentSharingViewModel made in
        /// CreateViewInstance and RemoveView.
        /// </summary>
        private readonly object objectLocker = new object();

        /// <summary>
        /// Maps each view's Key to that view and its own view model. Entries are added in
        /// CreateViewInstance and removed in RemoveView or RemoveAllViews.
        /// </summary>
        private readonly Dictionary<Guid, Tuple<ContentSharingView, ContentSharingViewModel>>
            viewKeyToView = new Dictionary<Guid, Tuple<ContentSharingView, ContentSharingViewModel>>();

        public ContentSharingViewManager(
            IApplicationManager applicationManager,
            IActiveSessionManager activeSessionManager,
            CollaborationManager collaborationManager,
            IWeatherPersonModeManager weatherPersonModeManager)
        {
            if (applicationManager == null)
            {
                throw new ArgumentNullException("applicationManager", "Failed to create content sharing view manager");
            }

            this.activeSessionManager = activeSessionManager ?? throw new ArgumentNullException(nameof(activeSessionManager));
            this.weatherPersonModeManager = weatherPersonModeManager ?? throw new ArgumentNullException(nameof(weatherPersonModeManager));
            this.applicationManager = applicationManager;

            if (collaborationManager == null)
            {
                throw new ArgumentNullException("collaborationManager", "Failed to create content sharing view manager");
            }

            this.collaborationManager = collaborationManager;
            // Attached here and detached only in Dispose(true). The handler updates whichever view
            // model is current when the event fires.
            this.collaborationManager.CanShareAudioEvent += OnCanShareAudioEvent;

            SubscribeToContentSharingManagerEvents();
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here. The flag is set in the finally block, so a
            // cleanup that threw is not retried.
            if (isDisposed)
            {
                return;
            }

            try
            {
                // When called from the finalizer, with disposing false, no events are detached and
                // only the flag is set.
                if (disposing)
                {
                    UnsubscribeFromContentSharingManagerEvents();
                    collaborationManager.CanShareAudioEvent -= OnCanShareAudioEvent;
                    RemoveAllViews();
                }
            }
            finally
            {
                isDisposed = true;
            }
        }

        ~ContentSharingViewManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each view gets its own view model. contentSharingViewModel refers to the most recently
        /// created one, or to a view model left when that view is dropped, and that view model is
        /// the one that audio availability and installer progress update.
        /// </summary>
        protected override ContentSharingView CreateViewInstance(ThemedReactContext context)
        {
            lock (objectLocker)
            {
                var viewModel = new ContentSharingViewModel(
                    applicationManager,
                    activeSessionManager,
                    collaborationManager,
                    weatherPersonModeManager);
                this.contentSharingViewModel = viewModel;
                // Subscribing happens before the view exists, so events raised while the view is
                // built already reach this manager.
                SubscribeToViewModelEvents(viewModel);
                var view = new ContentSharingView(viewModel);
                // Indexer assignment replaces an entry with the same key instead of throwing as
                // Add would.
                this.viewKeyToView[view.Key] = Tuple.Create(view, viewModel);
                return view;
            }
        }

        public override void OnDropViewInstance(ThemedReactContext context, ContentSharingView view)
        {
            if (view == null)
            {
                return;
            }

            // The view model is unsubscribed and disposed before the base class handles the drop.
            RemoveView(view.Key);
            base.OnDropViewInstance(context, view);
        }

        public void SetShareComputerAudio(bool value)
        {
            // Works on a copied list, so the loop runs outside the lock.
            var viewModels = this.GetViewModelList();
            foreach (var model in viewModels)
            {
                model.ShareComputerSound = value;
            }
        }

        // Subscription to Collaboration Manager
        private void SubscribeToContentSharingManagerEvents()
        {
            // Detaching first keeps a repeated call from attaching each handler twice.
            this.UnsubscribeFromContentSharingManagerEvents();

            // Started and updated events go to the same handler, so a new share and a change are
            // treated alike: the selection is copied into every view model.
            this.collaborationManager.ContentSharingStartedEvent += OnContentSharingUpdatedEvent;
            this.collaborationManager.ContentSharingUpdatedEvent += OnContentSharingUpdatedEvent;
        }

        private void UnsubscribeFromContentSharingManagerEvents()
        {
            if (this.collaborationManager == null)
            {
                return;
            }

            this.collaborationManager.ContentSharingStartedEvent -= OnContentSharingUpdatedEvent;
            this.collaborationManager.ContentSharingUpdatedEvent -= OnContentSharingUpdatedEvent;
        }

        // Events have been raised in the Collaboration Manager
        // We update every view model
        private void OnContentSharingUpdatedEvent(object sender, ContentShareSelectedEventArgs e)
        {
            SetSeleciton(e.Selection);
        }

        // Events raised from the Collaboration Manager
        // When the ShareComputerSound option is un-available (eg. No driver installed or unsupported)
        // the current view model is told so and the option is unchecked.
        private void OnCanShareAudioEvent(object sender, ShareComputerSoundEventArgs e)
        {
            // No view has been created yet, so there is nothing to update.
            if (this.contentSharingViewModel == null)
            {
                return;
            }
            this.contentSharingViewModel.CanShareAudio = e.ShareComputerSound;

            // For example, an event with ShareComputerSound false sets CanShareAudio to false and
            // also clears the checkbox. An event with true only re-enables the option and leaves
            // the user's choice as it was.
            if (!e.ShareComputerSound)
            {
                this.contentSharingViewModel.ShareComputerSound = false;
            }
        }

        private void SubscribeToViewModelEvents(ContentSharingViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            // Detaching before attaching means each handler is attached once. The weather person
            // mode handler sits on the shared manager, so this keeps one subscription no matter
            // how many views exist.
            this.UnsubscribeFromViewModelEvents(viewModel);

            viewModel.SelectedEvent += OnContentSharingSelectedEvent;
            viewModel.RequestEvent += OnContentSharingRequestEvent;
            viewModel.ShareComputerSoundEvent += OnShareComputerSoundEvent;
            viewModel.ShareVideoClipRequestedEvent += OnShareVideoClipRequestedEvent;
            weatherPersonModeManager.WeatherPersonModeEnableEvent += OnWeatherPersonModeEnableEvent;
        }

        private async void OnWeatherPersonModeEnableEvent(object sender, EventArgs e)
        {
            // Only an enabled mode starts the SDK install; otherwise the event is ignored.
            if (weatherPersonModeManager.IsWeatherPersonModeEnabled)
            {
                await InstallVirtualBackgroundSdk();
            }
        }

        private async void OnShareComputerSoundEvent(object sender, ShareComputerSoundEventArgs e)
        {
            try
            {
                // update the audio driver if required, and stop if it is still not installed
                if (e.ShareComputerSound && !this.applicationManager.VdiMode &&
                    await this.collaborationManager.AudioDriverManager.IsUpdateRequiredAsync())
                {
                    await this.InstallAudioDriver();
                    if (!await AudioDriverManager.IsInstalledAsync())
                    {
                        return;
                    }
                }

                if (e.ShareComputerSound)
                {
                    this.collaborationManager?.OnShareComputerSoundSelected();
                }
                else
                {
                    this.collaborationManager?.OnShareComputerSoundUnselected();
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot share sound: {ex}");
            }
        }

        private void OnShareVideoClipRequestedEvent(object sender, EventArgs e)
        {
            // No check on the view model's state is made here; every request is forwarded.
            this.collaborationManager.OnShareVideoClipRequestedSelected();
        }

        private Window GetOwner()
        {
            return applicationManager.AppMainWindow;
        }

        // Audio driver related
        private async Task InstallAudioDriver()
        {
            try
            {
                // Dims the view to 0.2 opacity and blocks sharing while the installer runs. Both
                // are restored on the success path and in the catch block.
                this.contentSharingViewModel.Opacity = 0.2;
                this.contentSharingViewModel.IsSharingPossible = false;

                // GetOwner is passed as a delegate, so the main window is read only when the
                // installer asks for it.
                var result = await this.collaborationManager.InstallAudioDriverInternal(this.GetOwner);
                if (result != AudioDriverManager.InstallationResult.OK)
                {
                    // the sound should be left unchecked if the installation did not succeed
                    this.contentSharingViewModel.ShareComputerSound = false;
                }

                // Results other than OK or CANCEL only uncheck the option and send no
                // notification.
                if (result == AudioDriverManager.InstallationResult.CANCEL)
                {
                    this.collaborationManager?.OnAudioInstallationCanceled();
                }
                else if (result == AudioDriverManager.InstallationResult.OK)
                {
                    this.collaborationManager?.OnAudioInstallationInstallNow();
                }

                this.contentSharingViewModel.Opacity = 1.0;
                this.contentSharingViewModel.IsSharingPossible = true;
            }
            catch (Exception e)
            {
                this.logger.Error($"An error occurred during audio driver installation: {e}");
                this.contentSharingViewModel.IsSharingPossible = true;
                this.contentSharingViewModel.ShareComputerSound = false;
                this.contentSharingViewModel.Opacity = 1.0;
            }
        }

        private async Task InstallVirtualBackgroundSdk()
        {
            try
            {
                this.contentSharingViewModel.Opacity = 0.2;
                this.contentSharingViewModel.IsSharingPossible = false;

                // A silent install is requested for every installer type other than UserExe.
                var isInstalledSilently = this.applicationManager.AppDetails.AppInstallerType != AppInstallerType.UserExe;

                await this.weatherPersonModeManager.InstallVirtualBackgroundIfRequired(this.GetOwner, isInstalledSilently);
                // The finally block still restores opacity and sharing after this return.
                return;
            }
            catch (Exception e)
            {
                this.logger.Error($"An error occurred during VB SDK installation: {e}");
                // A failed install turns weather person mode back off.
                this.weatherPersonModeManager.IsWeatherPersonModeEnabled = false;
            }
            finally
            {
                this.contentSharingViewModel.Opacity = 1.0;
                this.contentSharingViewModel.IsSharingPossible = true;
            }
        }

        private void UnsubscribeFromViewModelEvents(ContentSharingViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            viewModel.SelectedEvent -= OnContentSharingSelectedEvent;
            viewModel.RequestEvent -= OnContentSharingRequestEvent;
            viewModel.ShareComputerSoundEvent -= OnShareComputerSoundEvent;
            viewModel.ShareVideoClipRequestedEvent -= OnShareVideoClipRequestedEvent;
            weatherPersonModeManager.WeatherPersonModeEnableEvent -= OnWeatherPersonModeEnableEvent;
        }

        private async void OnContentSharingSelectedEvent(object sender, ContentShareSelectedEventArgs e)
        {
            // Nothing is forwarded when the selection is null.
            if (e.Selection == null)
            {
                return;
            }
            // Sharing info is updated before the presentation request is started for the same
            // selection.
            this.collaborationManager.OnSharingInfoChanged(e.Selection);
            await this.collaborationManager.StartPresentationRequest(e.Selection, true);
        }
        private async void OnContentSharingRequestEvent(object sender, ContentShareRequestEventArgs e)
        {
            // Other request types are ignored.
            if (e.RequestType == ContentShareRequestType.PromptForDesktopSelection)
            {
                await this.collaborationManager.StartSelectScreenInteractionRequest(false);
            }
        }

        // View Model Management
        private List<ContentSharingViewModel> GetViewModelList()
        {
            lock (this.objectLocker)
            {
                // Copies the view models into a new list, so callers can iterate it without
                // holding the lock.
                return this.viewKeyToView.Values.Select(x => x.Item2).ToList();
            }
        }

        // Updates the selection for every active view model
        private void SetSeleciton(ContentShareSelection selection)
        {
            if (selection == null)
            {
                return;
            }
            var viewModels = this.GetViewModelList();
            foreach (var viewModel in viewModels)
            {
                // SetSelection is called on each view model in turn; a null entry is skipped.
                viewModel?.SetSelection(selection);
            }
        }

        private void RemoveView(Guid key)
        {
            lock (this.objectLocker)
            {
                // An unknown key, such as a second drop of the same view, returns without changing
                // anything.
                if (!this.viewKeyToView.ContainsKey(key))
                {
                    return;
                }

                var viewModel = this.viewKeyToView[key]?.Item2;
                this.viewKeyToView.Remove(key);

                this.UnsubscribeFromViewModelEvents(viewModel);
                // The weather person mode handler is shared by every view, so it is attached again
                // while any view is left, and the latest view model moves to one that is left.
                if (this.viewKeyToView.Count > 0)
                {
                    weatherPersonModeManager.WeatherPersonModeEnableEvent += OnWeatherPersonModeEnableEvent;
                    if (this.contentSharingViewModel == viewModel)
                    {
                        // Values.Last() takes the final entry in the dictionary's enumeration
                        // order.
                        this.contentSharingViewModel = this.viewKeyToView.Values.Last().Item2;
                    }
                }

                if (viewModel == null)
                {
                    return;
                }

                // Disposed only after its handlers are detached, so it raises nothing more into
                // this manager.
                viewModel.Dispose();
            }
        }

        // Clears all views from the collection
        private void RemoveAllViews()
        {
            lock (this.objectLocker)
            {
                // Enumerates inside the lock and clears afterwards, because removing entries
                // during the foreach would break the enumeration.
                foreach (var kvp in this.viewKeyToView)
                {
                    var viewModel = kvp.Value?.Item2;
                    this.UnsubscribeFromViewModelEvents(viewModel);
                    viewModel?.Dispose();
                }
                this.viewKeyToView.Clear();
            }
        }
    }
}
