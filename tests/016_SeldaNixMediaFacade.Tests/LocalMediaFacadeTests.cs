/*
 * Drives DefaultMediaFacade in-process, with no protocol involved. The first test attaches
 * handlers to the facade's event sources first, then calls InitializeAsync, InitializeMediaAsync,
 * ConnectAsync and MuteAudioAsync in that order, and waits for the event each step raises. The
 * second test shows that connecting before media initialization throws MediaFacadeMethodException
 * naming the failing method.
 */
using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaFacade.Core;
using SeldaNix.MediaFacade.Events;
using Xunit;

namespace SeldaNix.MediaFacade.Tests
{
    public class LocalMediaFacadeTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// WhenAny returns whichever task finishes first. If the delay wins, Assert.Same fails, so
        /// a missing event ends the test after 10 seconds instead of hanging. Awaiting the task
        /// again then yields its result or rethrows its exception.
        /// </summary>
        private static async Task<T> Within<T>(Task<T> task)
        {
            Assert.Same(task, await Task.WhenAny(task, Task.Delay(Wait)));
            return await task;
        }

        [Fact]
        public async Task InitializesConnectsAndMutesThroughTheEngineWhoseEventsTheSourcesRaise()
        {
            using (var facade = new DefaultMediaFacade(new MediaClientSettings()))
            {
                // All completion sources and handlers are in place before the first call, so
                // events raised during a call are caught. TrySetResult ignores repeated events
                // instead of throwing.
                var initialized = new TaskCompletionSource<MediaClientInitializedEventArgs>();
                var connected = new TaskCompletionSource<MediaSessionConnectedEventArgs>();
                var localAudio = new TaskCompletionSource<LocalAudioEventArgs>();
                var attached = new TaskCompletionSource<SeldaNix.MediaFacade.Events.MediaStreamAttachEventArgs>();
                facade.MediaEventSource.InitializedEvent += (s, e) => initialized.TrySetResult(e);
                facade.MediaEventSource.ConnectedEvent += (s, e) => connected.TrySetResult(e);
                facade.MediaEventSource.LocalAudioEvent += (s, e) => localAudio.TrySetResult(e);
                facade.MediaStreamManagerEventSource.StreamAttachEvent += (s, e) => attached.TrySetResult(e);

                // Initialization has two stages, and the initialized event is checked only after
                // both have run.
                await facade.InitializeAsync();
                await facade.InitializeMediaAsync(new MediaClientInitializationSettings());
                Assert.True((await Within(initialized.Task)).Result.Success);

                await facade.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" });
                await Within(connected.Task);
                // Connecting also raises a stream-attach event, and the first one is expected to
                // carry a camera stream.
                Assert.Equal(MediaStreamType.Camera, (await Within(attached.Task)).MediaStreamSettings.MediaStreamKey.StreamType);

                await facade.MuteAudioAsync(true);
                Assert.True((await Within(localAudio.Task)).IsMuted);
            }
        }

        [Fact]
        public async Task AFailedEngineCallSurfacesAsMediaFacadeMethodException()
        {
            // The using block disposes the facade even when the expected exception is not thrown.
            using (var facade = new DefaultMediaFacade(new MediaClientSettings()))
            {
                // The engine refuses to connect a media session before the media stack is initialized.
                var error = await Assert.ThrowsAsync<SeldaNix.MediaClient.Exceptions.MediaFacadeMethodException>(
                    () => facade.ConnectAsync(new MediaSessionConnectSettings()));
                // The exception carries the name of the facade method that failed.
                Assert.Equal("Connect", error.MethodName);
            }
        }
    }
}
