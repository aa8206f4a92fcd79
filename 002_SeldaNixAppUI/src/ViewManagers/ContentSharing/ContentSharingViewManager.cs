using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Managers.ContentSharing;
using SeldaNix.AppUI.ViewModels.ContentSharing;
using SeldaNix.AppUI.Views;
using ReactNative.UIManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaNix.AppUI.ViewManagers.ContentSharing
{
    /// <summary>
    /// C-API view manager for content sharing.
    /// </summary>
    internal sealed class ContentSharingViewManager : SimpleViewManager<ContentSharingView>, IDisposable
    {
        /// <summary>
        /// Kept for the lifetime of this manager; every view-model created here receives it.
        /// </summary>
        private readonly IApplicationManager applicationManager;
        private readonly ContentSharingManager contentSharingManager;
        private bool isDisposed;
        private readonly object objectLocker = new object();
        /// <summary>
        /// Maps each view's Key to its view and view-model. Every access goes through objectLocker,
        /// because views are created, dropped and enumerated by different callers.
        /// </summary>
        private readonly Dictionary<Guid, Tuple<ContentSharingView, ContentSharingViewModel>> viewKeyToView = new Dictionary<Guid, Tuple<ContentSharingView, ContentSharingViewModel>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingViewManager" /> class.
        /// </summary>
        /// <param name="applicationManager">The application manager.</param>
        /// <param name="contentSharingManager">The content-sharing manager.</param>
        /// <exception cref="ArgumentNullException">Failed to create content sharing view manager</exception>
        public ContentSharingViewManager(IApplicationManager applicationManager, ContentSharingManager contentSharingManager)
        {
            // Check that all variables are non-null
            if (applicationManager == null)
            {
                throw new ArgumentNullException(nameof(applicationManager), "Failed to create content sharing view manager");
            }
            this.applicationManager = applicationManager;

            SubscribeToApplicationEvents();

            // Check that all variables are non-null
            if (contentSharingManager == null)
            {
                throw new ArgumentNullException(nameof(contentSharingManager), "Failed to create content sharing view manager");
            }
            this.contentSharingManager = contentSharingManager;

            // This reads the contentSharingManager field, so it must come after the assignment
            // above.
            SubscribeToContentSharingManagerEvents();
        }

        #region IDisposable Members

        /// <summary>
        /// Unmanaged resources cleanup
        /// </summary>
        /// <param name = "disposing">True if disposing.</param>
        private void Dispose(bool disposing)
        {
            // Don't trigger anything if we've already been disposed
            if (isDisposed)
            {
                // Second and later calls return here, so unsubscribing and clearing run at most
                // once.
                return;
            }

            try
            {
                // The finalizer passes false and skips this block. Handlers are detached and views
                // released only by an explicit Dispose.
                if (disposing)
                {
                    UnsubscribeFromApplicationEvents();
                    UnsubscribeFromContentSharingManagerEvents();
                    RemoveAllViews();
                }
            }
            finally
            {
                // Set in finally so that a throw while unsubscribing still marks the object
                // disposed, and later calls do nothing.
                isDisposed = true;
            }
        }

        ~ContentSharingViewManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Explicitly called to Dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region SimpleViewManager Overrides

        /// <summary>
        /// The name of the native view.
        /// </summary>
        public override string Name => "ContentSharingViewManager";

        /// <summary>
        /// Called when view is detached from view hierarchy and allows for
        /// additional cleanup by the <see cref="IViewManager"/> when the
        /// view is removed from the view hierarchy.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="view"></param>
        public override void OnDropViewInstance(ThemedReactContext context, ContentSharingView view)
        {
            // Check that all variables are non-null
            if (view == null)
            {
                // A null view has no key to remove, and the base handler is skipped as well.
                return;
            }

            // Remove the view-model
            RemoveView(view.Key);

            // Base class handling
            base.OnDropViewInstance(context, view);
        }

        #endregion

        #region Creator

        /// <summary>
        /// Create the native view
        /// </summary>
        /// <param name="context">Current context</param>
        /// <returns>A native view</returns>
        protected override ContentSharingView CreateViewInstance(ThemedReactContext context)
        {
            // The view-model is subscribed and registered under the same lock that RemoveView and
            // GetViewModelList take. Readers never see a half-registered view.
            lock (objectLocker)
            {
                // Create the view-model
                ContentSharingViewModel viewModel = new ContentSharingViewModel(
                    this.applicationManager,
                    this.contentSharingManager.ApplicationList,
                    this.contentSharingManager.Selection);
                this.SubscribeToViewModelEvents(viewModel);

                // Create the view
                ContentSharingView view = new ContentSharingView(viewModel);
                // Indexer assignment instead of Add, so a repeated key replaces the entry rather
                // than throwing.
                this.viewKeyToView[view.Key] = new Tuple<ContentSharingView, ContentSharingViewModel>(view, viewModel);

                // Return the view
                return view;
            }
        }

        #endregion

        #region Application-level events

        private void SubscribeToApplicationEvents()
        {
            // Detaching first keeps the handler from being attached twice if this runs again.
            // Removing a handler that is not attached has no effect.
            this.UnsubscribeFromApplicationEvents();

            // Application events
            this.applicationManager.Activated += this.OnApplicationManagerActivated;
        }

        private void UnsubscribeFromApplicationEvents()
        {
            // Application events
            this.applicationManager.Activated -= this.OnApplicationManagerActivated;
        }

        /// <summary>
        /// async void because it is an event handler. Updates are awaited one after another, in
        /// list order, resuming on the captured context.
        /// </summary>
        private async void OnApplicationManagerActivated(object sender, EventArgs e)
        {
            // Make a copy of all view-models
            List<ContentSharingViewModel> viewModelList = this.GetViewModelList();

            // Update all view-model
            foreach (var viewModel in viewModelList)
            {
                // The loop works on a copy taken under the lock, so views added or dropped during
                // the awaits do not disturb it.
                if (viewModel != null)
                {
                    await viewModel.UpdateAsync().ConfigureAwait(true);
                }
            }
        }

        #endregion

        #region ContentSharingManager events

        private void SubscribeToContentSharingManagerEvents()
        {
            this.UnsubscribeFromContentSharingManagerEvents();

            // Content-sharing manager events
            this.contentSharingManager.ContentSharingUpdatedEvent += this.OnContentSharingUpdatedEvent;
        }

        private void UnsubscribeFromContentSharingManagerEvents()
        {
            // Returns with no effect while the field is unset.
            if (this.contentSharingManager == null)
            {
                return;
            }

            // Content-sharing manager events
            this.contentSharingManager.ContentSharingUpdatedEvent -= this.OnContentSharingUpdatedEvent;
        }

        private void OnContentSharingUpdatedEvent(object sender, ContentShareSelectedEventArgs e)
        {
            // Pushes a selection made on the manager side to every view currently registered.
            this.SetSeleciton(e.Selection);
        }

        #endregion

        #region View-model events

        private void SubscribeToViewModelEvents(ContentSharingViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            // Remove in case it's already there
            this.UnsubscribeFromViewModelEvents(viewModel);

            // View-model events
            viewModel.SelectedEvent += this.OnContentSharingSelectedEvent;
            viewModel.RequestEvent += this.OnContentSharingRequestEvent;
        }

        private void UnsubscribeFromViewModelEvents(ContentSharingViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            // View-model events
            viewModel.SelectedEvent -= this.OnContentSharingSelectedEvent;
            viewModel.RequestEvent -= this.OnContentSharingRequestEvent;
        }

        private async void OnContentSharingSelectedEvent(object sender, ContentShareSelectedEventArgs e)
        {
            if (e.Selection != null)
            {
                // Only a non-null selection starts a presentation; a null one is ignored.
                await this.contentSharingManager.StartPresentationRequest(e.Selection).ConfigureAwait(true);
            }
        }

        private async void OnContentSharingRequestEvent(object sender, ContentShareRequestEventArgs e)
        {
            // Only the desktop-selection prompt is handled; other request types are ignored.
            if (e.RequestType == ContentShareRequestType.PromptForDesktopSelection)
            {
                // The selector is asked for with false and a 20-second limit.
                await this.contentSharingManager.StartSelectScreenInteractionRequest(false, TimeSpan.FromSeconds(20))
                    .ConfigureAwait(true);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Create a copy of all view-models
        /// </summary>
        /// <returns>A list of all view-models</returns>
        private List<ContentSharingViewModel> GetViewModelList()
        {
            List<ContentSharingViewModel> viewModels;

            lock (this.objectLocker)
            {
                // Item2 is the view-model half of each stored tuple.
                viewModels = this.viewKeyToView.Values.Select(x => x.Item2).ToList();
            }

            return viewModels;
        }

        private void SetSeleciton(DTOs.ContentSharing.ContentShareSelection selection)
        {
            if (selection == null)
            {
                return;
            }

            // Make a copy of all view-models
            List<ContentSharingViewModel> viewModelList = this.GetViewModelList();

            // Update all view-model
            foreach (var viewModel in viewModelList)
            {
                // The copy was taken outside the lock, so a view dropped meanwhile may still be
                // updated here.
                viewModel?.SetSelection(selection);
            }
        }

        private void RemoveView(Guid key)
        {
            lock (this.objectLocker)
            {
                // Check that key exists
                if (!viewKeyToView.ContainsKey(key))
                {
                    // Unknown keys return here, so dropping the same view twice does nothing.
                    return;
                }

                // Unsubscribe
                var viewModel = this.viewKeyToView[key]?.Item2;
                // Removal and unsubscribing both happen inside the lock, so GetViewModelList
                // cannot return this view-model afterwards.
                this.viewKeyToView.Remove(key);
                this.UnsubscribeFromViewModelEvents(viewModel);
            }
        }

        private void RemoveAllViews()
        {
            lock (this.objectLocker)
            {
                // Unsubscribe events
                foreach (KeyValuePair<Guid, Tuple<ContentSharingView, ContentSharingViewModel>> keyValuePair in this.viewKeyToView)
                {
                    // Unsubscribe before Clear, because after Clear the view-models can no longer
                    // be reached from here.
                    this.UnsubscribeFromViewModelEvents(keyValuePair.Value?.Item2);
                }

                // Invalidates all iterators
                this.viewKeyToView.Clear();
            }
        }

        #endregion
    }
}
