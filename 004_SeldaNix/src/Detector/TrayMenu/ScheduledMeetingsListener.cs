using System;
using System.Threading;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Keeps in AppState the meetings that the app hands the detector (informer requests and its
    /// async storage) and, while it runs, refreshes them every minute. The meetings come from the
    /// app only: no meetings service is called from here.
    /// </summary>
    public static class ScheduledMeetingsListener
    {
        private const string RecentMeetingsType = "recentMeetings";
        private static readonly ILogger Logger = new LazyLogger(nameof(ScheduledMeetingsListener));
        private static readonly TimeSpan RefreshInterval = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Same as the tray's extra time: a meeting counts as ended 15 minutes after its start.
        /// </summary>
        private static readonly TimeSpan MeetingEndedAfter = TimeSpan.FromMinutes(15);

        private static readonly object Locker = new object();
        private static Timer refreshTimer;

        public static void Run()
        {
            lock (Locker)
            {
                if (refreshTimer == null)
                {
                    Logger.Info("Scheduled meetings listener started");
                    refreshTimer = new Timer(_ => GetScheduledMeetings(), null, TimeSpan.Zero, RefreshInterval);
                }
            }
        }

        public static void Stop()
        {
            lock (Locker)
            {
                refreshTimer?.Dispose();
                refreshTimer = null;
            }
        }

        /// <summary>
        /// Drops the scheduled meetings that have ended. With force (the user or cluster changed) it
        /// drops them all, with the eTag and the last response, so the app's next list fills them
        /// anew. Recent meetings stay.
        /// </summary>
        public static void GetScheduledMeetings(bool force = false)
        {
            if (force)
            {
                Logger.Info("Scheduled meetings dropped for a refresh");
                AppState.ScheduledMeetings.Clear();
                AppState.Etag = "Default";
                AppState.ScheduledMeetingsResponse = null;
                return;
            }

            AppState.ScheduledMeetings.RemoveAll(meeting => meeting.StartTime.Add(MeetingEndedAfter) <= DateTime.Now);
        }

        /// <summary>
        /// Adds one meeting of the app's JSON (its keys are MeetingInfo's names in camelCase) to the
        /// recent meetings for the recentMeetings type, else to the scheduled meetings; an entry
        /// already there for the same meeting is replaced. A UTC start time is kept as local time.
        /// </summary>
        public static void FillMeetingsInfo(JToken meeting, string type)
        {
            var startTime = meeting.Value<DateTime?>("startTime");
            var meetingInfo = new MeetingInfo
            {
                Title = meeting.Value<string>("title"),
                StartTime = startTime == null ? DateTime.MinValue
                    : startTime.Value.Kind == DateTimeKind.Utc ? startTime.Value.ToLocalTime() : startTime.Value,
                NumericMeetingId = meeting.Value<string>("numericMeetingId"),
                AttendeePasscode = meeting.Value<string>("attendeePasscode"),
                Id = meeting.Value<string>("id"),
                MeetingApi = meeting.Value<string>("meetingApi"),
                Type = type,
                InterpreterUid = meeting.Value<string>("interpreterUid")
            };

            var meetings = type == RecentMeetingsType ? AppState.RecentMeetings : AppState.ScheduledMeetings;
            meetings.RemoveAll(item => item.Type == type && item.Id == meetingInfo.Id && item.NumericMeetingId == meetingInfo.NumericMeetingId);
            meetings.Add(meetingInfo);
        }
    }
}
