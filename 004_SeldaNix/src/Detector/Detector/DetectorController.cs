using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Detector.Properties;
using SeldaNix.Detector.TrayMenu;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Windows.Common.Base32;
using Griffin.Net.Protocols.Http;
using Griffin.WebServer;
using Griffin.WebServer.Modules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Detector.Detector
{
    public sealed class DetectorController : IWorkerModule
    {
        /// <summary>
        /// Serves two purposes: it is the request path that HandleGetRequest matches, and it is the
        /// host part of the launch URI built in HandleGoogleExtensionFlow.
        /// </summary>
        private const string GoogleCalendarExtensionDetection = "google_calendar_extension_detection";
        private static readonly ILogger Logger;
        /// <summary>
        /// Allowed referer hosts. A host passes if it equals an entry or ends with a dot followed
        /// by that entry, so subdomains of a listed domain are accepted too.
        /// </summary>
        private static readonly List<string> WhiteListDomains;

        static DetectorController()
        {
            WhiteListDomains = new List<string> { "seldanix.com", "seldanixnet.com", "seldanixdev.com", "ralsatix.io", "calendar.google.com", "seldanixgov.com", "stage-seldanixgov.com","eu.stage-seldanix.com" };
            // The process id is part of the logger name, so log lines can be told apart when more
            // than one process writes them.
            Logger = new SeldaNix.Logging.LazyLogger(string.Format("DetectorController({0})", System.Diagnostics.Process.GetCurrentProcess().Id));
        }

        public void BeginRequest(IHttpContext context)
        {
        }

        public void EndRequest(IHttpContext context)
        {
        }

        public void HandleRequestAsync(IHttpContext context, Action<IAsyncModuleResult> callback)
        {
            // The result is computed synchronously before the callback runs; nothing here is
            // deferred.
            callback.Invoke(new AsyncModuleResult(context, HandleRequest(context)));
        }

        private ModuleResult HandleRequest(IHttpContext context)
        {
            // Stop is the default, so a method other than OPTIONS, GET or POST, or any exception,
            // ends the request with Stop. Each handler returns Continue once it has matched its
            // method.
            ModuleResult result = ModuleResult.Stop;

            try
            {
                LogRequest(context.Request);
                if (context.Request.HttpMethod.Equals("OPTIONS"))
                {
                    result = HandleOptionsRequest(context);
                }
                else if (context.Request.HttpMethod.Equals("GET"))
                {
                    result = HandleGetRequest(context);
                }
                else if (context.Request.HttpMethod.Equals("POST"))
                {
                    result = HandlePostRequest(context);
                }
                // Only requests that a handler actually processed get their response logged.
                if (result == ModuleResult.Continue)
                {
                    LogResponse(context.Response);
                }
            }
            catch (Exception i)
            {
                // The exception is only logged. The result stays at the value set before the
                // throw, and a handler exception always leaves it at Stop.
                Logger.Error(string.Format("Error while handling request - {0}", i));
            }

            return result;
        }

        private ModuleResult HandleOptionsRequest(IHttpContext context)
        {
            // Uri.Segments keeps trailing slashes: "/launch/meeting/abc" becomes ["/", "launch/",
            // "meeting/", "abc"]. The handlers therefore apply TrimEnd('/') before comparing
            // names, and they count segments to tell routes apart.
            string[] requestSegments = context.Request.Uri.Segments;
            if (!context.Request.HttpMethod.Equals("OPTIONS"))
            {
                return ModuleResult.Stop;
            }
            // A bare "/" produces the single segment ["/"]. The root answer needs no referer
            // check.
            if (requestSegments.Length <= 1)
            {
                HandleGetRoot(context);
            }
            else if (IsValidReferer(context.Request))
            {
                // Preflight compatible headers
                AddAccessControlAllowOriginResponseHeader(context);

                // Allowed methods
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).AddHeader("Access-Control-Allow-Methods", "POST, GET, OPTIONS");

                // Private-Network Access Support
                string requestHeaderValue = ((Griffin.Net.Protocols.Http.IHttpMessage)context.Request).Headers["Access-Control-Request-Private-Network"];
                // Private Network Access preflights are answered by echoing the request's value
                // back, and only when the browser sent one.
                if (!string.IsNullOrWhiteSpace(requestHeaderValue))
                {
                    ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).AddHeader("Access-Control-Allow-Private-Network", requestHeaderValue);
                }

                context.Response.StatusCode = 200;
            }
            else
            {
                // Preflight not compatible, return HTTP 401 (Authorization fail)
                HandleUnauthorizedAccess(context);
            }

            // Continue is returned for the root, allowed and refused cases alike. A refused
            // preflight is marked only by its 401 status.
            return ModuleResult.Continue;
        }

        private ModuleResult HandleGetRequest(IHttpContext context)
        {
            string[] requestSegments = context.Request.Uri.Segments;
            if (!context.Request.HttpMethod.Equals("GET"))
            {
                return ModuleResult.Stop;
            }
            // The order of these branches matters. For example, "app_check" must have exactly 2
            // segments, and "launch" must have exactly 4 (root, "launch/", type, encoded context).
            if (requestSegments.Length <= 1)
            {
                HandleGetRoot(context);
            }

            else if (requestSegments[1].TrimEnd('/')
                                    .Equals("app_check") && requestSegments.Length == 2)
            {
                HandleCheckApp(context);
            }
            else if (requestSegments[1].TrimEnd('/')
                                .Equals("launch") && requestSegments.Length == 4)
            {
                // Launching needs a whitelisted referer. The CORS header is added after the
                // response body has been set.
                if (IsValidReferer(context.Request))
                {
                    HandleLaunchApp(context, requestSegments[2].TrimEnd('/'), requestSegments[3]);
                    AddAccessControlAllowOriginResponseHeader(context);
                }
                else
                {
                    HandleUnauthorizedAccess(context);
                }
            }
            else if (requestSegments[1].TrimEnd('/')
                        .Equals("oauth") &&
                     requestSegments[2].TrimEnd('/')
                        .Equals("sso"))
            {
                // Any path whose first two segments are "oauth" and "sso" lands here, whatever
                // follows them.
                HandleOauthSso(context);
            }
            else if (context.Request.Uri.AbsolutePath.TrimStart('/')
                     .Equals("oauth/google"))
            {
                HandleOauthGoogle(context);
            }
            else if (context.Request.Uri.AbsolutePath.TrimStart('/')
                     .Equals("oauth/o365"))
            {
                HandleOauthO365(context);
            }

            else if (context.Request.Uri.AbsolutePath.TrimStart('/')
                     .Equals(GoogleCalendarExtensionDetection))
            {
                HandleGoogleExtensionFlow(context);
            }

            else if (context.Request.Uri.AbsolutePath.TrimStart('/')
                     .Equals("oauth/slack"))
            {
                HandleOauthSlack(context);
            }
            else if (requestSegments[1].TrimEnd('/')
                        .Equals("informer"))
            {
                if (IsValidReferer(context.Request))
                {
                    Stopwatch.Start();

                    // An empty path reaches HandleInformerGetRequests' default case, which still
                    // answers with 200.
                    string path = string.Empty;

                    // Account for an optional segment
                    if (requestSegments.Length > 3 &&
                        requestSegments[2].TrimEnd('/')
                            .Equals("upcomingMeetings"))
                    {
                        path = requestSegments[3].TrimEnd('/');
                    }
                    else if (requestSegments.Length > 2)
                    {
                        path = requestSegments[2].TrimEnd('/');
                    }

                    HandleInformerGetRequests(context, path);
                    AddAccessControlAllowOriginResponseHeader(context);
                }
                else
                {
                    HandleUnauthorizedAccess(context);
                }
            }
            else
            {
                // Unmatched paths are logged. The method still returns Continue, so whatever
                // response the server already holds is sent and logged.
                Logger.Error(string.Format("Unhandled request {0}", context.Request.Uri));
            }

            return ModuleResult.Continue;
        }

        private ModuleResult HandlePostRequest(IHttpContext context)
        {
            string[] requestSegments = context.Request.Uri.Segments;
            if (!context.Request.HttpMethod.Equals("POST"))
            {
                return ModuleResult.Stop;
            }
            // POST to the root gets the same plain-text answer as GET.
            if (requestSegments.Length <= 1)
            {
                HandleGetRoot(context);
            }

            else if (requestSegments[1].TrimEnd('/')
                        .Equals("informer"))
            {
                if (IsValidReferer(context.Request))
                {
                    string path = string.Empty;

                    // Account for an optional segment
                    if (requestSegments.Length > 3 &&
                        requestSegments[2].TrimEnd('/')
                            .Equals("upcomingMeetings"))
                    {
                        path = requestSegments[3].TrimEnd('/');
                    }
                    else if (requestSegments.Length > 2)
                    {
                        path = requestSegments[2].TrimEnd('/');
                    }

                    HandleInformerPostRequests(context, path);
                    AddAccessControlAllowOriginResponseHeader(context);
                }
                else
                {
                    HandleUnauthorizedAccess(context);
                }
            }
            else
            {
                Logger.Error(string.Format("Unhandled request {0}", context.Request.Uri));
            }

            return ModuleResult.Continue;
        }

        private void HandleGetRoot(IHttpContext context)
        {
            // Answers 200 with a fixed text body. All three HTTP methods use this as a liveness
            // reply.
            Logger.Info("[SeldaNix Detector Service] /");
            context.Response.StatusCode = 200;
            SendTextResponse(context, "SeldaNix App Detector Service");
        }

        private  void UnifiedLaunchContextHelper(string action, string queryParam, string launchParam, IHttpContext context)
        {
            var queryParams = HttpUtility.ParseQueryString(context.Request.Uri.Query);
            // This default destination is used only when action matches neither named case.
            string destinationUrl = "http://seldanix.com";

            if(action == "google_oauth")
            {
                // The OAuth provider's callback is treated as successful exactly when it carries
                // no "error" parameter. The page URL reports this as "true" or "false".
                bool success = queryParams.Get("error") == null;
                destinationUrl = $"https://swdl.seldanix.com/desktop-app/pages/google-calendar.html?autoClose=false&success={success.ToString().ToLower()}";
            }
            else if(action == "o365_oauth")
            {
                bool success = queryParams.Get("error") == null;
                destinationUrl = $"https://swdl.seldanix.com/desktop-app/pages/outlook-calendar.html?autoClose=false&success={success.ToString().ToLower()}";
            }

            try
            {
                Logger.Info($"[SeldaNix Detector Service] {action}");
                // If the app is missing, the request gets a 404 text body and no redirect, because
                // the 302 is set only after this check.
                if (!Utils.IsAppInstalled())
                {
                    HandleError(context, "SeldaNix Detector Service: Application is not installed", 404);
                    return;
                }
                // The redirect is set before the launch attempt. A failed launch then overwrites
                // the status with 400 through HandleError.
                context.Response.StatusCode = 302;
                ((IHttpMessage)context.Response).AddHeader("Location", destinationUrl);
                Logger.Info($"[SeldaNix Detector Service] app installed");

                var code = queryParams[queryParam];
                var uri = ProtocolUtilities.AddSecurityContext($"seldador://{launchParam}/{code}");
                if (!Utils.LaunchApplication(uri))
                {
                    HandleError(context, "SeldaNix Detector Service: unable to launch app", 400);
                }
            }
            catch (Exception e)
            {
                HandleError(context, e.Message, 500);
            }
        }
        private void HandleOauthGoogle(IHttpContext context)
        {
            UnifiedLaunchContextHelper("google_oauth", "code", "google_oauthcode", context);
        }

        private void HandleOauthO365(IHttpContext context)
        {
            UnifiedLaunchContextHelper("o365_oauth", "code", "o365_oauthcode", context);
        }

        /// <summary>
        /// Unlike the other OAuth handlers, this one passes no query data to the app and sets no
        /// redirect. On success the status is left as the server already holds it.
        /// </summary>
        private void HandleOauthSlack(IHttpContext context)
        {
            try
            {
                Logger.Info("Slack Oauth");

                if (!Utils.IsAppInstalled())
                {
                    HandleError(context, "SeldaNix Detector Service: Application is not installed", 404);
                    return;
                }

                Logger.Info($"App installed");

                var uri = ProtocolUtilities.AddSecurityContext("seldador://oauth/slack");

                if (!Utils.LaunchApplication(uri))
                {
                    HandleError(context, "SeldaNix Detector Service: unable to launch app", 400);
                }
            }
            catch (Exception e)
            {
                HandleError(context, e.Message, 500);
            }
        }

        /// <summary>
        /// Forwards every query parameter of the SSO callback to the app as an encoded JSON object,
        /// then redirects the browser to a result page.
        /// </summary>
        private void HandleOauthSso(IHttpContext context)
        {
            var queryParams = HttpUtility.ParseQueryString(context.Request.Uri.Query);
            var destinationUrl = "https://swdl.seldanix.com/desktop-app/pages/sso.html" + "?autoClose=false";
            var jObject = new JObject();
            try
            {
                Logger.Info("SSO Oauth");

                if (!Utils.IsAppInstalled())
                {
                    HandleError(context, "SeldaNix Detector Service: Application is not installed", 404);
                    return;
                }

                context.Response.StatusCode = 302;
                ((IHttpMessage)context.Response).AddHeader("Location", destinationUrl);

                Logger.Info("App installed");

                // Enumerating a NameValueCollection yields its keys. A key repeated in the query
                // string gives the comma-joined values, so "?a=1&a=2" becomes {"a":"1,2"}.
                foreach (var key in queryParams)
                {

                    jObject[key.ToString()] = queryParams[key.ToString()];


                }
                // Crockford.Encode turns the JSON into a token that can sit in a single URI path
                // segment, which the app receives after "access_token/".
                string encoded_string = Crockford.Encode(JsonConvert.SerializeObject(jObject));



                var uri = ProtocolUtilities.AddSecurityContext($"seldador://access_token/{encoded_string}");

                if (!Utils.LaunchApplication(uri))
                {
                    HandleError(context, "SeldaNix Detector Service: unable to launch app", 400);
                }
            }
            catch (Exception e)
            {
                HandleError(context, e.Message, 500);
            }
        }

        private void HandleGoogleExtensionFlow(IHttpContext context)
        {
            Logger.Info("Google calendar extension detection flow");
            var queryString = context.Request.Uri.Query;
            var uri = ProtocolUtilities.AddSecurityContext($"seldador://{GoogleCalendarExtensionDetection}/{queryString}");
            if (!Utils.LaunchApplication(uri))
            {
                HandleError(context, "SeldaNix Detector Service: unable to launch app for google calendar extension detection flow", 400);
            }

            // The blank image is sent even after a failed launch. It replaces HandleError's text
            // body while the 400 status remains.
            SendBlankImage(context);
        }

        /// <summary>
        /// Reports installation status: 200 with a blank PNG when installed, 404 with text when
        /// not. The referer is not checked on this route.
        /// </summary>
        private void HandleCheckApp(IHttpContext context)
        {
            try
            {
                Logger.Info("Application Check");

                if (!Utils.IsAppInstalled())
                {
                    HandleError(context, "SeldaNix Detector Service: Application is not installed", 404);
                    return;
                }

                context.Response.StatusCode = 200;
                Logger.Info($"App installed");

                SendBlankImage(context);
            }
            catch (Exception e)
            {
                HandleError(context, e.Message, 500);
            }
        }

        /// <summary>
        /// Applies GET informer updates named by type to shared AppState or to the tray. Any type,
        /// including an unknown or empty one, ends with a 200 text reply unless a parse throws
        /// first.
        /// </summary>
        private void HandleInformerGetRequests(IHttpContext context, string type)
        {
            switch (type)
            {
                case "userData":
                    Logger.Info($"Informer: {type} changed");
                    var userDataQueryString = HttpUtility.ParseQueryString(context.Request.Uri.Query);
                    // The string "null" from the page is stored as an empty user id. A missing
                    // userId parameter makes Equals throw, which HandleRequest catches.
                    AppState.UserId = userDataQueryString["userId"].Equals("null") ? string.Empty : userDataQueryString["userId"];
                    AppState.UserToken = userDataQueryString["userToken"];
                    AppState.UserRefreshToken = userDataQueryString["userRefreshToken"];
                    AppState.PersonalMeetingId = userDataQueryString["personalMeetingId"];
                    AppState.Cluster = userDataQueryString["meetingApi"];
                    // Toast notifications stay enabled only when a user id is present and the flag
                    // parses as a boolean. Every other case turns them off.
                    if (!string.IsNullOrEmpty(AppState.UserId) && bool.TryParse(userDataQueryString["isToastNotificationEnabled"],
                                out var isToastNotificationEnabled))
                    {
                        AppState.IsToastNotificationEnabled = isToastNotificationEnabled;
                    }
                    else
                    {
                        AppState.IsToastNotificationEnabled = false;
                    }
                    // Subscribers are notified after every userData update, even when the flag did
                    // not change.
                    AppState.RaiseToastNotificationChanged();
                    break;

                case "googleData":
                    Logger.Info("Informer: googleData changed");
                    var googleDataQueryString = HttpUtility.ParseQueryString(context.Request.Uri.Query);
                    AppState.GoogleAccess.AccessToken = googleDataQueryString["googleAccessToken"];
                    // long.Parse throws on a missing or non-numeric value. The exception skips the
                    // 200 reply below and ends in HandleRequest's catch.
                    AppState.GoogleAccess.ExpiresIn = long.Parse(googleDataQueryString["googleExpiresIn"]);
                    AppState.GoogleAccess.LastRefreshTime =  long.Parse(googleDataQueryString["googleLastRefreshTime"]);
                    AppState.GoogleAccess.RefreshToken = googleDataQueryString["googleRefreshToken"];
                    AppState.GoogleAccess.TokenType = googleDataQueryString["googleTokenType"];
                    break;

                case "outlookData":
                    Logger.Info("Informer: outlookData changed");
                    var outlookDataQueryString = HttpUtility.ParseQueryString(context.Request.Uri.Query);
                    // An unparsable or missing flag leaves the previous opt-in value unchanged.
                    if (bool.TryParse(outlookDataQueryString["optedIntoOutlookCalendar"], out var optedIntoOutlookCalendar))
                    {
                        AppState.OptedIntoOutlookCalendar = optedIntoOutlookCalendar;
                    }
                    break;

                case "o365Data":
                    Logger.Info("Informer: o365Data changed");
                    var o365DataQueryString = HttpUtility.ParseQueryString(context.Request.Uri.Query);
                    AppState.O365Access.AccessToken = o365DataQueryString["o365AccessToken"];
                    AppState.O365Access.ExpiresIn = long.Parse(o365DataQueryString["o365ExpiresIn"]);
                    AppState.O365Access.LastRefreshTime = long.Parse(o365DataQueryString["o365LastRefreshTime"]);
                    AppState.O365Access.RefreshToken = o365DataQueryString["o365RefreshToken"];
                    AppState.O365Access.TokenType = o365DataQueryString["o365TokenType"];
                    break;

                case "setMenuletEnable":
                    // Takes the first query value whatever its name, so "?v=false" and
                    // "?visible=false" behave the same. Convert.ToBoolean accepts only "true" or
                    // "false" in any case and throws on anything else.
                    var visible = Convert.ToBoolean(HttpUtility.ParseQueryString(context.Request.Uri.Query)[0]);
                    Detector.SetTrayWindowVisible(visible, true);
                    // The quit menu is enabled whether the tray is being shown or hidden.
                    AppState.QuitMenuEnabled = true;
                    if (!visible)
                    {
                        // Hiding the tray also stops the meetings listener, and showing it starts
                        // the listener again.
                        ScheduledMeetingsListener.Stop();
                    }
                    else
                    {
                        ScheduledMeetingsListener.Run();
                    }
                    break;

                case "changeMenuletIcon":
                    // Does nothing when the tray icon is hidden. Otherwise it re-applies
                    // visibility so the tray picks up the current state.
                    if (!Detector.IsTrayIconVisible)
                    {
                        break;
                    }
                    Logger.Info("Informer: tray menu icon changed");

                    Detector.SetTrayWindowVisible(true, true);

                    break;

                case "informInMeeting":
                    var inMeeting = Convert.ToBoolean(HttpUtility.ParseQueryString(context.Request.Uri.Query)[0]);
                    // The quit menu is disabled while in a meeting and re-enabled when the page
                    // reports the meeting has ended.
                    AppState.QuitMenuEnabled = !inMeeting;
                    break;

                default:
                    break;
            }

            context.Response.StatusCode = 200;
            SendTextResponse(context, "SeldaNix App Detector Service: informer request received");
        }

        /// <summary>
        /// Only the five meeting-list types are processed. Any other type is ignored but still
        /// answered with 200.
        /// </summary>
        private void HandleInformerPostRequests(IHttpContext context, string type)
        {
            switch (type)
            {
                case "recentMeetings":
                case "scheduledMeetings":
                case "googleCalendarMeetings":
                case "outlookCalendarMeetings":
                case "o365CalendarMeetings":
                    HandleInformerScheduledMeetingsPostRequest(context, type);
                    break;

                default:
                    break;
            }
            context.Response.StatusCode = 200;
            SendTextResponse(context, "SeldaNix App Detector Service: informer request received");
        }

        /// <summary>
        /// Replaces the stored meetings of one type with those in the form field "meetings", and
        /// records the response token and the "eTag" query value in AppState.
        /// </summary>
        private void HandleInformerScheduledMeetingsPostRequest(IHttpContext context, string type)
        {
            try
            {
                AppState.Etag = HttpUtility.ParseQueryString(context.Request.Uri.Query)["eTag"];
                // Entries of this type are removed before parsing. If parsing fails, this type has
                // no meetings left and the response is marked "Failed".
                AppState.ScheduledMeetings.RemoveAll(item => item.Type == type);

                // A missing form or field passes null to JToken.Parse, which throws and reaches
                // the catch below.
                var token = JToken.Parse(context.Request.Form?["meetings"]);

                // Handle either json array or json object
                if (token is JArray)
                {
                    foreach (var child in token.Children())
                    {
                        ScheduledMeetingsListener.FillMeetingsInfo(child, type);
                    }
                }
                else if (token is JObject)
                {
                    ScheduledMeetingsListener.FillMeetingsInfo(token, type);
                }

                AppState.ScheduledMeetingsResponse = token;
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to parse {type} json data - {e}");
                AppState.ScheduledMeetingsResponse = "Failed";
            }
        }

        /// <summary>
        /// Decodes the Crockford-encoded JSON in the URL and validates it for the given type
        /// ("meeting" or "event"). If it passes, the app is launched with the context and the
        /// original query string.
        /// </summary>
        private void HandleLaunchApp(IHttpContext context, string type, string encoded_context)
        {
            try
            {
                if (!Utils.IsAppInstalled())
                {
                    HandleError(context, "SeldaNix Detector Service: Application is not installed", 404);
                    return;
                }

                Logger.Info($"/encoded_context length = {encoded_context?.Length}");

                // A decoded literal "null" yields null and the 400 below. JSON that is not an
                // object, such as an array, fails the cast and ends in the 500 catch.
                var json = (JObject)JsonConvert.DeserializeObject(Crockford.DecodeToStr(encoded_context));

                if (json == null)
                {
                    HandleError(context, "SeldaNix Detector Service: invalid request, unable to parse JSON", 400);
                    return;
                }

                // Missing keys fall back to false or an empty string, so the later casts see a
                // usable value.
                var autoJoin = json["quick_entry"] != null ? json.Property("quick_entry").Value : false;
                var meetingId = json["meeting_id"] != null ? json.Property("meeting_id").Value : string.Empty;
                var rolePasscode = json["role_passcode"] != null ? json.Property("role_passcode").Value : string.Empty;
                var participantPasscode = json["participant_passcode"] != null ? json.Property("participant_passcode").Value : string.Empty;
                var eventUrl = json["iframe_url"] != null ? json.Property("iframe_url").Value :  string.Empty;

                // The role passcode wins when non-empty. For example, role "" with participant
                // "123" gives a join code of "123".
                var joinCode = !string.IsNullOrEmpty((string) rolePasscode) ? rolePasscode : participantPasscode;

                // A meeting needs a valid id and join code, and an event needs a valid event URL.
                // Any other type always gets the 400 below.
                if ((type == "meeting" && Utils.IsValidMeetingId((string)meetingId, (string) joinCode)) ||
                    (type == "event" && Utils.IsValidEventUrl((string)eventUrl)))
                {
                    // The blank image is written before launching, so a failed launch replaces it
                    // with a 400 text body.
                    SendBlankImage(context);

                    // When quick_entry is true, it is set to false and the context re-encoded, so
                    // the app always receives quick_entry false. A non-boolean quick_entry makes
                    // this cast throw and leads to 500.
                    if ((bool) autoJoin)
                    {
                        json.Property("quick_entry").Value = false;
                        encoded_context = Crockford.Encode(JsonConvert.SerializeObject(json));
                    }

                    var queryString = context.Request.Uri.Query;
                    encoded_context = encoded_context + queryString;

                    Logger.Info("Launch App called");

                    var uri = ProtocolUtilities.AddSecurityContext($"seldador://{type}/{encoded_context}");

                    if (!Utils.LaunchApplication(uri))
                    {
                        HandleError(context, "SeldaNix Detector Service: unable to launch app", 400);
                    }
                }
                else
                {
                    HandleError(context, "SeldaNix Detector Service: Invalid request received to launch app", 400);
                }
            }
            catch (Exception e)
            {
                Logger.Error("SeldaNix Detector Service encountered an exception while attempting to launch app - " +
                    e.Message);
                HandleError(context, e.Message, 500);
            }
        }

        /// <summary>
        /// Sets the status and replaces any earlier body with the message as text. Later writes to
        /// the response can still change both.
        /// </summary>
        private void HandleError(IHttpContext context, string errorMsg, int statusCode)
        {
            Logger.Error($"HandleError: statusCode = {statusCode}; Message = {errorMsg}");
            context.Response.StatusCode = statusCode;
            SendTextResponse(context, errorMsg);
        }

        /// <summary>
        /// Sets only the status. The body already held by the response is left as it is.
        /// </summary>
        private void HandleUnauthorizedAccess(IHttpContext context)
        {
            Logger.Warn("Referer header is not valid, ignoring (401 returned)...");

            // Returns Unauthorised
            context.Response.StatusCode = 401;
        }

        /// <summary>
        /// Replaces the body with the PNG loaded from Resources under the current working
        /// directory, and marks it not to be cached. Any failure is logged, leaving the new, empty
        /// body stream in place.
        /// </summary>
        private void SendBlankImage(IHttpContext context)
        {
            try
            {
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).Body = new MemoryStream();
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).AddHeader("cache-control", "no-store");

                var bitmap = new Bitmap(Path.Combine(Environment.CurrentDirectory, "Resources/blank.png"));
                bitmap.Save(((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).Body, ImageFormat.Png);
            }
            catch (Exception e)
            {
                Logger.Error("Exception in SendNoStore: " + e.Message);
            }
        }

        /// <summary>
        /// Replaces the body with the UTF-8 text and rewinds the stream to position 0, so the
        /// server reads it from the start. Failures are only logged.
        /// </summary>
        private void SendTextResponse(IHttpContext context, string info)
        {
            try
            {
                var responseData = Encoding.UTF8.GetBytes(info);
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).Body = new MemoryStream();
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).ContentType = "text/html; charset=UTF-8";
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).Body.Write(responseData, 0, responseData.Length);
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).Body.Position = 0;
            }
            catch (Exception e)
            {
                Logger.Error("Exception in SendTextResponse: " + e.Message);
            }
        }

        /// <summary>
        /// Checks the "referer" header in order: present, an absolute URI, HTTPS
        /// (case-insensitive), and a host on the whitelist. The first failing step logs its reason
        /// and returns false.
        /// </summary>
        private bool IsValidReferer(Griffin.Net.Protocols.Http.IHttpRequest request)
        {
            var refererString = ((Griffin.Net.Protocols.Http.IHttpMessage)request)?.Headers["referer"];

            if (string.IsNullOrWhiteSpace(refererString))
            {
                Logger.Warn($"Referer check failed [{refererString}] - URI is missing");
                return false;
            }

            if (!Uri.TryCreate(refererString, UriKind.Absolute, out var refererUri))
            {
                Logger.Warn($"Referer check failed [{refererString}] - Invalid URI");
                return false;
            }

            // Scheme needs to be https
            var refererScheme = refererUri.Scheme;
            if (string.Compare(refererScheme, "https", StringComparison.OrdinalIgnoreCase) != 0)
            {
                Logger.Warn($"Referer check failed [{refererString}] - Invalid scheme [{refererScheme}].");
                return false;
            }

            var refererHost = refererUri.Host;
            // Ensure that referer originated from SeldaNix domain
            if (!WhiteListDomains.Exists(delegate (string domain) { return refererHost.Equals(domain) || refererHost.EndsWith("." + domain); }))
            {
                Logger.Warn($"Referer check failed [{refererString}] - Invalid host [{refererHost}].");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Echoes the request's Origin as the allowed origin. No header is added when Origin is
        /// absent or blank.
        /// </summary>
        private void AddAccessControlAllowOriginResponseHeader(IHttpContext context)
        {
            var requestHeaderValue = ((Griffin.Net.Protocols.Http.IHttpMessage)context.Request).Headers["Origin"];

            if (!string.IsNullOrWhiteSpace(requestHeaderValue))
            {
                ((Griffin.Net.Protocols.Http.IHttpMessage)context.Response).AddHeader("Access-Control-Allow-Origin", requestHeaderValue);
            }
        }

        private void LogRequest(Griffin.Net.Protocols.Http.IHttpRequest request)
        {
            // Logs the method, a redacted form of the URI and every request header as one
            // multi-line entry.
            if (request == null) return;

            var log = new StringBuilder();
            var redactedUri = ObfuscationHelper.ObfuscateUri(request.Uri);
            log.Append($"Request: {request.HttpMethod} {redactedUri}");
            foreach (var header in request.Headers)
            {
                log.Append("\n" + header.Key + " = " + header.Value);
            }

            Logger.Info(log.ToString());
        }

        private void LogResponse(Griffin.Net.Protocols.Http.IHttpResponse response)
        {
            // Logs the status line and all response headers. HandleRequest calls this only when
            // the result is Continue.
            if (response == null) return;

            var log = new StringBuilder();
            log.Append($"Response: {response.StatusCode} {response.ReasonPhrase}");
            foreach (var header in response.Headers)
            {
                log.Append("\n" + header.Key + " = " + header.Value);
            }

            Logger.Info(log.ToString());
        }
    }
}
