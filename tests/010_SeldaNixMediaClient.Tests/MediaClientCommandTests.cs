/*
 * Tests the media client command objects against Moq mocks of IMediaClient and its managers. Each
 * command is built over a mock and awaited through InvokeAsync, and its result is checked for
 * Success, Value, Message and Exception. Where a command waits for an event as well as the call,
 * the mock raises that event from inside the call with Raises, so the event has fired by the time
 * the call's task completes. Failures arrive either as a faulted task from ThrowsAsync or as an
 * event that carries the error.
 */
namespace SeldaNix.MediaClient.Tests
{
    using System;
    using System.Threading.Tasks;

    using Moq;

    using SeldaNix.MediaClient.Commands;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Interfaces;

    using Xunit;

    public class MediaClientCommandTests
    {
        [Fact]
        public async Task MuteAudioCompletesWithTheStateTheClientReports()
        {
            var mediaClient = new Mock<IMediaClient>();
            // The LocalAudioEvent raised during the call carries true, and that flag is what the
            // command's Value reports.
            mediaClient.Setup(c => c.MuteAudioAsync(true))
                .Returns(Task.CompletedTask)
                .Raises(c => c.LocalAudioEvent += null, new LocalAudioEventArgs(true));

            var result = await new MediaClientMuteAudioCommand(mediaClient.Object).InvokeAsync();

            mediaClient.Verify(c => c.MuteAudioAsync(true), Times.Once);
            Assert.True(result.Success);
            Assert.True(result.Value);
        }

        [Fact]
        public async Task FailingMuteSurfacesAsTheCommandError()
        {
            var error = new InvalidOperationException("engine gone");
            var mediaClient = new Mock<IMediaClient>();
            // ThrowsAsync returns a faulted task; the command catches it and keeps the same
            // exception object in its result, alongside a fixed message.
            mediaClient.Setup(c => c.MuteAudioAsync(true)).ThrowsAsync(error);

            var result = await new MediaClientMuteAudioCommand(mediaClient.Object).InvokeAsync();

            Assert.False(result.Success);
            Assert.Equal("Failed to mute audio", result.Message);
            Assert.Same(error, result.Exception);
        }

        [Fact]
        public async Task SelectDevicesHandsTheSelectionToTheDeviceManager()
        {
            var selection = Selection("mic-2");
            var deviceManager = new Mock<IMediaDeviceManager>();
            MediaDeviceSelection selected = null;
            // The callback captures the selection the command passes, so the test can check that
            // the microphone ID reached the device manager.
            deviceManager.Setup(m => m.SelectMediaDevicesAsync(It.IsAny<MediaDeviceSelection>()))
                .Callback<MediaDeviceSelection>(s => selected = s)
                .Returns(Task.CompletedTask);
            var mediaClient = new Mock<IMediaClient>();
            // The command reaches the device manager through the client's DeviceManager property,
            // so only that property needs a setup.
            mediaClient.Setup(c => c.DeviceManager).Returns(deviceManager.Object);

            var result = await new MediaClientSelectMediaDevicesCommand(mediaClient.Object, selection).InvokeAsync();

            Assert.True(result.Success);
            Assert.Equal("mic-2", selected.AudioIn.DeviceId);
        }

        [Fact]
        public async Task FailingDeviceSelectionSurfacesAsTheCommandError()
        {
            var error = new InvalidOperationException("device busy");
            var deviceManager = new Mock<IMediaDeviceManager>();
            deviceManager.Setup(m => m.SelectMediaDevicesAsync(It.IsAny<MediaDeviceSelection>())).ThrowsAsync(error);
            var mediaClient = new Mock<IMediaClient>();
            mediaClient.Setup(c => c.DeviceManager).Returns(deviceManager.Object);

            var result = await new MediaClientSelectMediaDevicesCommand(mediaClient.Object, Selection("mic-2")).InvokeAsync();

            Assert.False(result.Success);
            Assert.Equal("Failed to SelectMediaDevicesAsync", result.Message);
            Assert.Same(error, result.Exception);
        }

        [Fact]
        public async Task ConnectReturnsTheSessionWhenConnectedArrivesDuringTheCall()
        {
            var session = new Mock<IMediaSession>().Object;
            var mediaClient = new Mock<IMediaClient>();
            // The call returns the session and raises ConnectedEvent while it runs; the command's
            // Value is that same session object.
            mediaClient.Setup(c => c.ConnectAsync(It.IsAny<MediaSessionConnectSettings>()))
                .ReturnsAsync(session)
                .Raises(c => c.ConnectedEvent += null, new MediaSessionConnectedEventArgs());

            var result = await new MediaClientConnectCommand(mediaClient.Object, new MediaSessionConnectSettings()).InvokeAsync();

            Assert.True(result.Success);
            Assert.Same(session, result.Value);
        }

        [Fact]
        public async Task FailedContentShareStartSurfacesAsTheCommandError()
        {
            var error = new InvalidOperationException("no display");
            var contentShareManager = new Mock<IContentShareManager>();
            // The task completes normally with null, so the failure shows only through the
            // SendingFailed event, whose Error ends up in the result.
            contentShareManager.Setup(m => m.StartContentShareAsync(It.IsAny<ContentShareSettings>()))
                .ReturnsAsync((ContentShareInfo)null)
                .Raises(m => m.ContentShareEvent += null, new ContentShareEventArgs { EventType = ContentShareEventType.SendingFailed, Error = error });
            var mediaClient = new Mock<IMediaClient>();
            mediaClient.Setup(c => c.ContentShareManager).Returns(contentShareManager.Object);

            var result = await new MediaClientStartContentShareCommand(mediaClient.Object, new ContentShareSettings()).InvokeAsync();

            Assert.False(result.Success);
            Assert.Same(error, result.Exception);
        }

        /// <summary>
        /// Only the microphone ID varies between calls; the speaker and camera keys are fixed.
        /// </summary>
        private static MediaDeviceSelection Selection(string microphone)
        {
            return new MediaDeviceSelection(
                new MediaDeviceKey(MediaDeviceType.AudioIn, microphone, "Microphone"),
                new MediaDeviceKey(MediaDeviceType.AudioOut, "speaker-1", "Speaker"),
                new MediaDeviceKey(MediaDeviceType.VideoIn, "camera-1", "Camera"));
        }
    }
}
