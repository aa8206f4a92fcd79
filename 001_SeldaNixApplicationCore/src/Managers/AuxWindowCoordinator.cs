using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.WPF.Interfaces.AuxWindow;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions;
using SeldaNix.ReactExtensions.Events;
using Prism.Events;
using ReactNative;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace SeldaNix.ApplicationCore.Managers
{
    public class AuxWindowCoordinator
    {
        private const string AuxWindowOpenedReactEvent = "auxWindowOpened";
        private const string AuxWindowClosedReactEvent = "auxWindowClosed";

        private readonly ILogger logger;
        private readonly IEventAggregator eventAggregator;
        private readonly Window mainWindow;
        private readonly ReactNativeHost mainReactHost;
        private readonly IAuxWindowPlacementPolicyFactory auxWindowPlacementPolicyFactory;
        private readonly Dictionary<string, Window> auxiliaryWindows = new Dictionary<string, Window>();

        public AuxWindowCoordinator(
            IEventAggregator eventAggregator,
            ReactNativeHost mainReactHost,
            IAuxWindowPlacementPolicyFactory auxWindowPlacementPolicyFactory,
            Window mainWindow)
        {
            this.eventAggregator = eventAggregator;
            this.mainReactHost = mainReactHost;
            this.auxWindowPlacementPolicyFactory = auxWindowPlacementPolicyFactory;
            this.mainWindow = mainWindow;
            this.logger = LoggerFactory.GetLogger("AuxWindowCoordinator");

            // Both subscriptions keep strong references and run on the UI thread, because the
            // handlers create, show and close WPF windows.
            eventAggregator.GetEvent<RequestReactAuxWindowOpen>().Subscribe((reactComponent) =>
            {
                this.OpenReactAuxWindow(reactComponent);
            }, ThreadOption.UIThread, true);


            // Listen for handling aux window close triggered from Javascripting land
            eventAggregator.GetEvent<RequestReactAuxWindowClose>().Subscribe((reactComponent) =>
            {
                CloseReactAuxWindow(reactComponent);
            }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Close Aux Window for the provided React Component
        /// </summary>
        /// <param name="reactComponent"></param>
        private void CloseReactAuxWindow(string reactComponent, bool canPersistDefaultSizeAndPosition = false)
        {
            // If for some reason, the request is for a component which doesn't exist
            if (!auxiliaryWindows.TryGetValue(reactComponent, out Window window))
            {
                return;
            }

            // Close the corresponding Aux Window
            window.Close();
            this.logger.Info($"Closed React Aux Window for the Component {reactComponent}");
        }

        /// <summary>
        /// Open Aux Window for the provided React Component
        /// </summary>
        /// <param name="reactComponent"></param>
        private void OpenReactAuxWindow(string reactComponent)
        {
            // Find the React Root View corresponding to requested component
            var reactRootViewForComponent = ((ReactPage)this.mainReactHost)
                .GetAuxiliaryViews()
                .Where(v => v.component == reactComponent)
                .Select(v => v.view)
                .FirstOrDefault();

            // Create the Aux Window only if it doesn't exist yet
            if (!auxiliaryWindows.TryGetValue(reactComponent, out Window auxWindow))
            {
                // React component specific Aux Window creation
                auxWindow = this.CreateNewAuxWindowWith(reactRootViewForComponent, reactComponent);

                this.logger.Info($"Created React Aux Window for the Component {reactComponent}");

                // Record the newly created window
                auxiliaryWindows.Add(reactComponent, auxWindow);

                // The Closing handler owns the cleanup, so both user closes and script closes
                // remove the entry and notify React land.
                auxWindow.Closing += AuxiliaryWindowClosing;

                // Send Aux Window Opened event to React Land
                new ReactEvent(AuxWindowOpenedReactEvent).Dispatch(
                    this.mainReactHost.ReactContext,
                    reactComponent);
            }

            // Handle the aux window placement after the window source is initialized
            auxWindow.SourceInitialized += (o, args) =>
            {
                this.auxWindowPlacementPolicyFactory
                .Create(reactComponent)
                .ApplyAuxWindowPlacementPolicy(this.mainWindow, auxWindow);

                this.logger.Info($"Applied React Aux Window Placement Policy for the Component {reactComponent}");
            };

            // Actually make the window visible on display
            auxWindow.Show();

            this.logger.Info($"Launched React Aux Window for the Component {reactComponent}");
        }

        private Window CreateNewAuxWindowWith(ReactRootView reactRootViewForComponent, string reactComponent)
        {
            // SizeChanged is hooked only after Loaded, so the initial layout pass does not resize
            // the root view before the window has real dimensions.
            void NewWindow_Loaded(object sender, RoutedEventArgs e)
            {
                (sender as Window).SizeChanged += NewWindow_SizeStateChanged;
            }

            void NewWindow_SizeStateChanged(object sender, System.EventArgs e)
            {
                var window = sender as Window;
                // The window content is null when no root view was found for the component; then
                // there is nothing to resize.
                var reactRootView = (FrameworkElement)(window.Content as ReactRootView);
                if (reactRootView == null)
                {
                    return;
                }

                // so that we make height 40 less then the window height since there is
                // a name specified at the top of each aux window we have to reduce 40px height
                // because of that each new window has a bottom space of 40px so we make it's height less then the outside window
                reactRootView.Height = window.Height - 40;

                // similar with the width we have to deduct 20px from the actual react view width
                reactRootView.Width = window.Width - 20;
            }

            var newWindow = new Window
            {
                // Setting a React Root View as Window content triggers React rendering
                Content = reactRootViewForComponent,
            };

            newWindow.Loaded += NewWindow_Loaded;
            newWindow.StateChanged += NewWindow_SizeStateChanged;
            // Initialize the window with placement policy
            this.auxWindowPlacementPolicyFactory
                .Create(reactComponent)
                .InitializeWindow(newWindow);

            return newWindow;
        }

        /// <summary>
        /// Aux Window Closing Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuxiliaryWindowClosing(object sender, System.EventArgs e)
        {
            // Lookup the component corresponding to window being closed
            string reactComponent = auxiliaryWindows
            .Where(kvp => kvp.Value == sender)
            .Select(kvp => kvp.Key)
            .FirstOrDefault();

            // Ignore close request from unknown window type
            if (reactComponent == null)
            {
                return;
            }

            this.logger.Info($"Aux Window Close Event Called for the Component {reactComponent}");

            var window = sender as Window;

            // Persist the placement policy
            var placementPolicy = auxWindowPlacementPolicyFactory.Create(reactComponent);
            // Placement is saved before the entry is removed, while the window still reports its
            // final size and position.
            placementPolicy.SaveAuxWindowPlacementSettings(window);

            // Unsubscribe from Window events
            window.Closing -= AuxiliaryWindowClosing;
            // Unload Aux View
            auxiliaryWindows.Remove(reactComponent);
            // Aux view closed from user action
            // or from javascripting triggered action
            // we have to update the state and store the values
            // for window based permit status
            this.eventAggregator.GetEvent<ReactAuxWindowClosed>().Publish(reactComponent);

            // Create Close Origin Info to pass
            var origin = new AuxWindowCloseOrigin
            {
                ReactComponentName = reactComponent,
                ClosedOrigin = placementPolicy.GetAuxWindowClosedOrigin()
            };

            // Send Aux Window Closed event to React Land
            new ReactEvent(AuxWindowClosedReactEvent).Dispatch(
                this.mainReactHost.ReactContext,
                origin);
        }
    }
}
