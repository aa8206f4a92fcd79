/*
 * Tests the media client's streams end to end through MediaClientFactory. Each event the test
 * waits for is caught in a TaskCompletionSource and awaited through Within, so a missing event
 * fails the test instead of hanging it. The main test follows the order initialize, connect, find
 * the stream, open a frame source, disconnect. It then checks that the stream is gone from the
 * client and closed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Validators;
using SeldaNix.MediaClient.Events;
using Xunit;

namespace SeldaNix.MediaClient.Tests
{
    /// <summary>
    /// The media client's streams as the program gets them: a client made by MediaClientFactory over
    /// the default (local) media facade, whose engine stand-in attaches a participant camera stream on
    /// connect and detaches it on disconnect.
    /// </summary>
    public class MediaStreamTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Task.WhenAny completes with whichever task finishes first. If that is the ten-second
        /// delay, Assert.Same fails. Awaiting the task again returns its result or rethrows its
        /// exception.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Wait)));
            return await task;
        }

        [Fact]
        public async Task AStreamTheEngineAttachesIsTheClientsStreamWithAFrameSourceUntilItIsDetached()
        {
            var client = await MediaClientFactory.CreateAsync(new MediaClientSettings());
            try
            {
                // The handlers call TrySetResult, so a second event of the same kind is ignored
                // rather than throwing.
                var initialized = new TaskCompletionSource<MediaClientInitializedEventArgs>();
                var attached = new TaskCompletionSource<MediaStreamAttachEventArgs>();
                var detached = new TaskCompletionSource<MediaStreamDetachEventArgs>();
                client.InitializedEvent += (s, e) => initialized.TrySetResult(e);
                client.StreamAttachEvent += (s, e) => attached.TrySetResult(e);
                client.StreamDetachEvent += (s, e) => detached.TrySetResult(e);
                await client.InitializeAsync(new MediaClientInitializationSettings());
                await Within(initialized.Task);

                await client.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" });
                var key = (await Within(attached.Task)).MediaStreamKey;

                var stream = client.FindStream(key);
                Assert.True(stream.IsStarted);
                Assert.Equal(MediaStreamType.Camera, stream.MediaStreamType);
                Assert.Same(stream, client.FindStreams(MediaStreamType.Camera).Single());
                // The frame source is disposed before the disconnect, while its stream is still
                // attached.
                using (var frameSource = stream.CreateMediaFrameSource())
                {
                    Assert.Equal(key, frameSource.SourceInfo.MediaStreamKey);
                    frameSource.Start();
                    // the stand-in renders no frames
                    Assert.True(frameSource.TryAcquireLatestFrame().VideoFrame.IsEmpty());
                }

                await client.DisconnectAsync();
                Assert.Equal(key, (await Within(detached.Task)).MediaStreamKey);
                Assert.Null(client.FindStream(key));
                Assert.True(stream.IsClosed);
            }
            finally
            {
                // The client is disposed even when an assertion above fails.
                client.Dispose();
            }
        }

        [Fact]
        public void ADeviceStreamKeyParsesAndItsStreamInfoIsValid()
        {
            // "Device-0" must parse into a key whose stream info passes validation.
            Assert.True(MediaStreamKey.TryParse("Device-0", out var key));
            Assert.True(new MediaStreamInfo(key).IsValid());
        }
    }
}
