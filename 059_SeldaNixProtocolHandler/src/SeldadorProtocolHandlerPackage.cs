#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ProtocolHandler.Interfaces;
using SeldaNix.Windows.Common;
using SeldaNix.Windows.Common.Interfaces;
using ReactNative.Bridge;
using ReactNative.Modules.Core;
using ReactNative.UIManager;

#endregion

namespace SeldaNix.ProtocolHandler
{
    [LoggerAttribute(Name = "ProtocolHandlerPackage")]
    public sealed class SeldadorProtocolHandlerPackage : IReactPackage, ILifecycleEventListener, IProtocolHandlerPackage, ICommandLineArgs
    {
        #region Member Variables

        /// <summary>
        /// Guards reactContext and module, so Process never calls a module that OnDestroy is
        /// disposing or CreateNativeModules is replacing. The property writes in Process happen
        /// outside this lock.
        /// </summary>
        private readonly object objectLocker = new object();
        private readonly ILogger logger = new LazyLogger<SeldadorProtocolHandlerPackage>();
        private ReactContext reactContext;
        private SeldadorProtocolHandlerModule module;

        #endregion

        #region Accessors

        /// <summary>
        /// These string properties start as null and keep their last value until another URI of the
        /// same kind arrives or OnDestroy resets them to empty strings.
        /// </summary>
        internal string Payload { get; private set; }

        internal string UserTokenInfo { get; private set; }

        internal string GoogleOAuthCode { get; private set; }

        internal string O365OAuthCode { get; private set; }

        internal string GoogleExtensionDetectionData { get; private set; }

        internal string RequestedView { get; private set; }

        internal string ProtocolCommand { get; private set; }

        #endregion

        #region IReactPackage

        public void OnDestroy()
        {
            logger.Trace("Destroying package...");
            lock (objectLocker)
            {
                // Unregisters before dropping the context, so the package receives no further
                // lifecycle callbacks.
                this.reactContext?.RemoveLifecycleEventListener(this);
                this.reactContext = null;
                Payload = string.Empty;
                UserTokenInfo = string.Empty;
                GoogleOAuthCode = string.Empty;
                GoogleExtensionDetectionData = string.Empty;
                O365OAuthCode = string.Empty;
                RequestedView = string.Empty;
                ProtocolCommand = string.Empty;
                // From here on, ProtocolHandlerModule returns null and later URIs update the
                // properties without raising events.
                this.module?.Dispose();
                this.module = null;
            }
        }

        /// <summary>
        /// Empty; queueing and replaying events is handled by the module's own lifecycle overrides.
        /// </summary>
        public void OnResume()
        {
        }

        public void OnSuspend()
        {
        }

        public IReadOnlyList<INativeModule> CreateNativeModules(ReactContext context)
        {
            logger.Trace("Creating native modules...");
            lock (objectLocker)
            {
                this.reactContext = context;
                this.reactContext?.AddLifecycleEventListener(this);
                
                // Each call builds a new module and replaces the stored reference, so Process only
                // notifies the newest one.
                this.module = new SeldadorProtocolHandlerModule(context, this);
                return new List<INativeModule>() { this.module};
            }
        }

        public IReadOnlyList<IViewManager> CreateViewManagers(ReactContext context)
        {
            return new List<IViewManager>();
        }

        #endregion

        #region IProtocolHandlerPackage

        /// <summary>
        /// Null before CreateNativeModules runs and after OnDestroy.
        /// </summary>
        public IProtocolHandlerModule ProtocolHandlerModule => module;

        #endregion

        #region ICommandLineArgs

