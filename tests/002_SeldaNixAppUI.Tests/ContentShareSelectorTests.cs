/*
 * Checks how the content share overlay's commands turn into a selection or a cancellation, and how
 * the content sharing manager starts a share with a selection. Overlay builds an overlay for
 * display "2". Select subscribes to both events, runs a command and returns the selection raised
 * while it ran, treating a cancel as a failure. Selections are checked partly through their JSON
 * form, whose property names are what script receives. The last test connects a media module in a
 * React context and starts the same share twice through the manager.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Managers.ContentSharing;
using SeldaNix.AppUI.ViewModels.ContentSharing;
using SeldaNix.Common.Utilities;
using WelvoNor.Modules;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The content share selector's view models: the choice made on a screen's overlay becomes the
    /// selection handed to the requester (the overlay window manager, which resolves the module's
    /// promise with it as JSON); cancelling is reported instead.
    /// </summary>
    public class ContentShareSelectorTests
    {
        /// <summary>
        /// showAppList decides whether the overlay lists applications. The display number "2" and
        /// the device name set here are what a screen selection reports as monitorNumber and
        /// monitorId.
        /// </summary>
        private static ContentShareOverlayViewModel Overlay(bool showAppList)
        {
            // The application manager interface names WPF types, which no class can implement
            // under Mono; these paths only null-check it, so a plain object stands in its place.
            var appManager = Unsafe.As<IApplicationManager>(new object());
            var monitor = new MonitorInfo(new MonitorUtilities.MONITORINFOEX { szDevice = @"\\.\DISPLAY2" });
            return new ContentShareOverlayViewModel(appManager, new ScreenInfo { DisplayNumber = "2", MonitorInfo = monitor, ShowAppList = showAppList });
        }

        /// <summary>
        /// Relies on the overlay raising its events during choose; if neither is raised the result
        /// is null.
        /// </summary>
        private static ContentShareSelection Select(ContentShareOverlayViewModel overlay, Action choose)
        {
            ContentShareSelection selection = null;
            overlay.SelectedEvent += (s, e) => selection = e.Selection;
            // Throwing from the handler makes an unexpected cancel fail the test out of the
            // command's Execute.
            overlay.CanceledEvent += (s, e) => throw new InvalidOperationException("canceled");
            choose();
            return selection;
        }

        [Fact]
        public void ScreenSelectionIsBuiltFromTheOverlaysMonitor()
        {
            var overlay = Overlay(showAppList: false);

            var selection = Select(overlay, () => overlay.ScreenSelectedCommand.Execute(null));

            // JObject's indexer gives C# null only for a missing property, so the last check means
            // a screen selection omits windowHandle altogether rather than sending it as null.
            var json = JObject.FromObject(selection);
            Assert.Equal("desktop", (string)json["contentShareType"]);
            Assert.Equal(@"\\.\DISPLAY2", (string)json["monitorId"]);
            Assert.Equal(2, (int)json["monitorNumber"]);
            Assert.Null(json["windowHandle"]);
        }

        [Fact]
        public void ApplicationAndWindowSelectionsAreBuiltFromTheSelectedItem()
        {
            var overlay = Overlay(showAppList: true);
            // Both windows belong to application 42 and sit on DISPLAY3, so the application's
            // monitor number comes out as 3 even though the overlay was built for display 2.
            var application = new ApplicationDescriptor { Id = 42, Title = "Editor", MainWindowTitle = "notes.txt", ApplicationIcon = new AppIcon("aWNvbg==") };
            application.AddWindow(new WindowDescriptor { Handle = 0x1234, Title = "notes.txt", ApplicationId = 42, ApplicationName = "Editor" }, @"\\.\DISPLAY3");
            application.AddWindow(new WindowDescriptor { Handle = 0x5678, Title = "todo.txt", ApplicationId = 42, ApplicationName = "Editor" }, @"\\.\DISPLAY3");
            application.MonitorId = @"\\.\DISPLAY3";
            var item = new ApplicationDescriptorViewModel(application);

            var appSelection = Select(overlay, () => overlay.ApplicationList.SelectedCommand.Execute(item));
            // A separate overlay carries the window choice, so its handlers don't mix with the
            // application choice's.
            var windowOverlay = Overlay(showAppList: true);
            var windowSelection = Select(windowOverlay, () => windowOverlay.ApplicationList.SelectedCommand.Execute(item.WindowList[1]));

            Assert.Equal(UIContentShareType.Application, appSelection.ShareType);
            Assert.Equal(42, appSelection.ApplicationId);
            Assert.Equal("Editor", appSelection.ApplicationName);
            Assert.Equal(3, appSelection.MonitorNumber);
            Assert.Equal("aWNvbg==", appSelection.Icon.Base64);
            // Choosing the application also opens its window list on the item.
            Assert.True(item.ShowWindowList);

            var json = JObject.FromObject(windowSelection);
            Assert.Equal("window", (string)json["contentShareType"]);
            Assert.Equal(0x5678UL, (ulong)json["windowHandle"]);
            Assert.Equal("todo.txt", (string)json["windowTitle"]);
            Assert.Equal("Editor", (string)json["appName"]);
        }

        [Fact]
        public void CancelIsReportedWithoutASelection()
        {
            var overlay = Overlay(showAppList: true);
            ContentShareCanceledEventArgs canceled = null;
            var selected = false;
            overlay.CanceledEvent += (s, e) => canceled = e;
            overlay.SelectedEvent += (s, e) => selected = true;

            // Cancel raises CanceledEvent with its args and no SelectedEvent.
            overlay.CancelCommand.Execute(null);

            Assert.NotNull(canceled);
            Assert.False(selected);
        }

        /// <summary>
        /// A selection made in the in-meeting content sharing view goes to the content sharing
        /// manager, which starts the share with the media client that the media module (042) in the
        /// same React context hands out; the engine stand-in refuses a second share while one runs.
        /// </summary>
        [Fact]
        public async Task ASelectedApplicationIsSharedThroughTheMediaModulesClient()
        {
            // This follows the collaboration tests' start-up order: register, initialize, init,
            // wait for the initialized event, connect, then wait for the connected state. WaitFor
            // drops events that don't match.
            var context = new ReactContext();
            var events = new BlockingCollection<string>();
            context.JavaScriptModuleInvoked += (s, e) => events.Add(string.Join(" ", e.Arguments));
            using (var media = new WelvoNorModule(context))
            {
                context.RegisterNativeModule(media);
                media.Initialize();
                void WaitFor(string text)
                {
                    string next;
                    do
                    {
                        Assert.True(events.TryTake(out next, TimeSpan.FromSeconds(10)), text);
                    }
                    while (!next.Contains(text));
                }

                media.Init(new JObject { ["userAgent"] = "AppUI-Tests", ["appVersion"] = "1.0" });
                WaitFor("seldanixInitialized");
                media.Connect(new JObject { ["meetingNumericId"] = "123456789" });
                WaitFor("\"newState\": \"Connected\"");

                // The manager is given the same context, through which it reaches the media
                // module's client.
                var manager = new ContentSharingManager(context, Unsafe.As<IApplicationManager>(new object()));
                var selection = new ContentShareSelection
                {
                    ShareType = UIContentShareType.Application,
                    MonitorId = @"\\.\DISPLAY1",
                    ApplicationId = Process.GetCurrentProcess().Id,
                    ApplicationName = "Editor",
                };

                // The first request resolves Selected with the very selection passed in. The
                // second, sent while the first share still runs, comes back as Exception with no
                // selection.
                var shared = await manager.StartPresentationRequest(selection);
                var again = await manager.StartPresentationRequest(selection);

                Assert.Equal(ContentShareSelectionResult.Selected, shared.Item1);
                Assert.Same(selection, shared.Item2);
                Assert.Equal(ContentShareSelectionResult.Exception, again.Item1);
                Assert.Null(again.Item2);
            }
        }
    }
}
