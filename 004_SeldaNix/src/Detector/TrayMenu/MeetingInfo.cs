/*
 * Plain data holder for one meeting entry, with settable properties and no logic or validation of
 * its own.
 */
using System;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// class which helps for identify the scheduled meeting
    /// </summary>
    public class MeetingInfo
    {
        public string Title { get; set; }
        public DateTime StartTime { get; set; }
        public string NumericMeetingId { get; set; }
        public string AttendeePasscode { get; set; }
        public string Id { get; set; }
        public string MeetingApi { get; set; }       
        public string Type { get; set; }
        public string InterpreterUid { get; set; }
    }
}