        public void Process(IList<string> args)
        {
            logger.Info("Protocol Handler process with args count = " + (args?.Count ?? 0));
            var arg = args.FirstOrDefault(s => s.ToLower().StartsWith("seldador://"));
            if (string.IsNullOrEmpty(arg))
            {
                return;
            }

            try
            {
                // Any exception from here on, such as an invalid URI or a missing path segment, is
                // logged and ends processing with no event.
                var uri = new Uri(arg);
                // Host comparisons are exact and case-sensitive, and a host that matches no branch
                // is ignored without logging.
                if (uri.Host.Equals("access_token"))
                {
                    var bytes = Windows.Common.Base32.Crockford.Decode(uri.Segments[1]);
                    UserTokenInfo = System.Text.Encoding.UTF8.GetString(bytes);
                    logger.Info("SSO login success");
                    lock (objectLocker)
                    {
                        this.module?.SsoLoginSuccess(UserTokenInfo);
                    }
                }
                else if (uri.Host.Equals("layout"))
                {
                    RequestedView = uri.Segments[1];
                    lock (objectLocker)
                    {
                        this.module?.RequestedViewChanged();
                    }
                }
                else if (uri.Host.Equals("command"))
                {
                    ProtocolCommand = uri.Segments[1];
                    lock (objectLocker)
                    {
                        this.module?.SendCommand();
                    }
                }
                else if (uri.Host.Equals("meeting"))
                {
                    var bytes = Windows.Common.Base32.Crockford.Decode(uri.Segments[1]);
                    Payload = System.Text.Encoding.UTF8.GetString(bytes);
                    lock (objectLocker)
                    {
                        this.module?.UriChanged(this.Payload);
                    }
                }
                else if (uri.Host.Equals("google_oauthcode"))
                {
                    GoogleOAuthCode = uri.PathAndQuery.TrimStart('/');
                    lock (objectLocker)
                    {
                        this.module?.GoogleOAuthSuccess(this.GoogleOAuthCode);
                    }
                }
                else if (uri.Host.Equals("o365_oauthcode"))
                {
                    O365OAuthCode = uri.PathAndQuery.TrimStart('/');
                    lock (objectLocker)
                    {
                        this.module?.O365OAuthSuccess(this.O365OAuthCode);
                    }
                }
                else if (uri.Host.Equals("google_calendar_extension_detection"))
                {
                    // Keeps only the query: '?a=1&b=2' becomes 'a=1&b=2'.
                    GoogleExtensionDetectionData = uri.Query.TrimStart('/').TrimStart('?');
                    lock (objectLocker)
                    {
                        this.module?.GoogleExtensionDetectionSuccess(this.GoogleExtensionDetectionData);
                    }
                }
                else if (uri.Host.Equals("get_user_details"))
                {
                    lock (objectLocker)
                    {
                        // Stores nothing; only the event is sent.
                        this.module?.RequestedUserData();
                    }
                }
                else if (uri.Host.Equals("oauth") && uri.Segments[1].TrimEnd('/').Equals("sso"))
                {
                    // ParseQueryString skips the leading '?' and URL-decodes names and values.
                    var queryString = System.Web.HttpUtility.ParseQueryString(uri.Query);
                    var json = new Newtonsoft.Json.Linq.JObject();
                    try
                    {
                        // Each query key becomes a JSON string property: ?token=a&user=b yields
                        // {"token":"a","user":"b"}. A repeated key comes from the collection as
                        // its values joined by commas.
                        foreach (string key in queryString)
                        {
                            json[key] = queryString[key];
                        }
                        var jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(json);
                        UserTokenInfo = jsonStr;
                        lock (objectLocker)
                        {
                            this.module?.SsoLoginSuccess(UserTokenInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while building the JSON are caught here, which leaves
                        // UserTokenInfo unchanged and sends no event.
                        logger.Error($"Cannot process command line argument for seldador://oauth/sso \n {ex.Message}");
                    }
                }
                else if (uri.Host.Equals("oauth") && uri.Segments[1].TrimEnd('/').Equals("google"))
                {
                    var queryString = System.Web.HttpUtility.ParseQueryString(uri.Query);
                    // Null when the query has no code parameter, and the event is still sent with
                    // that null.
                    GoogleOAuthCode = queryString["code"];
                    lock (objectLocker)
                    {
                        this.module?.GoogleOAuthSuccess(this.GoogleOAuthCode);
                    }
                }
                else if (uri.Host.Equals("oauth") && uri.Segments[1].TrimEnd('/').Equals("slack"))
                {
                    lock (objectLocker)
                    {
                        // Nothing is stored for this branch; only the event is sent.
                        this.module?.SlackOAuthSuccess();
                    }
                }
                else if (uri.Host.Equals("oauth") && uri.Segments[1].TrimEnd('/').Equals("o365"))
                {
                    var queryString = System.Web.HttpUtility.ParseQueryString(uri.Query);
                    O365OAuthCode = queryString["code"];
                    lock (objectLocker)
                    {
                        this.module?.O365OAuthSuccess(this.O365OAuthCode);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Cannot process command line argument \n {ex.Message}");
            }
        }

        #endregion
    }
}
