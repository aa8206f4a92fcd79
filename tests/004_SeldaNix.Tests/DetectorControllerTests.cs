/*
 * Tests the detector's HTTP controller end to end. Each test instance starts a web server on a
 * free loopback port with the controller as its only module, sends real requests through Send, and
 * checks status codes, headers, bodies and the static AppState that the controller writes.
 * AppState is static, so Dispose stops the server and clears the scheduled meetings, and the
 * sign-in test removes its handler in a finally block. A static constructor hits the Detector
 * type's load failure up front so the controller's other paths can run under Mono.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using Griffin.WebServer;
using SeldaNix.Detector.Detector;
using SeldaNix.Detector.TrayMenu;
using Xunit;

namespace SeldaNix.Detector.Tests
{
    /// <summary>
    /// The detector's web server as Detector.Run joins it: a module manager with the controller,
    /// served on a free port of this machine.
    /// </summary>
    public sealed class DetectorControllerTests : IDisposable
    {
        /// <summary>
        /// Sent as the Referer on accepted requests. An https referer on this host passes, while an
        /// http one, another host or no referer gets 401.
        /// </summary>
        private const string SeldaNixPage = "https://app.seldanix.com/meetings";
        private readonly HttpServer server;
        private readonly int port;

        static DetectorControllerTests()
        {
            // Mono has no WPF, so the Detector class (it holds the hidden window) can't load. The
            // informer handler also calls it in its menulet branches; once the load has failed,
            // Mono compiles the handler and runs the branches that don't reach it.
            try
            {
                // Swallowing TypeLoadException lets the class go on to its tests; where the type
                // does load, this call just runs its static initializer.
                RuntimeHelpers.RunClassConstructor(typeof(Detector.Detector).TypeHandle);
            }
            catch (TypeLoadException)
            {
            }
        }

        public DetectorControllerTests()
        {
            // Binding to port 0 makes the system choose a free port. The probe is stopped so the
            // web server can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var moduleManager = new ModuleManager();
            moduleManager.Add(new DetectorController());
            server = new HttpServer(moduleManager);
            server.Start(IPAddress.Loopback, port);
        }

        public void Dispose()
        {
            server.Stop();
            // Scheduled meetings are static and shared by every test, so clearing them keeps one
            // test's posts out of the next.
            AppState.ScheduledMeetings.Clear();
        }

        [Fact]
        public void UserDataInformer_FollowsTheAppSigningInAndOut()
        {
            var raised = 0;
            EventHandler onChanged = (s, e) => raised++;
            AppState.ToastNotificationChanged += onChanged;
            try
            {
                // Signing in copies the user id, personal meeting id, cluster and toast flag from
                // the query into AppState.
                var signedIn = Send("GET", "/informer/userData?userId=u1&userToken=t1&userRefreshToken=r1&personalMeetingId=555&meetingApi=staging&isToastNotificationEnabled=true",
                    SeldaNixPage);

                Assert.Equal(200, signedIn.Status);
                Assert.Equal("SeldaNix App Detector Service: informer request received", signedIn.Body);
                Assert.Equal("u1", AppState.UserId);
                Assert.Equal("555", AppState.PersonalMeetingId);
                Assert.Equal("staging", AppState.Cluster);
                Assert.True(AppState.IsToastNotificationEnabled);

                // userId=null is the literal text "null". The controller treats it as signing out,
                // empties the user id and turns toasts off even though the query asks for true.
                Send("GET", "/informer/userData?userId=null&isToastNotificationEnabled=true", SeldaNixPage);

                Assert.Equal(string.Empty, AppState.UserId);
                Assert.False(AppState.IsToastNotificationEnabled);
                // The handler counts changes, so two means each request flipped the toast state
                // once.
                Assert.Equal(2, raised);
            }
            finally
            {
                AppState.ToastNotificationChanged -= onChanged;
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("http://app.seldanix.com/")]
        [InlineData("https://notseldanix.com/")]
        public void Informer_FromPageOutsideTheWhiteList_IsRefused(string referer)
        {
            // A known value that a refused request must leave as it is.
            AppState.UserId = "kept";

            var response = Send("GET", "/informer/userData?userId=other", referer);

            Assert.Equal(401, response.Status);
            Assert.Equal("kept", AppState.UserId);
        }

        [Fact]
        public void Preflight_FromSeldaNixPage_AllowsOriginMethodsAndPrivateNetwork()
        {
            // The preflight carries the page's Origin and the private-network request header. The
            // answer must echo that origin and allow private-network access.
            var response = Send("OPTIONS", "/informer/userData", SeldaNixPage, new Dictionary<string, string>
            {
                { "Origin", "https://app.seldanix.com" },
                { "Access-Control-Request-Private-Network", "true" }
            });

            Assert.Equal(200, response.Status);
            Assert.Equal("https://app.seldanix.com", response.Headers["Access-Control-Allow-Origin"]);
            Assert.Equal("POST, GET, OPTIONS", response.Headers["Access-Control-Allow-Methods"]);
            Assert.Equal("true", response.Headers["Access-Control-Allow-Private-Network"]);
        }

        [Fact]
        public void ScheduledMeetingsPost_ReplacesTheMeetingsOfItsTypeOnly()
        {
            // A meeting of another type, which the post must leave alone.
            AppState.ScheduledMeetings.Add(new MeetingInfo { Id = "g1", Type = "googleCalendarMeetings" });
            var meetings = "[{\"id\":\"m1\",\"title\":\"Standup\",\"startTime\":\"2030-01-01T10:00:00Z\",\"numericMeetingId\":\"123456\"}," +
                           "{\"id\":\"m2\",\"title\":\"Review\",\"startTime\":\"2030-01-01T11:00:00Z\",\"numericMeetingId\":\"654321\",\"attendeePasscode\":\"1234\"}]";

            // The eTag travels in the query and the meetings in a url-encoded form field; this
            // first post holds two meetings.
            var first = Send("POST", "/informer/upcomingMeetings/scheduledMeetings?eTag=e1", SeldaNixPage, null,
                "meetings=" + Uri.EscapeDataString(meetings));
            // The second post sends a single object rather than an array, yet it replaces both
            // earlier meetings of this type, and AppState keeps this post's eTag.
            Send("POST", "/informer/upcomingMeetings/scheduledMeetings?eTag=e2", SeldaNixPage, null,
                "meetings=" + Uri.EscapeDataString("{\"id\":\"m3\",\"title\":\"Retro\",\"startTime\":\"2030-01-02T09:00:00Z\",\"numericMeetingId\":\"777777\"}"));

            Assert.Equal(200, first.Status);
            Assert.Equal("e2", AppState.Etag);
            var scheduled = AppState.ScheduledMeetings.Where(m => m.Type == "scheduledMeetings").ToList();
            var retro = Assert.Single(scheduled);
            Assert.Equal("Retro", retro.Title);
            Assert.Equal("777777", retro.NumericMeetingId);
            // Start times are read as UTC and kept in local time, so 09:00Z is compared after
            // conversion.
            Assert.Equal(new DateTime(2030, 1, 2, 9, 0, 0, DateTimeKind.Utc).ToLocalTime(), retro.StartTime);
            Assert.Contains(AppState.ScheduledMeetings, m => m.Id == "g1");
        }

        [Fact]
        public void AppCheck_WhenTheAppIsNotInstalled_Answers404()
        {
            // Sent with no referer, yet the answer is 404 for the missing app, not the 401 the
            // informer gives.
            var response = Send("GET", "/app_check", null);

            Assert.Equal(404, response.Status);
            Assert.Equal("SeldaNix Detector Service: Application is not installed", response.Body);
        }

        /// <summary>
        /// Sends one request and returns its status, headers and body, turning error statuses into
        /// an Answer instead of an exception.
        /// </summary>
        private Answer Send(string method, string pathAndQuery, string referer, IDictionary<string, string> headers = null, string form = null)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}{pathAndQuery}");
            request.Method = method;
            // With no proxy the request goes straight to the loopback server.
            request.Proxy = null;
            if (referer != null)
            {
                request.Referer = referer;
            }

            // A null header set is treated as empty.
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                request.Headers[header.Key] = header.Value;
            }

            // Only a form writes a body, sent as UTF-8 and url-encoded; without one the request
            // has no body.
            if (form != null)
            {
                var data = Encoding.UTF8.GetBytes(form);
                request.ContentType = "application/x-www-form-urlencoded";
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }

            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // The body is read in full before the response is disposed.
                return new Answer((int)response.StatusCode, response.Headers, reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Holds the parts of a response the tests compare.
        /// </summary>
        private sealed class Answer
        {
            public Answer(int status, WebHeaderCollection headers, string body)
            {
                Status = status;
                Headers = headers;
                Body = body;
            }

            public int Status { get; }

            public WebHeaderCollection Headers { get; }

            public string Body { get; }
        }
    }
}
