using System;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Interfaces.ContentSharing;
using SeldaNix.AppUI.Managers.ContentSharing;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions.Abstract;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;

namespace SeldaNix.AppUI.Modules.ContentSharing
{
    /// <summary>
    /// React native UI wrappers for content-sharing controls.
    /// </summary>
    public sealed class ContentSharingUIModule : ReactNativeModuleEx, IContentSharingUIModule
    {
        #region Members

        private readonly ContentSharingManager contentSharingManager;
        private readonly ILogger logger = new LazyLogger<ContentSharingUIModule>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentSharingUIModule"/> class.
        /// The RN module instances should be constructed in the constructor of
        /// <see cref="IReactPackage.CreateNativeModules(ReactContext)"/>
        /// in the order they are returned.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="contentSharingManager">The content-sharing manager.</param>
        public ContentSharingUIModule(
            ReactContext context,
            ContentSharingManager contentSharingManager)
            : base(context)
        {
            // Check that all variables are non-null
            if (contentSharingManager == null)
            {
                throw new ArgumentNullException(nameof(contentSharingManager), "Failed to create content sharing UI module");
            }
            this.contentSharingManager = contentSharingManager;
        }

        #region ReactNativeModule Overrides

        /// <summary>
        /// Name of channel-native module that will be exposed to JS.
        /// </summary>
        public override string Name => "ContentSharingUINativeComponent";

        /// <summary>
        /// Called when <see cref="ReactContext"/> was resumed.
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }

