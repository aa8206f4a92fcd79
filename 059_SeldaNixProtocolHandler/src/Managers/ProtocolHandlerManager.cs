namespace SeldaNix.ProtocolHandler.Managers {
    using SeldaNix.Common.App.Utilities;
    using SeldaNix.Logging;
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.ProtocolHandler.Events;
    using SeldaNix.ProtocolHandler.Interfaces;
    using SeldaNix.ProtocolHandler.Requests;
    using SeldaNix.ProtocolHandler.Utilities;
    using SeldaNix.Windows.Common.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// The protocol handler manager.
    /// </summary>
    public class ProtocolHandlerManager : IProtocolHandlerManager, ICommandLineArgs {
        /// <summary>
        /// Looser prefix used only by IsProtocolRequest; a value passes it even without the two
        /// slashes, while Process needs the full scheme.
        /// </summary>
        private const string MinimumProtocolScheme = "seldador:";
        private const string ProtocolScheme = "seldador://";

        /// <summary>
        /// Host names accepted as protocol requests, compared after lower-casing the URI host;
        /// "get_user_details" is listed here but has no validate or handle branch, so it passes the
        /// white list and is then rejected as unknown.
        /// </summary>
        private static readonly string[] ProtocolWhiteList = new[] {
            "access_token",
            "google_oauthcode",
            "google_calendar_extension_detection",
            "o365_oauthcode",
            "oauth",
            "meeting",
            "get_user_details",
            "layout",
            "command",
        };

        /// <summary>
        /// A logger for this class.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Used to lock public members.
        /// </summary>
        private readonly object objectLocker = new object();

        /// <summary>
        /// The logger facade may be null here; LazyLogger receives it as given.
        /// </summary>
        public ProtocolHandlerManager()
            : this(null) { }

        public ProtocolHandlerManager(ILoggerFacade loggerFacade) {
            this.logger = new LazyLogger<ProtocolHandlerManager>(loggerFacade);

            // Every log line that prints a request URI goes through this plugin so sensitive query
            // values are masked.
            this.Obfuscator = new ProtocolObfuscationPlugin();
        }

        #region interface members

        /// <summary>
        /// Gets the obfuscation plugin.
        /// </summary>
        public IObfuscationPlugin Obfuscator { get; }

        /// <summary>
        /// Event indicating that a valid OAuth protocol request has been received and validated.
        /// </summary>
        public event EventHandler<OAuthProtocolEventArgs> OAuthProtocolEvent;

        /// <summary>
        /// Event indicating that a valid request has been received and validated.
        /// </summary>
        public event EventHandler<GoogleCalendarProtocolEventArgs> GoogleCalendarProtocolEvent;

        /// <summary>
        /// Event indicating that a valid meeting protocol request has been received and validated.
        /// </summary>
        public event EventHandler<MeetingProtocolEventArgs> MeetingProtocolEvent;

        /// <summary>
        /// Event indicating that a valid layout protocol request has been received and validated.
        /// </summary>
        public event EventHandler<LayoutProtocolEventArgs> LayoutProtocolEvent;

        /// <summary>
        /// Event indicating that a valid command protocol request has been received and validated.
        /// </summary>
        public event EventHandler<CommandProtocolEventArgs> CommandProtocolEvent;

        /// <summary>
        /// The last received SSO token request.
        /// </summary>
        public ProtocolRequest SsoTokenRequest { get; private set; }

        /// <summary>
        /// The last received Google token request.
        /// </summary>
        public ProtocolRequest GoogleTokenRequest { get; private set; }

        /// <summary>
        /// The last received O365 token request.
        /// </summary>
        public ProtocolRequest O365TokenRequest { get; private set; }

        /// <summary>
        /// The last received Slack token request.
        /// </summary>
        public ProtocolRequest SlackTokenRequest { get; private set; }

        /// <summary>
        /// The last received Google Calendar request.
        /// </summary>
        public ProtocolRequest GoogleCalendarRequest { get; private set; }

        /// <summary>
        /// The last received meeting request.
        /// </summary>
        public ProtocolRequest MeetingRequest { get; private set; }

        /// <summary>
        /// The last received layout request.
        /// </summary>
        public ProtocolRequest LayoutRequest { get; private set; }

        /// <summary>
        /// The last received command request.
        /// </summary>
        public ProtocolRequest CommandRequest { get; private set; }

        /// <summary>
        /// Resets the protocol handler manager.
        /// </summary>
        public void Reset() {
            // Clears every remembered request without raising any event; the next launch link of
            // each kind will set it again.
            this.SsoTokenRequest = null;
            this.GoogleTokenRequest = null;
            this.O365TokenRequest = null;
            this.SlackTokenRequest = null;
            this.GoogleCalendarRequest = null;
            this.MeetingRequest = null;
            this.LayoutRequest = null;
            this.CommandRequest = null;
        }

        /// <summary>
        /// Processes the arguments looking for a protocol request.
        /// </summary>
        /// <param name="args">The arguments to be processed.</param>
        public void Process(IList<string> args) {
            var protocol = args.FirstOrDefault(s => s.StartsWith(ProtocolScheme, StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(protocol)) {
                return;
            }

            // Handling runs on a pool thread, so events are raised off the caller's thread and
            // Process returns before any handler has run.
            Task.Run(() => this.HandleProtocolRequest(protocol));
        }
        #endregion

        #region exposed member methods

        /// <summary>
        /// Checks if a string is a protocol request.
        /// 
        /// Get for protocol handlers is non-zero length string that starts with "seldador:" and is a valid uri.
        ///     So this method Checks if a string starts with "seldador:".
        ///     If true Calls System.Uri constructor which will throw UriFormatException if not a valid uri.
        ///     If exception is not thrown it returns true, and returns false if the exception is thrown.
        /// </summary>
        /// <param name="value">The string to be checked if is a protocol request.</param>
        /// <returns>
        /// True, if the string is valid protocol request.
        /// False, if the string is not a protocol request, or is not a valid uri.
        /// </returns>
        public static bool IsProtocolRequest(string value) {
            if (string.IsNullOrWhiteSpace(value)) {
                return false;
            }

            // A string such as "seldador:x" passes this prefix test even though Process would ignore
            // it for lacking "//".
            if (value.StartsWith(MinimumProtocolScheme, StringComparison.OrdinalIgnoreCase)) {
                try {
                    // The constructor is called only for its UriFormatException; the resulting
                    // object is discarded.
                    new Uri(value);

                    return true;
                }
                catch {
                    // do nothing...
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the protocol request from an array.
        /// </summary>
        /// <param name="valueList">The list to be checked.</param>
        /// <returns>
        /// The protocol request if one is found, otherwise an empty string.
        /// </returns>
        public string GetProtocolRequest(string[] valueList) {
            if (valueList == null || valueList.Length == 0) {
                return string.Empty;
            }

            // With several candidates only the first valid one counts, so a later request is never
            // inspected.
            return valueList.FirstOrDefault(IsProtocolRequest) ?? string.Empty;
        }

        /// <summary>
        /// Checks if an array contains a protocol request with specified sub string.
        /// </summary>
        /// <param name="valueList">The array to be checked.</param>
        /// <param name="protocolSubString">The sub string to check for the protocol.</param>
        /// <returns>
        /// True, if the array contains a protocol request with the provided sub string.
        /// False otherwise.
        /// </returns>
        public bool HasProtocolRequestWithPart(string[] valueList, string protocolSubString) {
            if (valueList == null || valueList.Length == 0 || string.IsNullOrWhiteSpace(protocolSubString)) {
                return false;
            }

            var protocol = valueList.FirstOrDefault(IsProtocolRequest) ?? string.Empty;
            if (string.IsNullOrWhiteSpace(protocol)) {
                return false;
            }

            // Plain substring search over the whole URI, case-insensitive, so the part may match
            // the host, path or query.
            return protocol.IndexOf(protocolSubString, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Checks if an array contains a protocol request.
        /// </summary>
        /// <param name="valueList">The list to be checked.</param>
        /// <returns>
        /// True, if the array contains a protocol request.
        /// False otherwise.
        /// </returns>
        public bool ContainsProtocolRequest(string[] valueList) {
            return !string.IsNullOrEmpty(this.GetProtocolRequest(valueList));
        }

        /// <summary>
        /// Checks if an array contains a protocol request that is on the white list.
        /// </summary>
        /// <param name="valueList">The list to be checked.</param>
        /// <returns>
        /// True, if the array contains a protocol request that is on the white list.
        /// False otherwise.
        /// </returns>
        public bool ContainsWhiteListedProtocolRequest(string[] valueList) {
            var protocol = this.GetProtocolRequest(valueList);

            // An empty result from GetProtocolRequest makes new Uri throw, which yields false.
            return this.IsProtocolHostWhiteList(protocol);
        }

        /// <summary>
        /// Checks if an array contains a protocol request that is NOT on the white list.
        /// </summary>
        /// <param name="valueList">The list to be checked.</param>
        /// <returns>
        /// True, if the array contains a protocol request that is not on the white list.
        /// False otherwise.
        /// </returns>
        public bool ContainsBlackListedProtocolRequest(string[] valueList) {
            var protocol = this.GetProtocolRequest(valueList);

            // False when no protocol request is present at all.
            return !string.IsNullOrEmpty(protocol) && !this.IsProtocolHostWhiteList(protocol);
        }

        /// <summary>
        /// Determines if the host name of the specified URI is on the white list.
        /// </summary>
        /// <param name="uriString">The URI string whose host should be checked.</param>
        /// <returns>
        /// True, if the host name of the specified URI is on the white list.
        /// False, if the host name of the URI is not on the white list.
        /// </returns>
        public bool IsProtocolHostWhiteList(string uriString) {
            try {
                var uri = new Uri(uriString);

                return this.IsProtocolHostWhiteList(uri);
            }
            catch {
                // do nothing
            }

            return false;
        }

        /// <summary>
        /// Determines if the host name of the specified URI is on the white list.
        /// </summary>
        /// <param name="uri">The URI whose host should be checked.</param>
        /// <returns>
        /// True, if the host name of the specified URI is on the white list.
        /// False, if the host name of the URI is not on the white list.
        /// </returns>
        public bool IsProtocolHostWhiteList(Uri uri) {
            if (uri == null || string.IsNullOrWhiteSpace(uri.Host)) {
                return false;
            }

            // ToLower is culture-sensitive, unlike the ToLowerInvariant used by the switch below.
            return ProtocolHandlerManager.ProtocolWhiteList.Contains(uri.Host.ToLower());
        }

        /// <summary>
        /// Validates an array.
        /// 
        /// For an array to be valid it contains
        ///     no protocol request, or a protocol request that is on the white list and is valid.
        /// </summary>
        /// <param name="valueList">The list to be validated.</param>
        /// <returns>
        /// True, if the array is valid.
        /// False otherwise.
        /// </returns>
        public bool ValidateProtocolRequest(string[] valueList) {
            // An empty or null list counts as valid: no request means nothing to reject.
            if (valueList == null || valueList.Length == 0) {
                return true;
            }

            var protocol = this.GetProtocolRequest(valueList);

            // A non-empty list with no protocol request counts as valid.
            if (string.IsNullOrEmpty(protocol)) {
                return true;
            }

            return this.ValidateProtocolRequest(protocol);
        }

        /// <summary>
        /// Validates the protocol request represented by the provided string.
        /// </summary>
        /// <param name="protocolRequest">The string that represents the protocol request to be validated.</param>
        /// <returns>
        /// True, if the protocol request is valid.
        /// False otherwise.
        /// </returns>
        public bool ValidateProtocolRequest(string protocolRequest) {
            if (string.IsNullOrWhiteSpace(protocolRequest)) {
                return false;
            }

            try {
                return this.ValidateProtocolRequest(new Uri(protocolRequest));
            }
            catch {
                // do nothing...
            }

            return false;
        }

        /// <summary>
        /// Validates the protocol request represented by the provided <see cref="Uri"/>.
        /// </summary>
        /// <param name="protocolRequest">The <see cref="Uri"/> that represents the protocol request to be validated.</param>
        /// <returns>
        /// True, if the protocol request is valid.
        /// False otherwise.
        /// </returns>
        public bool ValidateProtocolRequest(Uri protocolRequest) {
            // Checked before the switch so that non-listed hosts are logged as unsupported rather
            // than unknown.
            if (!this.IsProtocolHostWhiteList(protocolRequest)) {
                this.logger.Error($"The protocol request [{this.ObfuscateProtocolUri(protocolRequest)}] is not supported");

                return false;
            }

            try {
                // Each case must match a ProtocolWhiteList entry and a case in
                // HandleProtocolRequest, or a host is accepted in one place and dropped in
                // another.
                switch (protocolRequest.Host.ToLowerInvariant()) {
                    case "access_token":
                        return this.ValidateAccessTokenProtocolRequest(protocolRequest);

                    case "google_oauthcode":
                        return this.ValidateGoogleAuthProtocolRequest(protocolRequest);

                    case "o365_oauthcode":
                        return this.ValidateO365AuthProtocolRequest(protocolRequest);

                    case "oauth":
                        return this.ValidateOAuthProtocolRequest(protocolRequest);

                    case "google_calendar_extension_detection":
                        return this.ValidateGoogleCalendarProtocolRequest(protocolRequest);

                    case "meeting":
                        return this.ValidateMeetingProtocolRequest(protocolRequest);

                    case "layout":
                        return this.ValidateLayoutProtocolRequest(protocolRequest);

                    case "command":
                        return this.ValidateCommandProtocolRequest(protocolRequest);

                    default:
                        this.logger.Warn($"An unknown protocol request [{this.ObfuscateProtocolUri(protocolRequest)}] was received.");

                        return false;
                }
            }
            catch (Exception ex) {
                // Any exception from building or checking a request turns into a false result,
                // never a throw.
                this.logger.Error($"Failed to validate protocol request - {ex}");
            }

            return false;
        }

        /// <summary>
        /// Handles the protocol request.
        /// </summary>
        /// <param name="protocol">The protocol request to be handled.</param>
        public void HandleProtocolRequest(string protocol) {
            try {
                // Throws on a malformed string; the catch below logs it masked and drops the
                // request.
                var uri = new Uri(protocol);

                // Handling does not call ValidateProtocolRequest; each request is checked through
                // GetProtocolContext instead.
                switch (uri.Host.ToLowerInvariant()) {
                    case "access_token":
                        this.HandleSsoOAuthCodeProtocolRequest(uri);
                        break;

                    case "google_oauthcode":
                        this.HandleGoogleOAuthCodeProtocolRequest(uri);
                        break;

                    case "o365_oauthcode":
                        this.HandleO365OAuthCodeProtocolRequest(uri);
                        break;

                    case "oauth":
                        this.HandleOAuthProtocolRequest(uri);
                        break;

                    case "google_calendar_extension_detection":
                        this.HandleGoogleCalendarProtocolRequest(uri);
                        break;

                    case "meeting":
                        this.HandleMeetingProtocolRequest(uri);
                        break;

                    case "layout":
                        this.HandleLayoutProtocolRequest(uri);
                        break;

                    case "command":
                        this.HandleCommandProtocolRequest(uri);
                        break;

                    default:
                        this.logger.Warn($"An unknown protocol request [{this.ObfuscateProtocolUri(uri)}] was received.");
                        break;
                }
            }
            catch (Exception ex) {
                this.logger.Error($"An invalid protocol request: {this.Obfuscator.ObfuscateSensitiveValues(protocol ?? string.Empty)} was received - {ex.Message}");
            }
        }
        #endregion exposed member methods

        #region private helper methods

        private string ObfuscateProtocolUri(Uri uri) {
            if (uri != null) {
                return this.Obfuscator.ObfuscateSensitiveValues(uri.ToString());
            }

            return string.Empty;
        }

        /// <summary>
        /// Order matters: structural validation first, then the security context, which is checked
        /// when one is present or when the request type requires it.
        /// </summary>
        private bool ValidateProtocolRequest(ProtocolRequest request) {
            if (request == null) {
                return false;
            }

            if (!request.Validate()) {
                this.logger.Error($"The protocol request[{request.ObfuscatedUri}] failed validation with " +
                                  $"[{request.ValidationError}].");

                return false;
            }

            // An Optional request with no context passes; one that carries a context must still
            // verify it.
            if (request.HasSecurityContext() ||
                request.ProtocolSecurity == DTOs.ProtocolSecurity.Required) {
                if (!request.ValidateSecurityContext()) {
                    this.logger.Error($"The protocol request[{request.ObfuscatedUri}] failed validation with " +
                                      $"[{DTOs.ProtocolValidationError.AuthenticationFailed}].");

                    return false;
                }
            }

            return true;
        }

        private bool ValidateAccessTokenProtocolRequest(Uri uri) {
            return uri != null && this.ValidateAccessTokenProtocolRequest(new SsoOAuthCodeProtocolRequest(uri));
        }

        private bool ValidateAccessTokenProtocolRequest(SsoOAuthCodeProtocolRequest request) {
            return request != null && this.ValidateProtocolRequest(request);
        }

        private bool ValidateGoogleAuthProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new GoogleOAuthCodeProtocolRequest(uri));
        }

        private bool ValidateGoogleAuthProtocolRequest(GoogleOAuthCodeProtocolRequest request) {
            return request != null && this.ValidateProtocolRequest(request);
        }

        private bool ValidateO365AuthProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new O365OAuthCodeProtocolRequest(uri));
        }

        private bool ValidateO365AuthProtocolRequest(O365OAuthCodeProtocolRequest request) {
            return request != null && this.ValidateProtocolRequest(request);
        }

        private bool ValidateOAuthProtocolRequest(Uri uri) {
            // The "oauth" host holds several providers; GetOAuthType picks the request type, and
            // None or an unknown value is rejected.
            switch (uri.GetOAuthType()) {
                case DTOs.OAuthType.Sso:
                    return this.ValidateProtocolRequest(new SsoOAuthProtocolRequest(uri));

                case DTOs.OAuthType.Google:
                    return this.ValidateProtocolRequest(new GoogleOAuthProtocolRequest(uri));

                case DTOs.OAuthType.O365:
                    return this.ValidateProtocolRequest(new O365OAuthProtocolRequest(uri));

                case DTOs.OAuthType.Slack:
                    return this.ValidateProtocolRequest(new SlackOAuthProtocolRequest(uri));

                default:
                    this.logger.Warn($"An unknown OAuth request [{this.ObfuscateProtocolUri(uri)}] was received.");

                    return false;
            }
        }

        private bool ValidateGoogleCalendarProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new GoogleCalendarProtocolRequest(uri));
        }

        private bool ValidateMeetingProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new MeetingProtocolRequest(uri));
        }

        private bool ValidateLayoutProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new LayoutProtocolRequest(uri));
        }

        private bool ValidateCommandProtocolRequest(Uri uri) {
            return uri != null && this.ValidateProtocolRequest(new CommandProtocolRequest(uri));
        }

        /// <summary>
        /// A null context means the request failed; callers use that as their only success test.
        /// </summary>
        private DTOs.ProtocolContext HandleProtocolRequest(ProtocolRequest request) {
            var context = request.GetProtocolContext();
            if (context == null) {
                this.logger.Error($"The protocol request[{request.ObfuscatedUri}] failed validation with " +
                                  $"[{request.ValidationError}].");
            }

            return context;
        }

        private void HandleSsoOAuthCodeProtocolRequest(Uri uri) {
            this.HandleSsoProtocolRequest(new SsoOAuthCodeProtocolRequest(uri));
        }

        private void HandleSsoOAuthProtocolRequest(Uri uri) {
            this.HandleSsoProtocolRequest(new SsoOAuthProtocolRequest(uri));
        }

        /// <summary>
        /// On failure the stored request is cleared, so the property always reflects the last
        /// attempt, not the last success.
        /// </summary>
        private void HandleSsoProtocolRequest(ProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                // Stored before the event fires so handlers can read the matching property.
                this.SsoTokenRequest = request;

                this.FireOAuthProtocolEvent(DTOs.OAuthType.Sso, context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.SsoTokenRequest = null;
            }
        }

        private void HandleGoogleOAuthCodeProtocolRequest(Uri uri) {
            this.HandleGoogleProtocolRequest(new GoogleOAuthCodeProtocolRequest(uri));
        }

        private void HandleGoogleOAuthProtocolRequest(Uri uri) {
            this.HandleGoogleProtocolRequest(new GoogleOAuthProtocolRequest(uri));
        }

        private void HandleGoogleProtocolRequest(ProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.GoogleTokenRequest = request;

                this.FireOAuthProtocolEvent(DTOs.OAuthType.Google, context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.GoogleTokenRequest = null;
            }
        }

        private void HandleO365OAuthCodeProtocolRequest(Uri uri) {
            this.HandleO365ProtocolRequest(new O365OAuthCodeProtocolRequest(uri));
        }

        private void HandleO365OAuthProtocolRequest(Uri uri) {
            this.HandleO365ProtocolRequest(new O365OAuthProtocolRequest(uri));
        }

        private void HandleO365ProtocolRequest(ProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.O365TokenRequest = request;

                this.FireOAuthProtocolEvent(DTOs.OAuthType.O365, context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.O365TokenRequest = null;
            }
        }

        /// <summary>
        /// Slack is reached only through the "oauth" host; there is no separate host for it.
        /// </summary>
        private void HandleSlackOAuthRequest(Uri uri) {
            this.HandleSlackOAuthRequest(new SlackOAuthProtocolRequest(uri));
        }

        private void HandleSlackOAuthRequest(SlackOAuthProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.SlackTokenRequest = request;

                this.FireOAuthProtocolEvent(DTOs.OAuthType.Slack, context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.SlackTokenRequest = null;
            }
        }

        private void HandleOAuthProtocolRequest(Uri uri) {
            switch (uri.GetOAuthType()) {
                case DTOs.OAuthType.Sso:
                    this.HandleSsoOAuthProtocolRequest(uri);
                    break;

                case DTOs.OAuthType.Google:
                    this.HandleGoogleOAuthProtocolRequest(uri);
                    break;

                case DTOs.OAuthType.O365:
                    this.HandleO365OAuthProtocolRequest(uri);
                    break;

                case DTOs.OAuthType.Slack:
                    this.HandleSlackOAuthRequest(uri);
                    break;

                default:
                    this.logger.Warn($"An unknown OAuth request [{this.ObfuscateProtocolUri(uri)}] was received.");
                    break;
            }
        }

        private void HandleGoogleCalendarProtocolRequest(Uri uri) {
            this.HandleGoogleCalendarProtocolRequest(new GoogleCalendarProtocolRequest(uri));
        }

        private void HandleGoogleCalendarProtocolRequest(GoogleCalendarProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.GoogleCalendarRequest = request;

                this.FireGoogleCalendarProtocolEvent(context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.GoogleCalendarRequest = null;
            }
        }

        private void HandleMeetingProtocolRequest(Uri uri) {
            this.HandleMeetingProtocolRequest(new MeetingProtocolRequest(uri));
        }

        private void HandleMeetingProtocolRequest(MeetingProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.MeetingRequest = request;

                this.FireMeetingProtocolEvent(context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.MeetingRequest = null;
            }
        }

        private void HandleLayoutProtocolRequest(Uri uri) {
            this.HandleLayoutProtocolRequest(new LayoutProtocolRequest(uri));
        }

        private void HandleLayoutProtocolRequest(LayoutProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.LayoutRequest = request;

                this.FireLayoutProtocolEvent(context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.LayoutRequest = null;
            }
        }

        private void HandleCommandProtocolRequest(Uri uri) {
            this.HandleCommandProtocolRequest(new CommandProtocolRequest(uri));
        }

        private void HandleCommandProtocolRequest(CommandProtocolRequest request) {
            var context = this.HandleProtocolRequest(request);
            if (context != null) {
                this.logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status " +
                                 $"[{context.Authenticated}].");

                this.CommandRequest = request;
                
                this.FireCommandProtocolEvent(context);
            }
            else {
                this.logger.Warn($"A access token protocol request was made but it could not be verified " +
                                 $"[{request.ValidationError}].");

                this.CommandRequest = null;
            }
        }

        private void FireOAuthProtocolEvent(DTOs.OAuthType oAuthType, DTOs.ProtocolContext context) {
            // Each subscriber call gets a fresh copy of the context, so the instance kept by the
            // request is not handed out.
            this.OAuthProtocolEvent?.Invoke(this, new OAuthProtocolEventArgs(new DTOs.ProtocolContext(context), oAuthType));
        }

        private void FireGoogleCalendarProtocolEvent(DTOs.ProtocolContext context) {
            this.GoogleCalendarProtocolEvent?.Invoke(this, new GoogleCalendarProtocolEventArgs(new DTOs.ProtocolContext(context)));
        }

        private void FireMeetingProtocolEvent(DTOs.ProtocolContext context) {
            this.MeetingProtocolEvent?.Invoke(this, new MeetingProtocolEventArgs(new DTOs.ProtocolContext(context)));
        }

        private void FireLayoutProtocolEvent(DTOs.ProtocolContext context) {
            this.LayoutProtocolEvent?.Invoke(this, new LayoutProtocolEventArgs(new DTOs.ProtocolContext(context)));
        }

        private void FireCommandProtocolEvent(DTOs.ProtocolContext context) {
            this.CommandProtocolEvent?.Invoke(this, new CommandProtocolEventArgs(new DTOs.ProtocolContext(context)));
        }
        #endregion
    }
}
