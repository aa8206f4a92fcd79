/*
 * Connects a media module in a React context, hands its client to DiagnosticsViewModel through a
 * locator, and waits for the view model to show the statistics of its first answered poll.
 */
using System;
using System.Threading;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.AppUI.ViewModels.Diagnostics;
using SeldaNix.MediaClient.Interfaces;
using WelvoNor.Modules;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The diagnostics window's view model (the window itself is WPF): it polls the diagnostics
    /// manager of the media module's client, connected over the local engine stand-in, and shows the
    /// statistics that answer its own request.
    /// </summary>
    public class DiagnosticsViewModelTests
    {
        /// <summary>
        /// Returns the module's media controller proxy on every request, so the view model reaches
        /// the connected client.
        /// </summary>
        private sealed class ModuleLocator : IMediaClientLocator
        {
            public WelvoNorModule Module;

            public IMediaClientProxy GetMediaClient() => Module.GetMediaControllerProxy();
        }

        [Fact]
        public void ThePolledStatisticsOfTheConnectedSessionAreShown()
        {
            var context = new ReactContext();
            var connected = new ManualResetEventSlim();
            // Only the connected event is watched, with the first argument compared as a string.
            context.JavaScriptModuleInvoked += (s, e) => { if ((string)e.Arguments[0] == "seldanixConnected") connected.Set(); };
            var locator = new ModuleLocator { Module = new WelvoNorModule(context) };
            context.RegisterNativeModule(locator.Module);
            locator.Module.Initialize();
            try
            {
                locator.Module.Init(new JObject { ["userAgent"] = "AppUI-Tests", ["appVersion"] = "1.0" });
                // The spin's result isn't asserted. On a timeout Connect still runs, and the wait
                // for the connected event fails instead.
                SpinWait.SpinUntil(() => locator.Module.IsMediaControllerInitialized, TimeSpan.FromSeconds(10));
                locator.Module.Connect(new JObject { ["meetingNumericId"] = "123456789" });
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));

                using (var viewModel = new DiagnosticsViewModel(locator))
                {
                    // Status stays null until a poll is answered, then reads "Updated"; the video
                    // statistics line is tab separated.
                    Assert.True(SpinWait.SpinUntil(() => viewModel.Status != null, TimeSpan.FromSeconds(10)));

                    Assert.Equal("Updated", viewModel.Status);
                    Assert.StartsWith("0. Camera-0\tN/A", viewModel.VideoReceiveDiagnostics.VideoStatistics);
                    Assert.StartsWith("Transmit Level: 1", viewModel.AudioDiagnostics.AudioStatistics);
                }
            }
            finally
            {
                locator.Module.Dispose();
            }
        }
    }
}
