/*
 * Drives FiberNativeAPI directly against the native fiberclient library through FiberContext,
 * which owns the engine handle. Each test builds a context from MediaClientSettings, attaches a
 * callback or an event source, and initializes the engine before calling into it. It then checks
 * both the return values and the event names the engine sends back. The lifecycle test follows the
 * order register, initialize, use, unregister, deinitialize, dispose, and then checks that the
 * closed handle is refused. Failures are checked at the managed boundary: bad arguments throw
 * before the engine is entered, and exceptions inside InvokeWithDllProtection surface as
 * NativeInteropException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Facades;
using SeldaNix.MediaClient.Interop;
using Xunit;

namespace SeldaNix.MediaClient.Tests
{
    /// <summary>
    /// The media client's interop with the native engine, run against the stand-in engine (stubs/fiberclient).
    /// </summary>
    public class FiberEngineTests
    {
        /// <summary>
        /// The user agent defaults to a non-blank value because FiberContext rejects a blank one,
        /// as EngineFailuresAreRefusedOrWrapped shows.
        /// </summary>
        private static MediaClientSettings Settings(string userAgent = "SeldaNix.Tests")
        {
            var settings = new MediaClientSettings();
            settings.MediaPlatformSettings.UserAgent = userAgent;
            settings.MediaPlatformSettings.AppVersion = "1.0";
            return settings;
        }

        /// <summary>
        /// Only the content capture settings are filled in, with an empty capturer app path. Every
        /// test that initializes the engine passes this object.
        /// </summary>
        private static FiberInteropTypes.MediaClientInitializationSettingsInterop InitializationSettings()
        {
            return new FiberInteropTypes.MediaClientInitializationSettingsInterop
            {
                MediaContentCaptureSettings = new FiberInteropTypes.MediaContentCaptureSettingsInterop { CapturerAppPath = string.Empty }
            };
        }

        [Fact]
        public void HandleIsCreatedInitializedMutedAndDestroyed()
        {
            var events = new List<string>();
            // The delegate is held in a local so that GC.KeepAlive further down keeps it
            // reachable. A delegate handed to native code can otherwise be collected while the
            // engine may still call it.
            MediaEventCallback callback = (type, data) => events.Add(type);
            var context = new FiberContext(Settings());
            Assert.True(context.IsValid);

            Assert.True(FiberNativeAPI.RegisterMessageCallback(context.Handle, callback));
            Assert.True(FiberNativeAPI.Initialize(context.Handle, InitializationSettings()));
            // The microphone level must be above zero before muting, so the zero reading after the
            // mute shows the mute took effect.
            Assert.True(FiberNativeAPI.GetMediaSessionMicrophoneLevel(context.Handle) > 0);

            Assert.True(FiberNativeAPI.MuteLocalAudio(context.Handle, true));
            Assert.Equal(0u, FiberNativeAPI.GetMediaSessionMicrophoneLevel(context.Handle));
            Assert.True(FiberNativeAPI.MuteLocalVideo(context.Handle, true));
            Assert.True(FiberNativeAPI.MuteLocalAudio(context.Handle, false));
            Assert.True(FiberNativeAPI.MuteLocalVideo(context.Handle, false));
            // The events are compared as an ordered list. The engine must therefore report
            // initialization first and then each mute change once, in the order of the calls.
            Assert.Equal(
                new[] { "MEDIA_CLIENT_INITIALIZED", "LOCAL_AUDIO_MUTED", "LOCAL_VIDEO_MUTED", "LOCAL_AUDIO_UNMUTED", "LOCAL_VIDEO_UNMUTED" },
                events);

            Assert.True(FiberNativeAPI.UnregisterMessageCallback(context.Handle));
            Assert.True(FiberNativeAPI.Deinitialize(context.Handle));
            // The handle is kept in a local before Dispose so the test can still inspect it
            // afterwards.
            var handle = context.Handle;
            context.Dispose();
            GC.KeepAlive(callback);

            Assert.False(context.IsValid);
            Assert.True(handle.IsClosed);
            // a closed handle is refused in managed code, before the engine is entered
            Assert.Throws<ArgumentException>(() => FiberNativeAPI.MuteLocalAudio(handle, true));
        }

        [Fact]
        public void EngineFailuresAreRefusedOrWrapped()
        {
            // an empty user agent never reaches the engine
            Assert.Throws<ArgumentException>(() => new FiberContext(Settings(" ")));
            // A null handle is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => FiberNativeAPI.Initialize(null, InitializationSettings()));

            // every failure inside the protected call surfaces as NativeInteropException, cause kept
            var missing = new DllNotFoundException("fiberclient");
            // Assert.Throws returns the caught exception, so its inner exception can be compared
            // by reference with the one thrown.
            var wrapped = Assert.Throws<NativeInteropException>(() => FiberNativeMethods.InvokeWithDllProtection(() => throw missing));
            Assert.Same(missing, wrapped.InnerException);
            // The generic overload, for calls that return a value, wraps the same way.
            Assert.IsType<InvalidOperationException>(
                Assert.Throws<NativeInteropException>(() => FiberNativeMethods.InvokeWithDllProtection<int>(() => throw new InvalidOperationException())).InnerException);

            // calls that need an initialized engine report false rather than throwing
            using (var context = new FiberContext(Settings()))
            {
                // This context was never initialized, so the mute call returns false.
                Assert.False(FiberNativeAPI.MuteLocalAudio(context.Handle, true));
            }
        }

        [Fact]
        public void DeviceListIsParsedIntoDevicesAndSelectionGoesBackAsJson()
        {
            using (var context = new FiberContext(Settings()))
            {
                // GetDeviceList returns JSON text, which is deserialized into MediaDeviceData.
                var devices = JsonConvert.DeserializeObject<MediaDeviceData>(FiberNativeAPI.GetDeviceList(context.Handle));

                var microphone = devices.GetSelectedDevice(MediaDeviceType.AudioIn);
                Assert.Equal("mic-builtin", microphone.DeviceId);
                Assert.True(microphone.IsBuiltIn);
                Assert.Equal(2, devices.MediaDeviceCollection.AudioOut.Count);
                // the headset's microphone and earphone share a hardware id, so they are paired on load
                var headset = devices.MediaDeviceCollection.AudioIn.Single(d => d.DeviceId == "mic-headset");
                Assert.Equal("spk-headset", devices.MediaDeviceCollection.GetPairedDevice(headset).DeviceId);
                Assert.Null(devices.MediaDeviceCollection.GetPairedDevice(microphone));

                var earphone = devices.MediaDeviceCollection.GetPairedDevice(headset);
                var camera = devices.GetSelectedDevice(MediaDeviceType.VideoIn);
                // The new selection is the headset microphone, its paired earphone and the camera
                // that is already selected, so only the audio devices change.
                var selection = new MediaDeviceSelectionData(new MediaDeviceSelection(
                    new MediaDeviceKey(headset.DeviceType, headset.DeviceId, headset.DeviceName),
                    new MediaDeviceKey(earphone.DeviceType, earphone.DeviceId, earphone.DeviceName),
                    new MediaDeviceKey(camera.DeviceType, camera.DeviceId, camera.DeviceName)));
                Assert.True(FiberNativeAPI.SelectDevices(context.Handle, JsonConvert.SerializeObject(selection)));

                // The device list is read again to see the selection the engine now reports.
                var selected = JsonConvert.DeserializeObject<MediaDeviceData>(FiberNativeAPI.GetDeviceList(context.Handle));
                Assert.Equal("mic-headset", selected.GetSelectedDevice(MediaDeviceType.AudioIn).DeviceId);
                Assert.Equal("spk-headset", selected.GetSelectedDevice(MediaDeviceType.AudioOut).DeviceId);
                Assert.Equal("cam-builtin", selected.GetSelectedDevice(MediaDeviceType.VideoIn).DeviceId);
                // the system default stays the built-in one
                Assert.Equal("mic-builtin", selected.GetDefaultDevice(MediaDeviceType.AudioIn).DeviceId);
            }
        }

        [Fact]
        public void EngineStreamCallbacksSurfaceAsStreamEvents()
        {
            // The using blocks dispose in reverse order, so the event source is disposed before
            // the context it was built on.
            using (var context = new FiberContext(Settings()))
            using (var source = new FiberMediaStreamManagerEventSource(context))
            {
                var attached = new List<MediaStreamKey>();
                var detached = new List<MediaStreamKey>();
                // Both callbacks are set before Start so that no attach or detach is missed.
                source.StreamAttachCallback = info => attached.Add(info.MediaStreamKey);
                source.StreamDetachCallback = info => detached.Add(info.MediaStreamKey);
                Assert.True(FiberNativeAPI.Initialize(context.Handle, InitializationSettings()));

                source.Start();
                Assert.True(source.IsStarted);
                // Showing and then hiding local video makes the engine attach and then detach the
                // local stream with index 0.
                Assert.True(FiberNativeAPI.ShowLocalVideo(context.Handle, true));
                Assert.True(FiberNativeAPI.ShowLocalVideo(context.Handle, false));

                var local = new MediaStreamKey(MediaStreamType.Local, 0);
                Assert.Equal(new[] { local }, attached);
                Assert.Equal(new[] { local }, detached);

                // once stopped, the engine's notifications no longer reach the media client
                source.Stop();
                Assert.False(source.IsStarted);
                // The engine still returns true here. Only delivery to the stopped source ends, so
                // the attached list stays at one entry.
                Assert.True(FiberNativeAPI.ShowLocalVideo(context.Handle, true));
                Assert.Single(attached);
            }
        }
    }
}
