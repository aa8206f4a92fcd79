/*
 * Tests the telemetry client and its event type. A one-shot HttpListener on a free loopback port
 * captures the raw URL of a single track request so the test can decode its data parameter. A
 * second test checks which properties the event keeps and that it needs a name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SeldaNix.Telemetry.MixPanel;
using Xunit;

namespace SeldaNix.Detector.Tests
{
    public class MixPanelClientTests
    {
        [Fact]
        public async Task SendTrackEvent_SendsTheEncodedEventToTheTrackAddress()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/track/");
                listener.Start();
                // Handles exactly one request: it returns the raw URL and answers 200, which the
                // client passes back as its status.
                var received = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var rawUrl = context.Request.RawUrl;
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                    return rawUrl;
                });

                // Doubled braces give a literal {0} in the template, which the client fills with
                // the encoded event.
                var client = new MixPanelClient($"http://127.0.0.1:{port}/track/?data={{0}}");
                var status = client.SendTrackEvent(new MixPanelEvent("app-token", "123456", "joinMeetingFromWindowsNotification",
                    new Dictionary<string, string> { { "meeting_id", "123456" } }));

                Assert.Equal(HttpStatusCode.OK, status);
                var rawUrl = await received;
                // The text after data= is decoded as Base64 and then as UTF-8 JSON, so the event
                // name and properties can be checked.
                var data = rawUrl.Substring(rawUrl.IndexOf("data=", StringComparison.Ordinal) + "data=".Length);
                var sent = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(data)));
                Assert.Equal("joinMeetingFromWindowsNotification", (string)sent["event"]);
                Assert.Equal("app-token", (string)sent["properties"]["token"]);
                Assert.Equal("123456", (string)sent["properties"]["distinct_id"]);
                Assert.Equal("123456", (string)sent["properties"]["meeting_id"]);
            }
        }

        [Fact]
        public void MixPanelEvent_KeepsTokenAndIdOverCallerPropertiesAndNeedsAName()
        {
            // The caller's properties try to replace token and distinct_id, but the event keeps
            // the constructor's values.
            var mixPanelEvent = new MixPanelEvent("app-token", "id-1", "name",
                new Dictionary<string, string> { { "token", "other" }, { "distinct_id", "other" } });

            Assert.Equal("app-token", (string)mixPanelEvent.JsonEvent["properties"]["token"]);
            Assert.Equal("id-1", (string)mixPanelEvent.JsonEvent["properties"]["distinct_id"]);
            // An empty name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new MixPanelEvent("app-token", "id-1", "", null));
        }
    }
}
