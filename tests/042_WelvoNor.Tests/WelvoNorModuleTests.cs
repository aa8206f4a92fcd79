using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.MediaClient.DTOs;
using WelvoNor.Modules;
using Xunit;

namespace WelvoNor.Tests
{
    /// <summary>
    /// The media module as the host runs it: created with a React context, its React methods called
    /// with promises, its events read from the device event emitter. The media client it creates
    /// loads the default (local) media facade over the engine stand-in.
    /// </summary>
    public class WelvoNorModuleTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private sealed class Host : IDisposable
        {
            public readonly ReactContext Context = new ReactContext();
            public readonly BlockingCollection<string> Events = new BlockingCollection<string>();
            public readonly WelvoNorModule Module;

            public Host()
            {
                Context.JavaScriptModuleInvoked += (s, e) => Events.Add((string)e.Arguments[0]);
                Module = new WelvoNorModule(Context);
                Context.RegisterNativeModule(Module);
                Module.Initialize();
            }

            public void WaitFor(string eventName)
            {
                while (Events.TryTake(out var name, Wait))
                {
                    if (name == eventName) return;
                }

                throw new TimeoutException(eventName);
            }

            public void Dispose() => Module.Dispose();
        }

        private static async Task<Promise> Settled(Action<IPromise> call)
        {
            var promise = new Promise();
            call(promise);
            Assert.Same(promise.Task, await Task.WhenAny(promise.Task, Task.Delay(Wait)));
            return promise;
        }

        [Fact]
        public async Task AMediaCallBeforeInitIsRejectedThroughThePromise()
        {
            using (var host = new Host())
            {
                var promise = await Settled(host.Module.EnumerateDevices);

                Assert.True(promise.IsRejected);
                Assert.Equal(WelvoNorModule.ErrorException, promise.Code);
                Assert.False(host.Module.IsMediaControllerCreated);
            }
        }

        [Fact]
        public async Task InitReachesTheMediaClientWhoseDevicesAndMuteStatesComeBackThroughTheModule()
        {
            using (var host = new Host())
            {
                host.Module.Init(new JObject { ["userAgent"] = "WelvoNor-Tests", ["appVersion"] = "1.0" });
                host.WaitFor("seldanixInitialized");
                Assert.True(host.Module.IsMediaControllerInitialized);

                var devices = await Settled(host.Module.EnumerateDevices);
                Assert.True(devices.IsResolved, devices.Error?.ToString());
                Assert.Empty(Newtonsoft.Json.JsonConvert.DeserializeObject<MediaDeviceCollection>((string)devices.Value).AudioIn);

                var selection = new JObject
                {
                    ["audioIn"] = new JObject { ["deviceId"] = "mic-1" },
                    ["audioOut"] = new JObject { ["deviceId"] = "speaker-1" },
                    ["videoIn"] = new JObject { ["deviceId"] = "camera-1" },
                };
                var selected = await Settled(p => host.Module.SelectDevices(selection, p));
                Assert.True(selected.IsResolved, selected.Error?.ToString());
                Assert.Equal("mic-1", (string)JObject.Parse((string)selected.Value).SelectToken("audioIn.deviceId"));

                host.Module.ShowLocalVideo();
                host.Module.MuteAudio();
                host.WaitFor("seldanixAudioMuted");
                host.Module.MuteVideo();
                host.WaitFor("seldanixVideoMuted");
                host.Module.HideLocalVideo();
            }
        }

        /// <summary>
        /// The media client proxy the module hands to the views and the main program's locator: none
        /// before Init; after it, a proxy that reads the client and re-raises its events as sender,
        /// until it is disposed. (The package itself can't be loaded here: its view managers are WPF.)
        /// </summary>
        [Fact]
        public void AfterInitTheModuleHandsOutAProxyThatForwardsTheClientsEventsUntilDisposed()
        {
            using (var host = new Host())
            {
                Assert.Null(host.Module.GetMediaControllerProxy());
                host.Module.Init(new JObject { ["userAgent"] = "WelvoNor-Tests", ["appVersion"] = "1.0" });
                host.WaitFor("seldanixInitialized");

                var proxy = host.Module.GetMediaControllerProxy();
                Assert.False(proxy.IsExpired);
                Assert.Equal(MediaClientState.Initialized, proxy.State);
                Assert.NotNull(proxy.CollaborationManager);

                var senders = new BlockingCollection<object>();
                proxy.LocalAudioEvent += (s, e) => senders.Add(s);
                host.Module.MuteAudio();
                Assert.True(senders.TryTake(out var sender, Wait));
                Assert.Same(proxy, sender);

                proxy.Dispose();
                Assert.True(proxy.IsExpired);
                host.Module.UnmuteAudio();
                host.WaitFor("seldanixAudioUnmuted");
                Assert.False(senders.TryTake(out _, TimeSpan.FromMilliseconds(200)));
            }
        }

        /// <summary>
        /// The engine's plain "connected" message (no result, no settings) reaches script as
        /// seldanixConnected, as the call state goes to Connected.
        /// </summary>
        [Theory]
        [InlineData("{'meetingNumericId':'123456789'}")]
        // A TURN server entry may leave out its optional fields, such as the host name.
        [InlineData("{'meetingNumericId':'123456789','turnServers':[{'address':'127.0.0.1','port':3478}]}")]
        public void ConnectingThroughTheModuleSendsConnectedToScript(string settings)
        {
            using (var host = new Host())
            {
                host.Module.Init(new JObject { ["userAgent"] = "WelvoNor-Tests", ["appVersion"] = "1.0" });
                host.WaitFor("seldanixInitialized");

                host.Module.Connect(JObject.Parse(settings));
                host.WaitFor("seldanixConnected");
            }
        }
    }
}
