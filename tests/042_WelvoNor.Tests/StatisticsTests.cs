/*
 * Drives the WelvoNor module through a ReactContext, the way script would. ConnectedHost queues
 * the arguments of every script-module invocation and brings the module up in the order script
 * uses: Initialize, Init, wait for seldanixInitialized, Connect, wait for seldanixConnected. Next
 * takes events from that queue until one has the wanted name, discarding the others. It throws
 * TimeoutException when no event arrives within Wait. The tests send each kind of statistics
 * request and read the statistics object out of the next statistics event.
 */
using System;
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.MediaClient.DTOs;
using WelvoNor.Modules;
using Xunit;

namespace WelvoNor.Tests
{
    /// <summary>
    /// The media module's statistics requests as script makes them: the module's media client hands
    /// them to its diagnostics manager and the facade's engine stand-in, and the statistics come back
    /// to script as seldanixMediaSessionStatisticsEvent.
    /// </summary>
    public class StatisticsTests
    {
        /// <summary>
        /// The longest Next waits for any single event, not for the whole search.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private sealed class ConnectedHost : IDisposable
        {
            private readonly ReactContext context = new ReactContext();
            /// <summary>
            /// A blocking queue lets Next wait for events that the module may raise on other
            /// threads.
            /// </summary>
            private readonly BlockingCollection<object[]> events = new BlockingCollection<object[]>();
            public readonly WelvoNorModule Module;

            public ConnectedHost()
            {
                // The subscription is made before the module exists, so no event from its startup
                // is missed.
                context.JavaScriptModuleInvoked += (s, e) => events.Add(e.Arguments);
                Module = new WelvoNorModule(context);
                context.RegisterNativeModule(Module);
                Module.Initialize();
                Module.Init(new JObject { ["userAgent"] = "WelvoNor-Tests", ["appVersion"] = "1.0" });
                // Connect is sent only after initialization is reported, and requests only after
                // connection, so statistics always come from a connected session.
                Next("seldanixInitialized");
                Module.Connect(new JObject { ["meetingNumericId"] = "123456789" });
                Next("seldanixConnected");
            }

            /// <summary>The data of the next event of that name.</summary>
            public JObject Next(string eventName)
            {
                while (events.TryTake(out var arguments, Wait))
                {
                    // Arguments[0] is the event name and arguments[1] its data. Data that is
                    // missing or not a JObject gives null.
                    if ((string)arguments[0] == eventName) return arguments.Length > 1 ? arguments[1] as JObject : null;
                }

                throw new TimeoutException(eventName);
            }

            /// <summary>
            /// Statistics are found under the "statistics" key of the event data. A missing event
            /// throws from Next instead of returning null.
            /// </summary>
            public JObject NextStatistics() => (JObject)Next("seldanixMediaSessionStatisticsEvent")["statistics"];

            public void Dispose() => Module.Dispose();
        }

        [Fact]
        public void RequestedStatisticsOfTheConnectedSessionReachScript()
        {
            using (var host = new ConnectedHost())
            {
                host.Module.RequestMediaSessionStatistics();

                var statistics = host.NextStatistics();
                Assert.Equal("Camera-0", (string)statistics.SelectToken("videoStats.videoReceiveStats[0].mediaStreamKey"));
                Assert.Equal(JTokenType.Object, statistics["audioStats"].Type);
            }
        }

        [Fact]
        public void LocalAndRemoteStatisticsRequestsComeBackWithTheirOwnUserData()
        {
            using (var host = new ConnectedHost())
            {
                host.Module.RequestLocalMediaSessionStatistics();
                // Local and remote requests are told apart by their user data, LOCAL and REMOTE.
                Assert.Equal("LOCAL", (string)host.NextStatistics().SelectToken("request.userData"));

                host.Module.RequestRemoteMediaSessionStatistics();
                Assert.Equal("REMOTE", (string)host.NextStatistics().SelectToken("request.userData"));
            }
        }

        /// <summary>
        /// Script's filter reaches the engine; without a request the module asks for everything.
        /// </summary>
        [Fact]
        public void AFilteredRequestComesBackWithItsFilterAndNoRequestAsksForAll()
        {
            using (var host = new ConnectedHost())
            {
                var filter = new MediaSessionStatsTypesFilterCollection { MediaSessionStatsTypes.VideoReceive };
                // The filter asks for VideoReceive only, with "view" as user data.
                host.Module.RequestFilteredMediaSessionStatistics(new MediaSessionStatsRequest(new MediaSessionStatsFilter(filter), "view"));

                var filtered = host.NextStatistics();
                Assert.Equal("view", (string)filtered.SelectToken("request.userData"));
                Assert.Equal("VideoReceive", (string)filtered.SelectToken("request.filter.filter"));
                // The filter leaves out audio, so audioStats comes back as null.
                Assert.Equal(JTokenType.Null, filtered["audioStats"].Type);

                host.Module.RequestFilteredMediaSessionStatistics(null);
                var all = host.NextStatistics();
                // With no request, the module asks for everything: request is null and audio
                // statistics are present.
                Assert.Equal(JTokenType.Null, all["request"].Type);
                Assert.Equal(JTokenType.Object, all["audioStats"].Type);
            }
        }
    }
}
