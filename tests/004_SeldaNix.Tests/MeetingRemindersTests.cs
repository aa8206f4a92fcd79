using System;
using SeldaNix.Detector.Detector;
using SeldaNix.Detector.TrayMenu;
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
            // Unspecified kind, compared as local time.
            var start = new DateTime(2030, 1, 1, 10, 0, 0);
            AppState.ScheduledMeetings.Add(new MeetingInfo { Id = "m1", Title = "Standup", StartTime = start });

            // The window runs from 60 seconds before the start up to one second before it: -61 s
            // is outside, while -60 s and -1 s are inside.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-61)));
            Assert.Single(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-60)));
            Assert.Single(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(-1)));
            // The next minute's pass finds the meeting started and shows nothing.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start));
            // Still started 59 seconds in, so nothing is shown.
            Assert.Empty(MeetingReminders.GetUpcomingMeetings(start.AddSeconds(59)));
        }
    }
}
