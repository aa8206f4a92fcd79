/*
 * Serializable shape of one Outlook meeting as it is sent in JSON, holding times as strings,
 * attendees as a list and several meeting-link fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SeldaNix.OutlookIntegrator.DTOs {
    [Serializable]
    public sealed class OutlookMeetingDetails {

        /// <summary>
        /// The C# name differs from the JSON key here: Summary is written as title.
        /// </summary>
        [JsonProperty("title")]
        public String Summary { set; get; }

        /// <summary>
        /// Start, End and Created stay strings, so no date format is checked or parsed in this
        /// class.
        /// </summary>
        [JsonProperty("start")]
        public String Start { set; get; }

        [JsonProperty("end")]
        public String End { set; get; }

        [JsonProperty("created")]
        public String Created { set; get; }

        [JsonProperty("isRecurring")]
        public bool IsRecurring { set; get; }

        [JsonProperty("location")]
        public String Location { set; get; }

        [JsonProperty("uid")]
        public String Uid { set; get; }

        [JsonProperty("organizer")]
        public String Organizer { set; get; }

        [JsonProperty("creator")]
        public String Creator { set; get; }

        /// <summary>
        /// Stays null unless assigned, since the property has no initializer.
        /// </summary>
        [JsonProperty("attendees")]
        public List<Attendee> Attendees { set; get; }

        [JsonProperty("startTimeZone")]
        public String StartTimeZone { set; get; }

        /// <summary>
        /// Body maps to the description key, and below, AttendeePasscode maps to passcode and
        /// InterpreterUid maps to intUid.
        /// </summary>
        [JsonProperty("description")]
        public String Body { set; get; }

        [JsonProperty("numericMeetingId")]
        public String NumericMeetingId { set; get; }

        [JsonProperty("passcode")]
        public String AttendeePasscode { set; get; }

        [JsonProperty("meetingApi")]
        public String MeetingApi { set; get; }

        [JsonProperty("id")]
        public String Id { set; get; }

        [JsonProperty("intUid")]
        public String InterpreterUid { set; get; }

    }
}
