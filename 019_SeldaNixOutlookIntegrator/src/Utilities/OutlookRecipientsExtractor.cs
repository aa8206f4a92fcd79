/*
 * Converts a dynamic collection of recipients into Attendee records with a display name, an
 * address and a role label. GetRecipients walks the collection, maps each numeric Type through
 * GetRecipientType, drops recipients whose type maps to empty, and asks GetSmtpAddress for each
 * address. Failures are logged rather than thrown, so callers always receive a list, possibly
 * empty or partial.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.OutlookIntegrator.DTOs;
using System;
using System.Collections.Generic;

namespace SeldaNix.OutlookIntegrator.Utilities
{
    public static class OutlookRecipientsExtractor
    {
        private static readonly ILogger Logger = new LazyLogger(nameof(OutlookRecipientsExtractor));

        public static List<Attendee> GetRecipients(dynamic recipients)
        {
            if (recipients == null) return new List<Attendee>();
            var list = new List<Attendee>();
            try
            {
                foreach (var recipient in recipients)
                {
                    // A failure on one recipient is logged and skipped, so the remaining
                    // recipients are still added.
                    try
                    {
                        var type = GetRecipientType(recipient.Type);
                        // Types other than 0, 1 or 2, such as 3, map to an empty string and that
                        // recipient is left out.
                        if (string.IsNullOrEmpty(type))
                            continue;

                        var attendee = new Attendee
                        {
                            DisplayName = recipient.Name,
                            Email = GetSmtpAddress(recipient),
                            Type = type,
                        };

                        list.Add(attendee);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($@"Cannot add recipient: {e}");
                    }
                }
            }
            catch (Exception e)
            {
                // Attendees added before an enumeration failure are kept and returned.
                Logger.Error($@"Cannot get recipients: {e}");
            }
            return list;
        }

        public static string GetSmtpAddress(dynamic recipient)
        {
            try
            {
                var accessor = recipient.PropertyAccessor;
                return accessor.GetProperty(@"http://schemas.microsoft.com/mapi/proptag/0x39FE001E").ToString();
            }
            catch (Exception e)
            {
                Logger.Error($"Cannot get SMTP address of recipient: {e}");
                // When the property read fails, the recipient's Address property is used instead.
                return recipient.Address;
            }
        }

        public static string GetRecipientType(int i)
        {
            switch (i)
            {
                case 0:
                    return @"Organizer";
                case 1:
                    return @"Required";
                case 2:
                    return @"Optional";
            }
            return string.Empty;
        }
    }
}
