/*
 * Checks how meeting join details are pulled from calendar items, and how the Outlook integration
 * module answers the add-in check. The Meeting helper builds a one-hour appointment in which only
 * the location and body change between tests. The extractor searches those two fields for a
 * meeting link and returns null when it finds none. The last test drives the module through a
 * React host and the current user's registry, so it creates and removes a real key.
 */
using System;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using ReactNative;
using Outlook;
using SeldaNix.OutlookIntegrator.React;
using SeldaNix.OutlookIntegrator.Utilities;
using Xunit;

namespace SeldaNix.OutlookIntegrator.Tests
{
    public class OutlookExtractorTests
    {
        /// <summary>
        /// Subject, organizer, times and a UTC start time zone are fixed, so only the location and
        /// body, where links are searched, differ between tests.
        /// </summary>
        private static AppointmentItem Meeting(string location, string body)
        {
            return new AppointmentItem
            {
                Subject = "Weekly sync",
                Location = location,
                Body = body,
                Organizer = "Ann",
                Start = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Local),
                End = new DateTime(2026, 12, 14, 11, 0, 0, DateTimeKind.Local),
                StartTimeZone = new Outlook.TimeZone { ID = "UTC" }
            };
        }

        [Fact]
        public void MeetingWithLinkIsExtractedWithItsJoinDetailsAndOthersAreLeftOut()
        {
            // The link carries the numeric meeting id and the passcode as path segments and the
            // two uids as query values; its scheme and host become the meeting API base.
            var item = Meeting("Room 4", "Join at https://a.seldanix.com/123456/789?uid=abc&intUid=int1 today");

            var details = OutlookMeetingDetailsExtractor.ExtractMeetingDetails(item);

            Assert.Equal("123456", details.NumericMeetingId);
            Assert.Equal("789", details.AttendeePasscode);
            Assert.Equal("https://a.seldanix.com", details.MeetingApi);
            Assert.Equal("abc", details.Uid);
            Assert.Equal("int1", details.InterpreterUid);
            Assert.Equal("Room 4", details.Location);
            // Start is reported as Unix milliseconds in text form, derived from the local start
            // time through DateTimeOffset.
            Assert.Equal(new DateTimeOffset(item.Start).ToUnixTimeMilliseconds().ToString(), details.Start);
            Assert.Equal("UTC", details.StartTimeZone);

            // An item whose location and body hold no meeting link yields null rather than empty
            // details.
            Assert.Null(OutlookMeetingDetailsExtractor.ExtractMeetingDetails(Meeting("Room 4", "No video link here")));
        }

        [Fact]
        public void LinkInTheLocationIsFoundWhenTheBodyHasNone()
        {
            // A link with no scheme and only a meeting id still parses: https is supplied as the
            // scheme and the passcode stays null.
            var parts = SeldaNixMeetingDetailsExtractor.GetMeetingParts(Meeting("seldanix.com/42", "agenda"));

            Assert.Equal("42", parts.MeetingId);
            Assert.Null(parts.Passcode);
            Assert.Equal("https://seldanix.com", parts.MeetingApi);
        }

        [Fact]
        public void RegionalStagingLinkKeepsItsRegionalHost()
        {
            // The regional staging host is kept whole in the API base, subdomain included.
            var parts = SeldaNixMeetingDetailsExtractor.GetMeetingParts(Meeting("", "Join at https://eu.stage-seldanix.com/42"));

            Assert.Equal("https://eu.stage-seldanix.com", parts.MeetingApi);
        }

        [Fact]
        public void AttendeesAreReadFromRecipientsByTypeAndSmtpAddress()
        {
            var item = Meeting("", "https://seldanix.com/1");
            // Recipient Type values map to attendee kinds: 0 is organizer, 1 required and 2
            // optional. The type 3 recipient is left out, so four recipients give three attendees.
            var organizer = item.Recipients.Add("Ann");
            organizer.Type = 0;
            // The organizer's email comes from the SMTP address property, while the optional
            // attendee's raw Address is reported as it stands.
            organizer.PropertyAccessor.SetProperty(OutlookMapiConstants.PR_SMTP_ADDRESS, "ann@example.org");
            var optional = item.Recipients.Add("Bob");
            optional.Type = 2;
            optional.Address = "/o=Exchange/cn=bob";
            item.Recipients.Add("Cy").Type = 1;
            item.Recipients.Add("Resource").Type = 3;

            var attendees = OutlookMeetingDetailsExtractor.ExtractMeetingDetails(item).Attendees;

            Assert.Equal(3, attendees.Count);
            Assert.Equal("Organizer", attendees[0].Type);
            Assert.Equal("ann@example.org", attendees[0].Email);
            Assert.Equal("Optional", attendees[1].Type);
            Assert.Equal("/o=Exchange/cn=bob", attendees[1].Email);
            Assert.Equal("Required", attendees[2].Type);
        }

        [Fact]
        public void AddinInstalledIsAnsweredThroughTheModuleFromTheRegistry()
        {
            const string key = @"Software\Microsoft\Office\Outlook\Addins\SeldaNix Outlook Addin";
            var host = new ReactInstanceManager(new[] { new OutlookIntegratorPackage() });
            host.CreateReactContext();
            // Passing false lets the delete pass quietly when the key is absent, so each run
            // starts without the key.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);

            // The module reports the add-in as installed only when its key exists under the
            // current user's Outlook Addins key.
            Assert.Equal(false, host.Invoke("OutlookIntegratorNativeComponent", "isRALSATIXOutlookAddinInstalled", new JArray()).Value);

            Registry.CurrentUser.CreateSubKey(key).Dispose();
            try
            {
                Assert.Equal(true, host.Invoke("OutlookIntegratorNativeComponent", "isRALSATIXOutlookAddinInstalled", new JArray()).Value);
            }
            finally
            {
                // Removing the key and destroying the host in finally leaves no key behind, even
                // when an assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
                host.OnDestroy();
            }
        }
    }
}
