/*
 * Shows Windows toast reminders for scheduled meetings that start within the next minute, and
 * launches a meeting when its toast is used to join. Initialize, when toasts are enabled and no
 * loop is running, subscribes the activation handler and starts a background loop. The loop waits
 * until just past the next minute boundary, then each minute calls GetReminders, which replaces
 * earlier toasts with one per meeting that GetUpcomingMeetings finds. A Join click passes through
 * ToastNotificationManager_OnActivated to JoinMeeting, which sends a telemetry event and opens a
 * protocol URL carrying an encoded JSON payload. The _isTaskLocked flag ties Initialize to the
 * lifetime of that loop.
 */
using System;
using SeldaNix.Common.App.Config;
using SeldaNix.Diagnostics;
using SeldaNix.Detector.TrayMenu;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Protocol.Utilities;
using SeldaNix.Telemetry.MixPanel;
using SeldaNix.Windows.Common.Base32;
using SeldaNix.Windows.Common.Utilities;
using Microsoft.Toolkit.Uwp.Notifications;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;

namespace SeldaNix.Detector.Detector
{
    public class MeetingReminders
    {
        /// <summary>
        /// Serves both as the loop interval and as the reminder window: a meeting is toasted when
        /// it starts no later than this many minutes after a check.
        /// </summary>
        private const double MeetingFrequencyInMinutes = 1;
        /// <summary>
        /// Delay before the first check is this minus the current second, e.g. at 10:00:25 it is 61
        /// - 25 = 36 s, so checks fall at 10:01:01, then about every minute.
        /// </summary>
        private const int GetFirstMeetingDelayInSeconds = 61;

        #region TelemetryKeys

        /// <summary>
        /// Key strings for the telemetry dictionary, the toast arguments and the launch payload;
        /// MeetingId is shared by the toast arguments and the payload.
        /// </summary>
        private const string AppVersion = "app_version";
        private const string AttendeePasscode = "attendee_passcode";
        private const string SeldaNix = "SeldaNix";
        private const string DateTimeText = "date_time";
        private const string Description = "description";
        private const string EnterpriseName = "enterprise_name";
        private const string JoinMeetingTelemetryEventName = "joinMeetingFromWindowsNotification";
        private const string MeetingApi = "meeting_api";
        private const string MeetingId = "meeting_id";
        private const string MeetingSourceToastedUpcoming = "toasted_upcoming";
        private const string MeetingTitle = "meeting_title";
        private const string OsEdition = "os_edition";
        private const string OsName = "os_name";
        private const string OsRelease = "os_release";
        private const string InterpreterUid = "intUid";
        private const string RolePasscode = "role_passcode";
        private const string MixPanelToken = "YOUR_MIXPANEL_TOKEN";

        #endregion

        #region Toast Actions

        /// <summary>
        /// Stored by name in toast arguments and parsed back by TryGetValue in the activation
        /// handler, so both sides must use the same members.
        /// </summary>
        private enum ToastActions
        {
            Join,
            Dismiss
        }

        #endregion

        private readonly ILogger _logger;
        /// <summary>
        /// Set when Initialize starts the loop and cleared only when that loop ends, so at most one
        /// loop runs per instance through Initialize.
        /// </summary>
        private bool _isTaskLocked;

        public MeetingReminders()
        {
            _logger = new LazyLogger($"DetectorService({Process.GetCurrentProcess().Id})");
        }

