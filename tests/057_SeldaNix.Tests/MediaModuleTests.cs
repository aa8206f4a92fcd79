/*
 * Drives one media module through a whole meeting and checks each step by the script events it
 * raises. The context's JavaScriptModuleInvoked handler puts each event's first argument into a
 * blocking queue, and Next takes from that queue until the wanted name comes up. Promise-based
 * calls go through Started, which waits until the promise settles, and Settled, which also
 * requires it to have resolved. The steps run in a fixed order: init, device selection, mute,
 * connect, presentation, statistics, disconnect and deinit.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.Logging;
using WelvoNor.DTOs;
using WelvoNor.Modules;
using Xunit;

namespace SeldaNix.Tests
{
    /// <summary>
    /// The media module as the main program's package creates it, with a media library
    /// configuration (the package's WPF view managers and the program's own configuration, which
    /// reads WPF-typed settings, don't load under Mono), over what the program has beside it: this
    /// project references the main program alone, so the media facade and its engine stand-in come
    /// from its output.
    /// </summary>
    public class MediaModuleTests
    {
        /// <summary>
        /// Bounds each single wait: one take from the event queue, or one promise settling.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Filled on whatever thread raises the event, while the test thread blocks in Next until
        /// something arrives.
        /// </summary>
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        /// <summary>
        /// Events ahead of the match are taken and dropped, so a later Next can't see them, and
        /// calls must follow the order in which events are raised. The timeout applies per take, so
        /// it fails only after ten seconds with no event at all.
        /// </summary>
        private void Next(string eventName)
        {
            while (events.TryTake(out var name, Wait))
            {
                if (name == eventName) return;
            }

            throw new TimeoutException(eventName);
        }

        /// <summary>
        /// Only asserts that the promise settled in time, whether resolved or rejected, and returns
        /// it so the caller can read its Code.
        /// </summary>
        private static async Task<Promise> Started(Action<IPromise> call)
        {
            var promise = new Promise();
            call(promise);
            Assert.Same(promise.Task, await Task.WhenAny(promise.Task, Task.Delay(Wait)));
            return promise;
        }

        private static async Task Settled(Action<IPromise> call)
        {
            var promise = await Started(call);
            // On a rejection, the message shows the code, message and error.
            Assert.True(promise.IsResolved, $"{promise.Code}: {promise.Message} {promise.Error}");
        }

        private static JObject Devices(string audioIn, string audioOut, string videoIn) => new JObject
        {
            ["audioIn"] = new JObject { ["deviceId"] = audioIn },
            ["audioOut"] = new JObject { ["deviceId"] = audioOut },
            ["videoIn"] = new JObject { ["deviceId"] = videoIn },
        };

        [Fact]
        public async Task AMeetingRunsFromInitToDeinitWithItsEventsToScript()
        {
            var context = new ReactContext();
            // The event name is the first argument of each script call.
            context.JavaScriptModuleInvoked += (s, e) => events.Add((string)e.Arguments[0]);
            using (var module = new WelvoNorModule(context,
                new MediaLibraryConfiguration { LoggingOutputDirectory = Path.GetTempPath(), LogPrefix = "SeldaNix-Win-Media" }, new DisabledLoggerFacade()))
            {
                // The module is registered with the context before Initialize runs.
                context.RegisterNativeModule(module);
                module.Initialize();

                module.Init(new JObject { ["userAgent"] = "SeldaNix-Tests", ["appVersion"] = "1.0" });
                Next("seldanixInitialized");
                await Settled(p => module.SelectDevices(Devices("mic-1", "speaker-1", "camera-1"), p));
                // The second selection changes the microphone and camera but keeps the speaker.
                await Settled(p => module.SelectDevices(Devices("mic-2", "speaker-1", "camera-2"), p));
                module.MuteAudio();
                Next("seldanixAudioMuted");

                module.Connect(new JObject { ["meetingNumericId"] = "123456789" });
                Next("seldanixConnected");
                // The engine stand-in reports the connection before the module holds its session.
                var share = new JObject { ["contentShareType"] = "desktop", ["deviceName"] = "DISPLAY1" };
                // Makes up to 50 attempts 100 ms apart. Any other code, including success, ends
                // the loop, and the Next below then checks that the presentation really started.
                for (int i = 0; i < 50 && (await Started(p => module.StartPresentation(share, p))).Code == WelvoNorModule.ErrorInvalidOperation; i++)
                {
                    await Task.Delay(100);
                }
                Next("seldanixPresentationStarted");
                // The method group fits Action<IPromise> directly.
                await Settled(module.StopPresentation);
                Next("seldanixPresentationStopped");
                module.RequestMediaSessionStatistics();
                Next("seldanixMediaSessionStatisticsEvent");
                module.Disconnect();
                Next("seldanixDisconnected");

                module.Deinit();
                Next("seldanixDeinitializing");
                Next("seldanixDeinitialized");
                // After deinit, the module no longer holds a media controller.
                Assert.False(module.IsMediaControllerCreated);
            }
        }
    }
}
