/*
 * Wraps meetings under the meetingDetails key in a set that starts empty; OutlookMeetingDetails
 * keeps default equality, so only the same reference counts as a duplicate.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SeldaNix.OutlookIntegrator.DTOs {
    public class OutlookMeetingDetailsCollection {
        public OutlookMeetingDetailsCollection () {
            MeetingDetails = new HashSet<OutlookMeetingDetails> ();
        }

        [JsonProperty ("meetingDetails")]
        public HashSet<OutlookMeetingDetails> MeetingDetails { set; get; }
    }
}
