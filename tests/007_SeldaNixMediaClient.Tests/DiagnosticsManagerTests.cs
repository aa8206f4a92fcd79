using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using Xunit;

namespace SeldaNix.MediaClient.Tests
{
    /// <summary>
    /// The media client's diagnostics manager as the program gets it: a client made by
    /// MediaClientFactory over the default (local) media facade, whose engine stand-in answers a
    /// statistics request with the request and the streams it holds.
    /// </summary>
    public class DiagnosticsManagerTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private static async Task<IMediaClient> ConnectedClientAsync()
        {
            var client = await MediaClientFactory.CreateAsync(new MediaClientSettings());
            var attached = new TaskCompletionSource<bool>();
            client.StreamAttachEvent += (s, e) => attached.TrySetResult(true);
            await client.InitializeAsync(new MediaClientInitializationSettings());
            await client.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" });
            Assert.Same(attached.Task, await Task.WhenAny(attached.Task, Task.Delay(Wait)));
            return client;
        }

        private static BlockingCollection<Tuple<object, MediaSessionStatisticsEventArgs>> Received(IDiagnosticsManager manager)
        {
            var received = new BlockingCollection<Tuple<object, MediaSessionStatisticsEventArgs>>();
            manager.MediaSessionStatsReceived += (s, e) => received.Add(Tuple.Create(s, e));
            return received;
        }

        /// <summary>
        /// Local and remote requests send their own filter and user data; the engine's answer comes
        /// back once per request (the manager subscribes once), with the manager as sender.
        /// </summary>
        [Fact]
        public async Task LocalAndRemoteRequestsCarryTheirFilterAndComeBackOnceEach()
        {
            var client = await ConnectedClientAsync();
            try
            {
                var manager = client.DiagnosticsManager;
                var received = Received(manager);

                await manager.RequestLocalMediaSessionStatisticsAsync();
                await manager.RequestRemoteMediaSessionStatisticsAsync();

                Assert.True(received.TryTake(out var local, Wait));
                Assert.Same(manager, local.Item1);
                Assert.Equal("LOCAL", local.Item2.Statistics.Request.UserData);
                Assert.Equal("Local", local.Item2.Statistics.Request.Filter.Filter);
                Assert.Empty(local.Item2.Statistics.VideoStats.VideoReceiveStats);
                Assert.Equal(MediaStreamDirection.Transmit, local.Item2.Statistics.VideoStats.VideoTransmitStats.Single().MediaStreamDirection);

                Assert.True(received.TryTake(out var remote, Wait));
                Assert.Equal("REMOTE", remote.Item2.Statistics.Request.UserData);
                Assert.Equal(new MediaStreamKey(MediaStreamType.Camera, 0), remote.Item2.Statistics.VideoStats.VideoReceiveStats.Single().MediaStreamKey);
                Assert.Empty(remote.Item2.Statistics.VideoStats.VideoTransmitStats);

                Assert.False(received.TryTake(out _, TimeSpan.FromMilliseconds(200)));
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// A null filter or request becomes an empty one, which asks the engine for everything.
        /// </summary>
        [Fact]
        public async Task ANullFilterOrRequestAsksForAllStatistics()
        {
            var client = await ConnectedClientAsync();
            try
            {
                var manager = client.DiagnosticsManager;
                var received = Received(manager);

                await manager.RequestMediaSessionStatisticsAsync((MediaSessionStatsFilter)null);
                await manager.RequestMediaSessionStatisticsAsync((MediaSessionStatsRequest)null);

                for (var i = 0; i < 2; i++)
                {
                    Assert.True(received.TryTake(out var all, Wait));
                    Assert.Equal(string.Empty, all.Item2.Statistics.Request.Filter.Filter);
                    Assert.NotNull(all.Item2.Statistics.AudioStats);
                    Assert.Single(all.Item2.Statistics.VideoStats.VideoReceiveStats);
                    Assert.Single(all.Item2.Statistics.VideoStats.VideoTransmitStats);
                }
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// The engine's refusal reaches the caller; a manager of a disposed client refuses requests.
        /// </summary>
        [Fact]
        public async Task ARefusedRequestThrowsAndADisposedClientsManagerRefusesRequests()
        {
            var client = await MediaClientFactory.CreateAsync(new MediaClientSettings());
            var manager = client.DiagnosticsManager;
            var received = Received(manager);

            // the engine is not initialized yet
            await Assert.ThrowsAsync<MediaFacadeMethodException>(() => manager.RequestMediaSessionStatisticsAsync());
            Assert.False(received.TryTake(out _, TimeSpan.FromMilliseconds(200)));

            client.Dispose();
            await Assert.ThrowsAsync<ObjectDisposedException>(() => manager.RequestLocalMediaSessionStatisticsAsync());
        }
    }
}
