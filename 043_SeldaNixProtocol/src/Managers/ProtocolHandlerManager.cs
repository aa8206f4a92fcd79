using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Events;
using SeldaNix.Protocol.Extensions;
using SeldaNix.Protocol.Interfaces;
using SeldaNix.Protocol.Parsers;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Windows.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SeldaNix.Protocol.Managers
{
    public class ProtocolHandlerManager : IProtocolHandlerManager, ICommandLineArgs
    {
        /// <summary>
        /// Full prefix that Process looks for. IsProtocolRequest only needs MinimumProtocolScheme,
        /// so "seldador:meeting" counts as a protocol request there but is ignored by Process.
        /// </summary>
        private const string ProtocolScheme = @"seldador://";
        private const string MinimumProtocolScheme = @"seldador:";

        /// <summary>
        /// Hosts accepted by IsProtocolHostWhiteList, matched exactly after the URI host is
        /// lower-cased. "get_user_details" is listed but has no case in either dispatch switch. It
        /// passes the whitelist, yet validation returns false and handling only logs a warning.
        /// </summary>
        private static readonly string[] ProtocolWhiteList = new string[] {
            "access_token", //Logging in via SSO using the browser
            "google_oauthcode", //Google Calendar integration using the browser
            "google_calendar_extension_detection", // Add-in detection
            "o365_oauthcode", //O365 Calendar integration using the browser
            "oauth",  //Google or O365 Calendar integration using the browser and OAuth standard protocol
            "meeting", //Join or start a meeting using the browser
            "get_user_details", // Get user details from Web, passed to any native app in response
            "layout",
            "command"
        };

        private readonly ILogger logger;

        #region constructor

        public ProtocolHandlerManager()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProtocolHandlerManager class.
        /// </summary>
        /// <param name="loggerFacade">A specific instance of the logger facade we can use for unit tests</param>
        public ProtocolHandlerManager(ILoggerFacade loggerFacade)
        {
            this.logger = new LazyLogger<ProtocolHandlerManager>(loggerFacade);
            Obfuscator = new ProtocolObfuscationPlugin();
        }
        #endregion // constructor

        /// <summary>
        /// Events are raised synchronously from inside HandleProtocolRequest. For a request that
        /// arrives through Process, subscribers therefore run on a thread-pool thread. An exception
        /// thrown by a subscriber is caught and logged there as an invalid protocol.
        /// </summary>
        public event EventHandler<OAuthProtocolEventArgs> OAuthProtocolEvent;
        public event EventHandler<GoogleCalendarProtocolEventArgs> GoogleCalendarProtocolEvent;
        public event EventHandler<MeetingProtocolEventArgs> MeetingProtocolEvent;
        public event EventHandler<LayoutProtocolEventArgs> LayoutProtocolEvent;
        public event EventHandler<CommandProtocolEventArgs> CommandProtocolEvent;

        #region Obfuscation
        public IObfuscationPlugin Obfuscator
        {
            get;
        }
        #endregion // Obfuscation

        #region Input Properties
        /// <summary>
        /// Each request property holds the parser from the latest request of its kind when that
        /// request produced a context. It is set to null when the latest one failed. Both
        /// access_token and oauth/sso requests write SsoTokenRequest, Google code and oauth/google
        /// requests share GoogleTokenRequest, and the two O365 forms share O365TokenRequest.
        /// </summary>
        public ProtocolParser SsoTokenRequest
        {
            get; private set;
        }

        public ProtocolParser GoogleTokenRequest
        {
            get; private set;
        }

        public ProtocolParser O365TokenRequest
        {
            get;
            private set;
        }

        public ProtocolParser SlackTokenRequest
        {
            get;
            private set;
        }

        public ProtocolParser GoogleCalendarRequest
        {
            get; private set;
        }

        public ProtocolParser MeetingRequest
        {
            get; private set;
        }

        public ProtocolParser LayoutRequest
        {
            get; private set;
        }
        public ProtocolParser CommandRequest
        {
            get;
            private set;
        }
        #endregion // Input Properties

        #region Processing
        public void Reset()
        {
            this.SsoTokenRequest = null;
            this.GoogleTokenRequest = null;
            this.O365TokenRequest = null;
            this.SlackTokenRequest = null;
            this.GoogleCalendarRequest = null;
            this.MeetingRequest = null;
            this.LayoutRequest = null;
            this.CommandRequest = null;
        }

        public void Process(IList<string> args)
        {
            var value = args.FirstOrDefault(s => s.StartsWith(ProtocolScheme, StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            Task.Run(() => this.HandleProtocolRequest(value));
        }

        /// <summary>
        /// A value counts as a protocol request when it starts with "seldador:" in any case and
        /// System.Uri can parse it. Parse failures are swallowed and give false.
        /// </summary>
        public static bool IsProtocolRequest(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }
            if (value.StartsWith(MinimumProtocolScheme, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    new Uri(value);
                    return true;
                }
                catch
                {
                }
            }
            return false;
        }

        public string GetProtocolRequest(string[] valueList)
        {
            if (valueList == null || valueList.Length == 0)
            {
                return string.Empty;
            }

            // Returns the first argument that passes IsProtocolRequest, or an empty string, never
            // null, when none does.
            return valueList.FirstOrDefault(IsProtocolRequest) ?? string.Empty;
        }

        public bool HasProtocolRequestWithPart(string[] valueList, string protocolSubString)
        {
            if (valueList == null
                || valueList.Length == 0
                || string.IsNullOrWhiteSpace(protocolSubString))
            {
                return false;
            }

            var value = valueList.FirstOrDefault(IsProtocolRequest) ?? string.Empty;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            return value.IndexOf(protocolSubString, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public bool ContainsProtocolRequest(string[] valueList)
        {
            var value = GetProtocolRequest(valueList);
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The whitelist test applies to the first protocol argument only, as chosen by
        /// GetProtocolRequest.
        /// </summary>
        public bool ContainsWhiteListedProtocolRequest(string[] valueList)
        {
            var value = GetProtocolRequest(valueList);
            return IsProtocolHostWhiteList(value);
        }

        /// <summary>
        /// This is the plain negation of the whitelist check. A list with no protocol argument at
        /// all yields "" from GetProtocolRequest, which fails to parse and is not whitelisted, so
        /// such a list counts as blacklisted.
        /// </summary>
        public bool ContainsBlackListedProtocolRequest(string[] valueList)
        {
            var value = GetProtocolRequest(valueList);
            return !IsProtocolHostWhiteList(value);
        }

        /// <summary>
        /// Unparsable input, including the empty string that GetProtocolRequest returns when
        /// nothing matched, gives false through the caught exception.
        /// </summary>
        public bool IsProtocolHostWhiteList(string uriString)
        {
            try
            {
                var uri = new Uri(uriString);
                return IsProtocolHostWhiteList(uri);
            }
            catch
            {

            }
            return false;
        }

        public bool IsProtocolHostWhiteList(Uri uri)
        {
            // A null URI or one without a host is rejected before the lookup.
            if (uri == null || string.IsNullOrWhiteSpace(uri.Host))
            {
                return false;
            }

            // The host is lower-cased first, so "Meeting" and "MEETING" both match "meeting".
            return ProtocolWhiteList.Contains(uri.Host.ToLower());
        }

        /// <summary>
        /// A null or empty argument list counts as valid. A non-empty list without any protocol
        /// argument fails, because GetProtocolRequest returns "" and the string overload rejects
        /// blank input.
        /// </summary>
        public bool ValidateProtocolRequest(string[] valueList)
        {
            if (valueList == null || valueList.Length == 0)
            {
                return true;
            }

            var value = GetProtocolRequest(valueList);
            return ValidateProtocolRequest(value);
        }

        public bool ValidateProtocolRequest(string protocolRequest)
        {
            if (string.IsNullOrWhiteSpace(protocolRequest))
            {
                return false;
            }
            try
            {
                // A string that System.Uri cannot parse ends in the empty catch and gives false
                // instead of throwing.
                var uri = new Uri(protocolRequest);
                return ValidateProtocolRequest(uri);
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// The whitelist check comes first; the lower-cased host then picks the parser type, and
        /// the shared ValidateProtocolRequest(ProtocolParser) decides. A null Uri fails the
        /// whitelist check and is logged with an empty string. Exceptions thrown while building or
        /// validating a parser are logged and give false.
        /// </summary>
        public bool ValidateProtocolRequest(Uri protocolRequest)
        { 

            if (!IsProtocolHostWhiteList(protocolRequest))
            {
                logger.Error($"The protocol [{ObfuscateProtocolUri(protocolRequest)}] is not supported");
                return false;
            }
            try
            {
                var host = protocolRequest.Host.ToLowerInvariant();
                switch (host)
                {
                    case "access_token":
                        {
                            return ValidateAccessTokenProtocolRequest(protocolRequest);
                        }
                    case "google_oauthcode":
                        {
                            return ValidateGoogleAuthProtocolRequest(protocolRequest);
                        }
                    case "o365_oauthcode":
                        {
                            return ValidateO365AuthProtocolRequest(protocolRequest);
                        }
                    case "oauth":
                        {
                            return ValidateOAuthProtocolRequest(protocolRequest);
                        }
                    case "google_calendar_extension_detection":
                        {
                            // google_calendar_extension_detection
                            return ValidateGoogleCalendarProtocolRequest(protocolRequest);
                        }
                    case "meeting":
                        {
                            return ValidateMeetingProtocolRequest(protocolRequest);
                        }
                    case "layout":
                        {
                            return ValidateLayoutProtocolRequest(protocolRequest);
                        }
                    case "command":
                        {
                            return ValidateCommandProtocolRequest(protocolRequest);
                        }
                    // Reached for whitelisted hosts that have no case here, such as
                    // get_user_details.
                    default:
                        {
                            logger.Warn($"An unknown protocol [{protocolRequest}] was received.");
                            return false;
                        }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to validate protocol - {ex}");
            }
            return false;
        }

        /// <summary>
        /// Dispatches a raw URI string by lower-cased host to the matching Handle method, and only
        /// logs unknown hosts. There is no whitelist check; the switch cases alone decide what is
        /// handled. If the string fails to parse, or a handler or event subscriber throws, the
        /// catch logs the masked input and nothing propagates to the caller.
        /// </summary>
        public void HandleProtocolRequest(string protocol)
        {
            try
            {
                var protocolRequest = new Uri(protocol);
                var host = protocolRequest.Host.ToLowerInvariant();
                switch (host)
                {
                    case "access_token":
                        {
                            HandleSsoOAuthCodeProtocolRequest(protocolRequest);
                        }
                        break;
                    case "google_oauthcode":
                        {
                            // google oauthcode for calendar integration
                            HandleGoogleOAuthCodeProtocolRequest(protocolRequest);
                        }
                        break;
                    case "o365_oauthcode":
                        {
                            // o365 oauthcode for calendar integration
                            HandleO365OAuthCodeProtocolRequest(protocolRequest);
                        }
                        break;
                    case "oauth":
                        {
                            HandleOAuthProtocolRequest(protocolRequest);
                        }
                        break;
                    case "google_calendar_extension_detection":
                        {
                            // google_calendar_extension_detection
                            HandleGoogleCalendarProtocolRequest(protocolRequest);
                        }
                        break;
                    case "meeting":
                        {
                            HandleMeetingProtocolRequest(protocolRequest);
                        }
                        break;
                    case "layout":
                        {
                            HandleLayoutProtocolRequest(protocolRequest);
                        }
                        break;
                    case "command":
                    {
                        HandleCommandProtocolRequest(protocolRequest);
                    }
                        break;
                    default:
                        {
                            logger.Warn($"An unknown protocol [{protocolRequest}] was received.");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"An invalid protocol: {this.Obfuscator.ObfuscateSensitiveValues(protocol)} was received - {ex.Message}");
            }
        }
        #endregion //Processing

        #region Validate Protocol

        /// <summary>
        /// Null gives an empty string so the result can go straight into a log message.
        /// </summary>
        private string ObfuscateProtocolUri(Uri uri)
        {
            return uri != null ? this.Obfuscator.ObfuscateSensitiveValues(uri.ToString()) : string.Empty;
        }

        /// <summary>
        /// Common check for every parser type; a null parser gives false. Validate must pass first.
        /// The security-context check then runs when the request carries a context or the parser
        /// marks security as Required. A request without a context therefore passes unless Required
        /// is set, and one that carries a context must always verify.
        /// </summary>
        private bool ValidateProtocolRequest(ProtocolParser request)
        {
            if (request == null)
            {
                return false;
            }

            if (!request.Validate())
            {
                logger.Error($"The protocol[{request.ObfuscatedUri}] failed validation with [{request.ValidationError}].");
                return false;
            }

            if (request.HasSecurityContext() || request.ProtocolSecurity == ProtocolSecurity.Required)
            {
                if (!request.ValidateSecurityContext())
                {
                    logger.Error($"The protocol[{request.ObfuscatedUri}] failed validation with [{ProtocolValidationError.AuthenticationFailed}].");
                    return false;
                }
            }
            return true;
        }

        private bool ValidateAccessTokenProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new SsoOAuthCodeProtocolParser(uri);
            return ValidateAccessTokenProtocolRequest(request);
        }

        private bool ValidateAccessTokenProtocolRequest(SsoOAuthCodeProtocolParser request)
        {
            return request != null &&  this.ValidateProtocolRequest(request);
        }

        private bool ValidateGoogleAuthProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new GoogleOAuthCodeProtocolParser(uri);
            return ValidateProtocolRequest(request);
        }

        private bool ValidateGoogleAuthProtocolRequest(GoogleOAuthCodeProtocolParser parser)
        {
            return parser != null && (ValidateProtocolRequest(parser));
        }

        private bool ValidateO365AuthProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new O365OAuthCodeProtocolParser(uri);
            return ValidateProtocolRequest(request);
        }

        private bool ValidateO365AuthProtocolRequest(O365OAuthCodeProtocolParser request)
        {
            return request != null && ValidateProtocolRequest(request);
        }

        /// <summary>
        /// For the oauth host, the provider is the first path segment, which GetOAuthType maps.
        /// Each known provider gets its own parser type before the shared validation. A null Uri,
        /// or a missing or unknown provider, logs a masked warning and returns false.
        /// </summary>
        private bool ValidateOAuthProtocolRequest(Uri uri)
        {
            var oauthType = uri.GetOAuthType();
            switch (oauthType)
            {
                case OAuthType.Sso:
                    {
                        return ValidateProtocolRequest(new SsoOAuthProtocolParser(uri));
                    }
                case OAuthType.Google:
                    {
                        return ValidateProtocolRequest(new GoogleOAuthProtocolParser(uri));
                    }
                case OAuthType.O365:
                    {
                        return ValidateProtocolRequest(new O365OAuthProtocolParser(uri));
                    }
                case OAuthType.Slack:
                    {
                        return ValidateProtocolRequest(new SlackOAuthProtocolParser(uri));
                    }
                case OAuthType.None:
                default:
                    {
                        logger.Warn($"An unknown OAuth request [{ObfuscateProtocolUri(uri)}] was received.");
                    }
                    break;
            }

            return false;
        }

        private bool ValidateGoogleCalendarProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new GoogleCalendarProtocolParser(uri);
            return ValidateProtocolRequest(request);
        }

        private bool ValidateMeetingProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new MeetingProtocolParser(uri);
            return this.ValidateProtocolRequest(request);
        }

        private bool ValidateLayoutProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new LayoutProtocolParser(uri);
            return this.ValidateProtocolRequest(request);
        }

        private bool ValidateCommandProtocolRequest(Uri uri)
        {
            if (uri == null)
            {
                // Should never see this.
                return false;
            }

            var request = new CommandProtocolParser(uri);
            return this.ValidateProtocolRequest(request);
        }
        #endregion // Validate Protocol

        #region Handle Protcol
        /// <summary>
        /// Asks the parser for its context. A null result means the request was rejected, and the
        /// parser's ValidationError is logged. The typed handlers treat any non-null result as
        /// success. This path calls GetProtocolContext, not
        /// ValidateProtocolRequest(ProtocolParser).
        /// </summary>
        private ProtocolContext HandleProtocolRequest(ProtocolParser request)
        {
           
            var result = request.GetProtocolContext();
            if (result == null )
            {
               logger.Error($"The protocol[{request.ObfuscatedUri}] failed validation with [{request.ValidationError}].");
            }
            return result;
        }

        private void HandleSsoOAuthCodeProtocolRequest(Uri uri)
        {
            HandleSsoProtocolRequest(new SsoOAuthCodeProtocolParser(uri));
        }

        private void HandleSsoOAuthProtocolRequest(Uri uri)
        {
            HandleSsoProtocolRequest(new SsoOAuthProtocolParser(uri));
        }
        /// <summary>
        /// Shared by access_token and oauth/sso. Both write SsoTokenRequest and raise
        /// OAuthProtocolEvent with OAuthType.Sso, so the property reflects whichever arrived last.
        /// </summary>
        private void HandleSsoProtocolRequest(ProtocolParser request)
        {
            // The pattern both null-checks and binds the context. A null result takes the else
            // branch, which clears SsoTokenRequest so an earlier successful request does not
            // remain stored.
            if (HandleProtocolRequest(request) is ProtocolContext context )
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                SsoTokenRequest = request;
                FireOAuthProtocolEvent(OAuthType.Sso, context);
            }
            else 
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                SsoTokenRequest = null;
            }
        }

        private void HandleGoogleOAuthCodeProtocolRequest(Uri uri)
        {
            HandleGoogleProtocolRequest(new GoogleOAuthCodeProtocolParser(uri));
        }

        private void HandleGoogleOAuthProtocolRequest(Uri uri)
        {
            HandleGoogleProtocolRequest(new GoogleOAuthProtocolParser(uri));
        }

        /// <summary>
        /// Shared by google_oauthcode and oauth/google; both store into GoogleTokenRequest and
        /// raise the event tagged Google.
        /// </summary>
        private void HandleGoogleProtocolRequest(ProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                GoogleTokenRequest = request;
                FireOAuthProtocolEvent(OAuthType.Google, context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                GoogleTokenRequest = null;
            }
        }

        private void HandleO365OAuthCodeProtocolRequest(Uri uri)
        {
            HandleO365ProtocolRequest(new O365OAuthCodeProtocolParser(uri));
        }

        private void HandleO365OAuthProtocolRequest(Uri uri)
        {
            HandleO365ProtocolRequest(new O365OAuthProtocolParser(uri));
        }

        /// <summary>
        /// Shared by o365_oauthcode and oauth/o365; both store into O365TokenRequest and raise the
        /// event tagged O365.
        /// </summary>
        private void HandleO365ProtocolRequest(ProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                O365TokenRequest = request;
                FireOAuthProtocolEvent(OAuthType.O365, context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                O365TokenRequest = null;
            }
        }

        private void HandleSlackOAuthRequest(Uri uri)
        {
            HandleSlackOAuthRequest(new SlackOAuthProtocolParser(uri));
        }

        /// <summary>
        /// Slack requests reach this only through the oauth host with a slack path segment. There
        /// is no separate host for them.
        /// </summary>
        private void HandleSlackOAuthRequest(SlackOAuthProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                SlackTokenRequest = request;
                FireOAuthProtocolEvent(OAuthType.Slack, context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                SlackTokenRequest = null;
            }
        }

        /// <summary>
        /// Uses the same provider mapping as ValidateOAuthProtocolRequest. For None or an
        /// unrecognized provider, the masked URI is logged and nothing is stored or raised.
        /// </summary>
        private void HandleOAuthProtocolRequest(Uri uri)
        {
            var oauthType = uri.GetOAuthType();
            switch (oauthType)
            {
                case OAuthType.Sso:
                    {
                        HandleSsoOAuthProtocolRequest(uri);
                    }
                    break;
                case OAuthType.Google:
                    {
                        HandleGoogleOAuthProtocolRequest(uri);
                    }
                    break;
                case OAuthType.O365:
                    {
                        HandleO365OAuthProtocolRequest(uri);
                    }
                    break;
                case OAuthType.Slack:
                    {
                        HandleSlackOAuthRequest(uri);
                    }
                    break;
                default:
                    {
                        logger.Warn($"An unknown OAuth request [{ObfuscateProtocolUri(uri)}] was received.");
                    }
                    break;
            }
        }

        private void HandleGoogleCalendarProtocolRequest(Uri uri)
        {
           
            HandleGoogleCalendarProtocolRequest(new GoogleCalendarProtocolParser(uri));
        }

        /// <summary>
        /// Unlike the OAuth handlers, this raises GoogleCalendarProtocolEvent, whose arguments
        /// carry no OAuthType.
        /// </summary>
        private void HandleGoogleCalendarProtocolRequest(GoogleCalendarProtocolParser parser)
        {
            if (HandleProtocolRequest(parser) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{parser.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                GoogleCalendarRequest = parser;
                FireGoogleCalendarProtocolEvent(context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{parser.ValidationError}].");
                GoogleCalendarRequest = null;
            }
        }

        private void HandleMeetingProtocolRequest(Uri uri)
        {
            HandleMeetingProtocolRequest(new MeetingProtocolParser(uri));
        }

        /// <summary>
        /// A failed context sets MeetingRequest to null and raises no event, so subscribers only
        /// ever see requests that produced a context.
        /// </summary>
        private void HandleMeetingProtocolRequest(MeetingProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                MeetingRequest = request;
                FireMeetingProtocolEvent(context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                MeetingRequest = null;
            }
        }

        private void HandleLayoutProtocolRequest(Uri uri)
        {
            HandleLayoutProtocolRequest(new LayoutProtocolParser(uri));
        }

        private void HandleLayoutProtocolRequest(LayoutProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                LayoutRequest = request;
                FireLayoutProtocolEvent(context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                LayoutRequest = null;
            }
        }

        private void HandleCommandProtocolRequest(Uri uri)
        {
            HandleCommandProtocolRequest(new CommandProtocolParser(uri));
        }

        private void HandleCommandProtocolRequest(CommandProtocolParser request)
        {
            if (HandleProtocolRequest(request) is ProtocolContext context)
            {
                logger.Info($"Received protocol [{request.ObfuscatedUri}] with security context status [{context.Authenticated}].");
                CommandRequest = request;
                FireCommandProtocolEvent(context);
            }
            else
            {
                logger.Warn($"A access token protocol was made but it could not be verified [{request.ValidationError}].");
                CommandRequest = null;
            }
        }
        #endregion // Handle Protocol

        #region Event Handling
        /// <summary>
        /// Subscribers receive a new ProtocolContext constructed from the handled one, paired with
        /// the provider type, rather than the instance used in the handler's log line.
        /// </summary>
        private void FireOAuthProtocolEvent(OAuthType oAuthType, ProtocolContext context)
        {
            OAuthProtocolEvent?.Invoke(this, new OAuthProtocolEventArgs(new ProtocolContext(context), oAuthType));
        }

        private void FireGoogleCalendarProtocolEvent(ProtocolContext context)
        {
            GoogleCalendarProtocolEvent?.Invoke(this, new GoogleCalendarProtocolEventArgs(new ProtocolContext(context)));
        }

        private void FireMeetingProtocolEvent(ProtocolContext context)
        {
            MeetingProtocolEvent?.Invoke(this, new MeetingProtocolEventArgs(new ProtocolContext(context)));
        }

        private void FireLayoutProtocolEvent(ProtocolContext context)
        {
            LayoutProtocolEvent?.Invoke(this, new LayoutProtocolEventArgs(new ProtocolContext(context)));
        }

        private void FireCommandProtocolEvent(ProtocolContext context)
        {
            CommandProtocolEvent?.Invoke(this, new CommandProtocolEventArgs(new ProtocolContext(context)));
        }
        #endregion // Event Handling

    }
}