        /// <summary>
        /// Each run that finds meetings removes all earlier toasts first; a run that finds none
        /// leaves earlier toasts in place. Exceptions are logged here, so the calling loop keeps
        /// running.
        /// </summary>
        private void GetReminders()
        {
            _logger.Info("Retrieving meeting Reminders");
            try
            {
                var upcomingMeetings = GetUpcomingMeetings(DateTime.Now);
                if (upcomingMeetings != null && upcomingMeetings.Count > 0)
                {
                    _logger.Info("Clear all previous notifications.");
                    ToastNotificationManagerCompat.History.Clear();
                    foreach (var meetingInfo in upcomingMeetings)
                    {
                        _logger.Info($"Preparing toast reminder for meeting {meetingInfo.Title}.");
                        var builder = GetRemindersTemplate();
                        builder.AddText(meetingInfo.Title);
                        builder.AddText(meetingInfo.Type);
                        // Top-level arguments apply when the toast body is clicked, so a body
                        // click joins just like the Join button.
                        builder.AddArgument(MeetingId, meetingInfo.NumericMeetingId);
                        builder.AddArgument("action", ToastActions.Join);
                        // ToShortTimeString formats with the current culture.
                        builder.AddAttributionText($"Starts at {meetingInfo.StartTime.ToShortTimeString()}");
                        builder.AddButton(GetToastButton(ToastActions.Join, meetingInfo.NumericMeetingId));
                        builder.AddButton(GetToastButton(ToastActions.Dismiss));
                        builder.Show();
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Error occurred when publishing Toast notifications: {exception}");
            }
        }

        /// <summary>
        /// The scheduled meetings whose reminder is due at the given time.
        /// </summary>
        internal static List<MeetingInfo> GetUpcomingMeetings(DateTime now)
        {
            // Window is (now, now + 1 min]: checked at 10:01:01, a meeting at 10:02:01 (exactly 60
            // s ahead) is included, one at 10:02:02 is not, and one at 10:01:00 has already
            // started and is left out.
            return AppState.ScheduledMeetings.FindAll(filter =>
                filter.StartTime > now && filter.StartTime - now <= TimeSpan.FromMinutes(MeetingFrequencyInMinutes));
        }

        private static ToastContentBuilder GetRemindersTemplate()
        {
            var builder = new ToastContentBuilder();
            // The logo path is built from Environment.CurrentDirectory, so it depends on the
            // process's working directory; the header uses the same string as id and title, with
            // empty arguments.
            builder.AddAppLogoOverride(new Uri(Path.Combine(Environment.CurrentDirectory, @"Resources/img_bj_logo.png")), ToastGenericAppLogoCrop.None, "Contoso")
                .AddHeader(SeldaNix, SeldaNix, string.Empty);
            return builder;
        }

        /// <summary>
        /// meetingId is used only by Join. Dismiss uses SetDismissActivation, so the system closes
        /// the toast itself; any other value yields a button with no content.
        /// </summary>
        private static IToastButton GetToastButton(ToastActions buttonType, string meetingId = null)
        {
            var toastButton = new ToastButton();
            switch (buttonType)
            {
                case ToastActions.Join:
                    toastButton.SetContent(Properties.Resources.ToastButton_Join);
                    toastButton.AddArgument(MeetingId, meetingId);
                    toastButton.AddArgument("action", ToastActions.Join);
                    toastButton.ActivationType = ToastActivationType.Background;
                    break;
                case ToastActions.Dismiss:
                    toastButton.SetContent(Properties.Resources.ToastButton_Dismiss);
                    toastButton.ActivationType = ToastActivationType.Background;
                    toastButton.SetDismissActivation();
                    break;
                default:
                    break;
            }
            return toastButton;
        }

        public void ToastNotificationManager_OnActivated(ToastNotificationActivatedEventArgsCompat e)
        {
            try
            {
                // An empty argument string is only logged. A non-empty one joins only if it parses
                // to action Join plus a meeting id; any other argument set is ignored silently.
                if (e.Argument.Length > 0)
                {
                    var arguments = ToastArguments.Parse(e.Argument);
                    if (arguments.TryGetValue("action", out ToastActions action) && action == ToastActions.Join &&
                        arguments.TryGetValue(MeetingId, out string meetingId))
                    {
                        JoinMeeting(meetingId);
                    }
                }
                else
                {
                    _logger.Info("Invalid Toast notification access. Meeting cancelled or rescheduled.");
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Error occurred when activating Toast notification {exception}");
            }
        }

        private void JoinMeeting(string meetingId)
        {
            // The meeting is looked up in the current ScheduledMeetings at click time, so one
            // removed after its toast appeared is logged and not launched.
            var meetingInfo = AppState.ScheduledMeetings.Find(meetingFilter => meetingFilter.NumericMeetingId.Equals(meetingId));
            if (meetingInfo != null)
            {
                // Telemetry is sent before the launch; an exception here propagates to the
                // activation handler's catch, and the meeting is then not launched.
                var mixPanelClient = new MixPanelClient(Properties.Settings.Default.MixPanelTrackApi);
                var telemetry = GetMixPanelTelemetry(meetingInfo);
                mixPanelClient.SendTrackEvent(telemetry);

                var payload = new JObject();
                payload.Add(new JProperty(MeetingId, meetingInfo.NumericMeetingId));
                payload.Add(new JProperty(MeetingTitle, meetingInfo.Title));
                payload.Add(new JProperty("source", MeetingSourceToastedUpcoming));
                // Uses the meeting's own API URL if set, else the URL of the current cluster.
                payload.Add(!string.IsNullOrEmpty(meetingInfo.MeetingApi)
                    ? new JProperty(MeetingApi, meetingInfo.MeetingApi)
                    : new JProperty(MeetingApi, AppState.GetClusterURL(AppState.Cluster)));
                // Optional fields are added only when non-empty, so the payload leaves them out
                // rather than carrying empty values.
                if (!string.IsNullOrEmpty(meetingInfo.AttendeePasscode))
                    payload.Add(new JProperty(RolePasscode, meetingInfo.AttendeePasscode));
                if (!string.IsNullOrEmpty(meetingInfo.InterpreterUid))
                    payload.Add(new JProperty(InterpreterUid, meetingInfo.InterpreterUid));
                // The JSON text is Crockford-encoded into the URL path, AddSecurityContext extends
                // the URL, and Utils.LaunchApplication opens it.
                var url = "seldador://meeting/" + Crockford.Encode(payload.ToString());
                url = ProtocolUtilities.AddSecurityContext(url);
                Utils.LaunchApplication(url);
            }
            else
            {
                _logger.Info("Meeting cancelled or rescheduled.");
            }
        }

        private MixPanelEvent GetMixPanelTelemetry(MeetingInfo meetingInfo)
        {
            // Falls back to a fresh GUID, so an event for a meeting without an id still gets a
            // distinct id.
            var meetingId = !string.IsNullOrEmpty(meetingInfo.NumericMeetingId) ? meetingInfo.NumericMeetingId :
                Guid.NewGuid().ToString();
            // DateTime.Now.ToString uses the local culture's format.
            var payload = new Dictionary<string, string>
            {
                {AppVersion, ApplicationConstants.ProductVersion},
                {EnterpriseName, ApplicationConstants.CompanyName },
                {Description, "Toast Notification invoked." },
                {DateTimeText, DateTime.Now.ToString() },
                {OsName, OperatingSystemVersionUtility.Name},
                {OsEdition, OperatingSystemVersionUtility.OperatingSystemInfo.Edition},
                {OsRelease, OperatingSystemVersionUtility.OperatingSystemInfo.ReleaseId.ToString()}
            };
            return new MixPanelEvent(MixPanelToken, meetingId, JoinMeetingTelemetryEventName, payload);
        }

        /// <summary>
        /// Called by Detector on each toast-setting change. Only the first branch starts work; the
        /// others just log why nothing started. Because UserId is checked first, an empty UserId is
        /// reported even while a loop is running.
        /// </summary>
        public void Initialize()
        {
            try
            {
                if (AppState.IsToastNotificationEnabled && !_isTaskLocked)
                {
                    _logger.Info("User signed in and Toast notification feature enabled for user.");
                    // The handler is removed first, so a later Initialize leaves one subscription
                    // and one click joins once.
                    ToastNotificationManagerCompat.OnActivated -= ToastNotificationManager_OnActivated;
                    ToastNotificationManagerCompat.OnActivated += ToastNotificationManager_OnActivated;
                    // Locked before the first wait, so an Initialize during it starts no second
                    // loop and no reminder is shown twice.
                    _isTaskLocked = true;
                    // Runs on the thread pool. The enabled flag is rechecked once per pass, so a
                    // disable takes effect up to a minute later; the loop then clears the lock so
                    // a later Initialize can start a new loop.
                    Task.Run(async () =>
                    {
                        // Wait for the minute to get current minute meetings.
                        await Task.Delay(TimeSpan.FromSeconds(GetFirstMeetingDelayInSeconds - DateTime.Now.Second));
                        while (AppState.IsToastNotificationEnabled)
                        {
                            GetReminders();
                            await Task.Delay(TimeSpan.FromMinutes(MeetingFrequencyInMinutes));
                        }

                        _isTaskLocked = false;
                    });
                }
                else if (string.IsNullOrEmpty(AppState.UserId))
                {
                    _logger.Info("User is not signed in yet.");
                }
                else if (_isTaskLocked)
                {
                    _logger.Info("Toast notification task is in-progress.");
                }
                else
                {
                    _logger.Info("Toast notification is not enabled for user.");
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Error occurred when activating Toast notification: {exception}");
            }
        }
    }
}