        /// <summary>
        /// Called when <see cref="ReactContext"/> was suspended.
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }

        /// <summary>
        /// Called when the <see cref="ReactContext"/> is destroyed due to native
        /// host being destroyed, or due to an instance reload.
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            base.DestroyModule();
        }

        #endregion

        /// <summary>
        /// Starts content share selection.
        /// </summary>
        /// <param name="settings">Parameters.</param>
        /// <param name="promise">A promise.</param>
        [ReactMethod]
        public async void showContentShareSelector(JObject settings, IPromise promise)
        {
            // Check that all variables are non-null
            if (promise == null)
            {
                // Thrown before the try, so a missing promise escapes this async void method as an
                // exception rather than as a rejection.
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Extract parameter(s)
                TimeSpan timeout = ParseShowContentShareSelectorParams(settings);
                // The timeout comes from settings and is infinite when absent or not an integer.
                var outObject = await contentSharingManager.ShowScreenSelectorOverlayWindowsAsync(true, timeout)
                        .ConfigureAwait(true);

                // Check the selection was made
                if (outObject == null)
                {
                    // A null result is reported as a cancellation with the reason "Unknown".
                    promise.Reject("canceled", "Unknown");
                    return;
                }

                // The selection was successful
                if (outObject.Item1 == ContentShareSelectionResult.Selected)
                {
                    // Send selection as a result
                    JObject jsonResult = JObject.FromObject(outObject.Item2);
                    // The selection is serialised with JObject.FromObject, and the same object is
                    // logged and returned to JS.
                    logger.Info($"Content share selection: {jsonResult}");
                    promise.Resolve(jsonResult);
                }
                // The selection failed
                else
                {
                    // Any result other than Selected is rejected as "canceled", with the enum name
                    // as the message.
                    promise.Reject("canceled", outObject.Item1.ToString());
                }
            }
            catch (Exception exception)
            {
                // All failures become an "error" rejection, including those from parsing, the
                // selector or serialisation.
                promise.Reject("error", exception);
            }
        }

        /// <summary>
        /// Closes content share selection.
        /// </summary>
        [ReactMethod]
        public void closeContentShareSelector()
        {
            // Fire-and-forget: nothing is returned to JS.
            contentSharingManager?.CloseScreenSelectorOverlayWindows();
        }

        /// <summary>
        /// Shows a window that previews the content selected to share
        /// or instructs the user on the next steps.
        /// </summary>
        /// <param name="settings">Parameters.</param>
        /// <param name="promise">A promise</param>
        [ReactMethod]
        public async void showScreenSelectedWindow(JObject settings, IPromise promise)
        {
            // Check that all variables are non-null
            if (promise == null)
            {
                throw new ArgumentNullException(nameof(promise));
            }

            try
            {
                // Extract parameter(s)
                var outObject = ParseShowScreenSelectedParams(settings);
                if (outObject?.Item1 == null)
                {
                    promise.Reject("failed", "No parameters");
                    return;
                }

                // Show screen-selected overlays
                bool success = await contentSharingManager.ShowScreenSelectedOverlayWindowAsync(outObject.Item1, outObject.Item2, outObject.Item3).ConfigureAwait(false);
                // The await used ConfigureAwait(false), so this resolve may run off the captured
                // context.
                promise.Resolve(success);
            }
            catch (Exception exception)
            {
                promise.Reject("error", exception);
            }
        }

        /// <summary>
        /// Closes the window that previews the content selected to share
        /// or instructs the user on the next steps.
        /// </summary>
        [ReactMethod]
        public void closeScreenSelectedWindow()
        {
            // Fire-and-forget, like closeContentShareSelector.
            contentSharingManager?.CloseScreenSelectedOverlayWindow();
        }

        #region Helpers

        private static TimeSpan ParseShowContentShareSelectorParams(JObject jsonObject)
        {
            if (jsonObject == null)
            {
                // No settings means the selector waits indefinitely.
                return Timeout.InfiniteTimeSpan;
            }

            // Default
            TimeSpan timeout = Timeout.InfiniteTimeSpan;

            // Any exception while reading the settings is swallowed, and the infinite default is
            // kept.
            try
            {
                // A missing "timeout" becomes an empty string. The value is read as a string and
                // trimmed, so " 30 " gives 30 seconds.
                string timeoutValue = (jsonObject.Value<string>("timeout") != null ? jsonObject.Value<string>("timeout") : string.Empty).Trim();
                if (!string.IsNullOrEmpty(timeoutValue))
                {
                    int timeoutInSeconds;
                    // Text that is not an integer, such as "abc" or "1.5", keeps the infinite
                    // default.
                    if (int.TryParse(timeoutValue, out timeoutInSeconds))
                    {
                        timeout = TimeSpan.FromSeconds(timeoutInSeconds);
                    }
                }
            }
            catch (Exception)
            {
            }

            return timeout;
        }

        private static Tuple<string, TimeSpan, string> ParseShowScreenSelectedParams(JObject jsonObject)
        {
            // defaults
            string displayName = string.Empty;
            // Defaults are used for any field that is missing or blank: 10 seconds, and empty name
            // and text. The timeout default also applies when the timeout is not an integer.
            TimeSpan timeout = TimeSpan.FromSeconds(10);
            string text = string.Empty;

            // Exceptions are swallowed. Fields read before the failure keep their parsed values,
            // and the rest keep their defaults.
            try
            {
                if (jsonObject != null)
                {
                    // Keys are matched exactly: "displayname", "timeout" and "text".
                    displayName = (jsonObject.Value<string>("displayname") != null ? jsonObject.Value<string>("displayname") : string.Empty).Trim();
                    string timeoutValue = (jsonObject.Value<string>("timeout") != null ? jsonObject.Value<string>("timeout") : string.Empty).Trim();
                    text = (jsonObject.Value<string>("text") != null ? jsonObject.Value<string>("text") : string.Empty).Trim();

                    int timeoutInSeconds;
                    if (!string.IsNullOrEmpty(timeoutValue) && int.TryParse(timeoutValue, out timeoutInSeconds))
                    {
                        timeout = TimeSpan.FromSeconds(timeoutInSeconds);
                    }
                }
            }
            catch (Exception)
            {
            }

            // A tuple is always returned: display name, timeout, text.
            return new Tuple<string, TimeSpan, string>(displayName, timeout, text);
        }

        #endregion
    }
}
