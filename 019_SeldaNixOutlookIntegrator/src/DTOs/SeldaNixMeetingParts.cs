/*
 * Groups the parts of a meeting link, with the URL as a Uri and the rest as strings, each null
 * until assigned; it carries no JSON mapping.
 */
using System;

namespace SeldaNix.OutlookIntegrator.DTOs {
    public class SeldaNixMeetingParts {
        public Uri MeetingUrl { get; set; } = null;
        public String MeetingApi { get; set; } = null;
        public String MeetingId { get; set; } = null;
        public String Passcode { get; set; } = null;
        public String Uid { get; set; } = null;
        public String InterpreterUid { get; set; } = null;
    }
}
