/*
 * Builds an OutlookMeetingDetails from an Outlook appointment item reached through dynamic
 * dispatch. Plain fields come from OutlookAppointmentItemExtractor, and the meeting-specific parts
 * come from SeldaNixMeetingDetailsExtractor. The method returns null for null input, for missing
 * meeting parts, or when any extraction throws, and logs the exception only in that last case.
 */
namespace SeldaNix.OutlookIntegrator.Utilities
{
    using System;
    using System.Linq;

    using SeldaNix.Logging.Interfaces;
    using SeldaNix.OutlookIntegrator.DTOs;

    /// <summary>
    /// A utility class to extract details from Outlook Meeting details.
    /// </summary>
    public static class OutlookMeetingDetailsExtractor
    {
        #region private members

        /// <summary>
        /// Current Class logger.
        /// </summary>
        private static readonly ILogger Logger = 
                new Logging.LazyLogger(nameof(OutlookMeetingDetailsExtractor));
        #endregion

        /// <summary>
        /// Extracts the meeting details from appointment item.
        /// </summary>
        /// <param name="appointmentItem">The appointment item.</param>
        /// <returns>Meeting details.</returns>
        public static OutlookMeetingDetails ExtractMeetingDetails(dynamic appointmentItem)
        {
            // A null item returns at once, before any extractor is called.
            if (null == appointmentItem)
            {
                return null;
            }

            // Declared outside the try so it can be returned after the block.
            OutlookMeetingDetails meetingDetails = null;
            try
            {
                // Every dynamic call runs inside the try, so a failing member lookup on the item
                // falls into the catch instead of escaping.
                var subject = OutlookAppointmentItemExtractor.GetSubject(appointmentItem);
                var location =
                        OutlookAppointmentItemExtractor.GetLocation(appointmentItem);
                var body =
                        OutlookAppointmentItemExtractor.GetBody(appointmentItem);
                var meetingParts =
                        SeldaNixMeetingDetailsExtractor.GetMeetingParts(appointmentItem);
                // Without meeting parts the item yields nothing, even though subject, location and
                // body were already read.
                if (null == meetingParts)
                {
                    return null;
                }

                // Start and End are epoch milliseconds turned into text, so 1700000000000 becomes
                // "1700000000000". Id is a fresh GUID on each call, unlike Uid. The cast of
                // subject is checked at runtime, so a non-string subject throws into the catch.
                meetingDetails = new OutlookMeetingDetails
                {
                    Summary = (string)subject,
                    Start =
                            OutlookAppointmentItemExtractor.GetStartUnixTimeMilliseconds(
                                    appointmentItem).ToString(),
                    End =
                            OutlookAppointmentItemExtractor.GetEndUnixTimeMilliseconds(
                                    appointmentItem).ToString(),
                    IsRecurring = OutlookAppointmentItemExtractor.GetIsRecurring(appointmentItem),
                    Location = location,
                    Uid = meetingParts.Uid,
                    Organizer = OutlookAppointmentItemExtractor.GetOrganizer(appointmentItem),
                    StartTimeZone = OutlookAppointmentItemExtractor.GetStartTimeZoneID(appointmentItem),
                    Body = body,
                    NumericMeetingId = meetingParts.MeetingId,
                    Id = Guid.NewGuid().ToString(),
                    Attendees = OutlookAppointmentItemExtractor.GetRecipients(appointmentItem),
                    MeetingApi = meetingParts.MeetingApi,
                    AttendeePasscode = meetingParts.Passcode,
                    InterpreterUid = meetingParts.InterpreterUid
                };
            }
            catch (Exception exception)
            {
                // The caller gets the same null for a failure as for a non-meeting item, so this
                // log line is the only record of the exception.
                Logger.Error($"Failed to fetch meeting details - {exception}");
                return null;
            }

            return meetingDetails;
        }
    }
}
