/*
 * Reads appointment fields from a late-bound object through dynamic dispatch, returning empty
 * strings, false or DateTime.MinValue when the item or a property is null rather than throwing.
 * Every date helper goes through GetDateTime, and the Unix-millisecond helpers read Start and End
 * without UTC conversion. Recipients are passed on to OutlookRecipientsExtractor.
 */
namespace SeldaNix.OutlookIntegrator.Utilities
{
    using System;

    public static class OutlookAppointmentItemExtractor
    {
        public static string GetBody(dynamic appointmentItem)
        {
            return (string)(appointmentItem?.Body ?? string.Empty);
        }

        public static string GetLocation(dynamic appointmentItem)
        {
            return (string)(appointmentItem?.Location ?? string.Empty);
        }

        public static string GetOrganizer(dynamic appointmentItem)
        {
            return (string)(appointmentItem?.Organizer ?? string.Empty);
        }

        public static string GetSubject(dynamic appointmentItem)
        {
            return (string)(appointmentItem?.Subject ?? string.Empty);
        }

        public static DateTime GetStart(dynamic appointmentItem, bool utc = false)
        {
            var start = GetDateTime(appointmentItem?.Start, utc);

            return start;
        }

        public static long GetStartUnixTimeMilliseconds(dynamic appointmentItem)
        {
            // Casting a DateTime to DateTimeOffset takes the machine's local offset unless the
            // Kind is Utc, so the milliseconds depend on how the Start value is tagged.
            var start = (DateTimeOffset)GetStart(appointmentItem);

            return start.ToUnixTimeMilliseconds();
        }
        
        public static DateTime GetEnd(dynamic appointmentItem, bool utc = false)
        {
            var end = GetDateTime(appointmentItem?.End, utc);

            return end;
        }

        public static long GetEndUnixTimeMilliseconds(dynamic appointmentItem)
        {
            var end = (DateTimeOffset)GetEnd(appointmentItem);

            return end.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// A null value gives DateTime.MinValue in both modes. With utc set, ToUniversalTime is
        /// called dynamically on the value itself, and the MinValue fallback is not converted.
        /// </summary>
        public static DateTime GetDateTime(dynamic dateTime, bool utc = false)
        {
            return utc
                ? (DateTime)(dateTime?.ToUniversalTime() ?? DateTime.MinValue)
                : (DateTime)(dateTime ?? DateTime.MinValue);
        }
        
        public static dynamic GetStartTimeZone(dynamic appointmentItem)
        {
            return appointmentItem?.StartTimeZone;
        }
        
        public static string GetStartTimeZoneID(dynamic appointmentItem)
        {
            var startTimeZone = GetStartTimeZone(appointmentItem);

            // The null-conditional skips both ID and ToString, so a null zone gives an empty
            // string.
            return (string)(startTimeZone?.ID.ToString() ?? string.Empty);
        }

        public static bool GetIsRecurring(dynamic appointmentItem)
        {
            return (bool)(appointmentItem?.IsRecurring ?? false);
        }

        public static dynamic GetRecipients(dynamic appointmentItem)
        {
            return OutlookRecipientsExtractor.GetRecipients(appointmentItem?.Recipients);
        }
    }
}
