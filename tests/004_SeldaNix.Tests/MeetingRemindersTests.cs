/*
 * Tests the meeting reminder window against the static AppState.ScheduledMeetings list, and checks
 * that the join telemetry event leaves out the attendee passcode. Each test adds to that shared
 * list, so Dispose clears it after every test to keep one test's meetings out of the next. The
 * telemetry test reaches a non-public instance method and a non-public static field through
 * reflection, so renaming either one breaks it at run time rather than at compile time.
 */
using System;
using System.Reflection;
using SeldaNix.Common.App.Config;
using SeldaNix.Detector.Detector;
using SeldaNix.Detector.TrayMenu;
using SeldaNix.Telemetry.MixPanel;
using Xunit;

namespace SeldaNix.Detector.Tests
{
    public sealed class MeetingRemindersTests : IDisposable
    {
        public void Dispose()
        {
            AppState.ScheduledMeetings.Clear();
        }

        [Fact]
        public void Reminder_IsDueInTheMinuteBeforeTheMeetingAndNotAgain()
        {
            var start = new DateTime(2030, 1, 1, 10, 0, 0);
            AppState.ScheduledMeetings.Add(new MeetingInfo { Id = "m1", Title = "Standup", StartTime = start });

            // With the meeting at 10:00:00, 61 seconds before is 09:58:59, just outside the
            // window, so nothing is due. At 09:59:00, exactly 60 seconds before, the meeting is
            // due, and it stays due through 09:59:59.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-61)));
            Assert.Single(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-60)));
            Assert.Single(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-1)));
            // The next minute's pass finds the meeting started and shows nothing.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start));
            // At 59 seconds after the start, still within the minute the meeting began, nothing is
            // returned, so the reminder comes up in only one minute's pass.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(59)));
        }

        [Fact]
        public void JoinTelemetry_DoesNotCarryThePasscode()
        {
            var meeting = new MeetingInfo { Id = "m1", NumericMeetingId = "123456", AttendeePasscode = "p4ss-9876" };
            // GetMethod returns null if the name or the binding flags stop matching, and the
            // Invoke below then throws NullReferenceException.
            var getTelemetry = typeof(MeetingReminders).GetMethod("GetMixPanelTelemetry", BindingFlags.NonPublic | BindingFlags.Instance);
            // The test host has no entry assembly to read the product version from.
            typeof(ApplicationConstants).GetField("productVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "1.0.0");

            var telemetry = (MixPanelEvent)getTelemetry.Invoke(new MeetingReminders(), new object[] { meeting });

            // The distinct id is the numeric meeting id.
            Assert.Equal("123456", (string)telemetry.JsonEvent["properties"]["distinct_id"]);
            // The event's whole string form is searched, so the passcode must appear in no
            // property at all, not only the distinct id.
            Assert.DoesNotContain("p4ss-9876", telemetry.ToString());
        }
    }
}
