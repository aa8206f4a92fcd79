/*
 * Finds a meeting link in an Outlook appointment and splits it into the parts needed to join the
 * meeting. The appointment's subject, location and body are scanned in that order with one regular
 * expression, and the first hit wins. That hit is turned into an absolute Uri, and its host, path
 * segments and query are then read into a SeldaNixMeetingParts. Nothing is shared between calls,
 * and most failures come back as null or an empty string rather than an exception.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using SeldaNix.OutlookIntegrator.DTOs;

namespace SeldaNix.OutlookIntegrator.Utilities
{
    public static class SeldaNixMeetingDetailsExtractor
    {
        public const string SeldaNixMeetingUrlRegExPattern = @"((?:[a-zA-Z]+\.)*[a-zA-Z]+.)?seldanix.com/[0-9]+(/[0-9]*)?((\?)[\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?";

        public static Uri GetMeetingUrl(dynamic appointmentItem)
        {
            if (appointmentItem == null)
            {
                return null;
            }

            var subject = OutlookAppointmentItemExtractor.GetSubject(appointmentItem);
            var location = OutlookAppointmentItemExtractor.GetLocation(appointmentItem);
            var body = OutlookAppointmentItemExtractor.GetBody(appointmentItem);

            // The array order sets the priority, so a link in the subject beats one in the
            // location or body.
            var meetingUrl = GetMeetingUrl(new string[] { subject, location, body });
            return meetingUrl;
        }

        public static Uri GetMeetingUrl(string value)
        {
            var match = FindMeetingUrl(value);

            // FindMeetingUrl reports a miss as Match.Empty, whose Success is false, so this check
            // is what turns a miss into null.
            if (match is not null &&
                match.Success)
            {
                return NormalizeMeetingUrl(match.Value);
            }

            return null;
        }

        public static Uri GetMeetingUrl(string[] values)
        {
            var match = FindMeetingUrl(values);

            if (match is not null &&
                match.Success)
            {
                return NormalizeMeetingUrl(match.Value);
            }

            return null;
        }

        public static SeldaNixMeetingParts GetMeetingParts(dynamic appointmentItem)
        {
            if (appointmentItem == null)
            {
                return null;
            }

            // Because the argument is dynamic, this call is bound at runtime and its result is
            // dynamic, which is why the result is cast below.
            var uri = GetMeetingUrl(appointmentItem);
            if (uri != null)
            {
                return (SeldaNixMeetingParts)GetMeetingParts(uri);
            }

            return null;
        }

        public static SeldaNixMeetingParts GetMeetingParts(Uri uri)
        {
            if (uri is null)
            {
                return null;
            }

            // An unrecognised host gives an empty API string, so the whole result is null.
            var meetingApi = GetMeetingApi(uri.Host);
            if (string.IsNullOrEmpty(meetingApi))
            {
                return null;
            }

            var path = uri.LocalPath;
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // RemoveEmptyEntries drops the empty piece before the leading slash. For "/12345/678"
            // this gives ["12345", "678"]: meeting id 12345 and passcode 678. For "/12345" the
            // passcode stays null.
            var pathParts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (pathParts.Length == 0)
            {
                return null;
            }

            var meetingId = pathParts[0];
            if (string.IsNullOrEmpty(meetingId))
            {
                return null;
            }

            string passcode = null;
            if (pathParts.Length > 1)
            {
                passcode = pathParts[1];
            }

            // A missing key or a failure while parsing gives an empty string here, never null.
            var uid = GetMeetingUidFromUrl(uri);
            var interpreterUid = GetMeetingInterpreterUidFromUrl(uri);

            return new SeldaNixMeetingParts
            {
                MeetingUrl = uri,
                MeetingApi = meetingApi,
                MeetingId = meetingId,
                Passcode = passcode,
                Uid = uid,
                InterpreterUid = interpreterUid
            };
        }

        public static string GetMeetingUidFromUrl(Uri uri)
        {
            try
            {
                if (uri is not null)
                {
                    var parsed = HttpUtility.ParseQueryString(uri.Query);
                    // ParseQueryString URL-decodes the values, and its indexer returns null for an
                    // absent key.
                    return parsed["uid"] ?? string.Empty;
                }
            }
            catch { }

            return string.Empty;
        }

        public static string GetMeetingInterpreterUidFromUrl(Uri uri)
        {
            try
            {
                if (uri is not null)
                {
                    var parsed = HttpUtility.ParseQueryString(uri.Query);
                    return parsed["intUid"] ?? string.Empty;
                }
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Order matters: the specific hosts must be tested before the generic "seldanix.com"
        /// check, which would otherwise claim them because Contains also matches their names.
        /// </summary>
        public static string GetMeetingApi(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.StartsWith("qa.seldanixdev.com"))
                {
                    return "https://qa.seldanixdev.com";
                }
                else if (value.StartsWith("a.seldanix.com"))
                {
                    return "https://a.seldanix.com";
                }
                else if (value.StartsWith("eu.stage-seldanix.com"))
                {
                    return "https://eu.stage-seldanix.com";
                }
                else if (value.Contains("seldanix.com"))
                {
                    return "https://seldanix.com";
                }
                else if (value.Contains("localhost"))
                {
                    return "http://localhost:3001";
                }
            }

            return string.Empty;
        }

        public static Match FindMeetingUrl(string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // IgnoreCase lets "SeldaNix.COM" match too. Any exception falls through to
                    // Match.Empty below.
                    return Regex.Match(value, SeldaNixMeetingUrlRegExPattern, RegexOptions.IgnoreCase);
                }
            }
            catch { }

            return Match.Empty;
        }

        public static Match FindMeetingUrl(string[] values)
        {
            if (values is not null)
            {
                // Null or empty entries are skipped by the single-string overload, which returns
                // Match.Empty for them.
                foreach (var value in values)
                {
                    var match = FindMeetingUrl(value);
                    if (match is not null && match.Success)
                    {
                        return match;
                    }
                }
            }

            return Match.Empty;
        }

        public static Uri NormalizeMeetingUrl(string value)
        {
            if (Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out var uri))
            {
                var uriString = uri.ToString().TrimEnd(';');
                if (!uri.IsAbsoluteUri)
                {
                    return new Uri("https://" + uriString);
                }

                return new Uri(uriString);
            }

            // Text that cannot form a Uri gives null, which callers treat as no meeting.
            return null;
        }
    }
}
