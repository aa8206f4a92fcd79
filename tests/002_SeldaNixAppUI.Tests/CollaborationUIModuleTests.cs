/*
 * Drives the collaboration UI module, its manager and the aggregators that turn manager events
 * into script events, all over one React context whose script calls are captured. Fixture builds
 * the context, an event queue, an event aggregator, the manager and the module. Tests that need
 * the media client call ConnectMedia first, which registers, initializes and connects the media
 * module and waits for each step's event. Next consumes the queue in order, so each test reads
 * events in the order they are sent. Promise-taking methods are awaited through Call, and the
 * promise is then checked for resolution, value or rejection code.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Prism.Events;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.Events;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.AppUI.Modules.Collaboration;
using WelvoNor.Modules;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The collaboration module (ContentSharingUINativeComponent, the fuller version): its methods go
    /// through the collaboration manager to the media client of the media module (042) in the same
    /// React context, and the manager's events reach script through the module's event aggregators.
    /// The selector, info bar and remote desktop controller view are WPF windows, which Mono has not;
    /// the weather person mode manager names WPF types, so no manager is given here (as a package
    /// without one).
    /// </summary>
    public class CollaborationUIModuleTests
    {
        /// <summary>
        /// One fixture per test; disposing it disposes the media module only when ConnectMedia
        /// created one, since media stays null otherwise.
        /// </summary>
        private sealed class Fixture : IDisposable
        {
            public readonly ReactContext Context = new ReactContext();
            /// <summary>
            /// Each script call becomes a pair: all its arguments joined with spaces, and the
            /// second argument when it is a JToken, else null. The joined text lets a name or a
            /// piece of the payload be matched as a substring. A JToken's ToString is indented
            /// JSON, which is why ConnectMedia can match "\"newState\": \"Connected\"" with a space
            /// after the colon.
            /// </summary>
            public readonly BlockingCollection<Tuple<string, JToken>> Events = new BlockingCollection<Tuple<string, JToken>>();
            public readonly EventAggregator EventAggregator = new EventAggregator();
            public readonly CollaborationManager Manager;
            public readonly CollaborationUIModule Module;
            private WelvoNorModule media;

            public Fixture()
            {
                // The handler is attached before the manager and module are built, so script calls
                // made while they are constructed are queued as well.
                Context.JavaScriptModuleInvoked += (s, e) =>
                    Events.Add(Tuple.Create(string.Join(" ", e.Arguments), e.Arguments.Length > 1 ? e.Arguments[1] as JToken : null));
                // The application manager interface names WPF types, which no class can implement
                // under Mono; these paths only hold it.
                Manager = new CollaborationManager(Context, Unsafe.As<IApplicationManager>(new object()), null, null, null);
                // The module gets the same context, manager and aggregator the tests use, so
                // calling the manager or publishing on EventAggregator reaches the module's
                // handlers.
                Module = new CollaborationUIModule(Context, Manager, EventAggregator);
            }

            /// <summary>Starts the media module's client and joins a meeting, as script does first.</summary>
            public void ConnectMedia()
            {
                // The media module is registered in the shared context, where the manager reaches
                // its client.
                media = new WelvoNorModule(Context);
                Context.RegisterNativeModule(media);
                media.Initialize();
                media.Init(new JObject { ["userAgent"] = "AppUI-Tests", ["appVersion"] = "1.0" });
                // Connect is sent only after the initialized event, and the method returns only
                // once the connected state is reported, so the tests' calls meet a connected
                // client.
                Next("seldanixInitialized");
                media.Connect(new JObject { ["meetingNumericId"] = "123456789" });
                Next("\"newState\": \"Connected\"");
            }

            /// <summary>The next script event whose name or payload holds <paramref name="text"/>.</summary>
            public Tuple<string, JToken> Next(string text)
            {
                // Takes events one by one, each wait bounded at ten seconds. Events that don't
                // contain the text are dropped from the queue for good, so a later Next can't see
                // them. A timeout fails the assertion with the text as its message.
                Tuple<string, JToken> next;
                do
                {
                    Assert.True(Events.TryTake(out next, TimeSpan.FromSeconds(10)), text);
                }
                while (!next.Item1.Contains(text));
                return next;
            }

            public void Dispose() => media?.Dispose();
        }

        /// <summary>
        /// Hands a fresh promise to the module method and waits until the method resolves or
        /// rejects it. There is no timeout, so a method that never settles its promise leaves the
        /// test waiting. The promise itself is returned for IsResolved, Value and Code checks.
        /// </summary>
        private static async Task<Promise> Call(Action<IPromise> method)
        {
            var promise = new Promise();
            method(promise);
            await promise.Task;
            return promise;
        }

        [Fact]
        public async Task AudioShareStartsAndStopsWithTheMediaModulesClient()
        {
            using (var f = new Fixture())
            {
                f.ConnectMedia();

                // Start, with true as its argument, and stop go one after the other to the
                // connected client. Each promise must resolve, and a rejected one's text becomes
                // the assertion message.
                var started = await Call(p => f.Module.startAudioShare(true, p));
                var stopped = await Call(p => f.Module.stopAudioShare(p));

                Assert.True(started.IsResolved, started.ToString());
                Assert.True(stopped.IsResolved, stopped.ToString());
            }
        }

        [Fact]
        public async Task TheRemoteControlSessionIsEndedThroughTheMediaClient()
        {
            using (var f = new Fixture())
            {
                f.ConnectMedia();

                // The remote desktop manager is read from the manager's media client, which exists
                // only after ConnectMedia. After the stop it must not hold the controller role and
                // its state must be Idle.
                var rdc = f.Manager.MediaClient.CollaborationManager.RdcManager;

                var stopped = await Call(p => f.Module.stopRdcControlleeSession(p));

                Assert.True(stopped.IsResolved, stopped.ToString());
                Assert.False(rdc.IsController);
                Assert.Equal(SeldaNix.MediaClient.DTOs.Rdc.RdcSessionState.Idle, rdc.State);
            }
        }

        [Fact]
        public async Task AnAnnotationSessionStartsWithTheWhiteboardToShareAndStopsThroughTheInfobar()
        {
            using (var f = new Fixture())
            {
                // No media connection is made here. Starting the annotation session resolves with
                // a whiteboard share type, sets the manager's computer sound flag from
                // canShareAudio, and sends an infobar message naming annotationStarted with the
                // toolbar source.
                var started = await Call(p => f.Module.startWhiteboardSession(
                    new JObject { ["target"] = "Annotation", ["source"] = "toolbar", ["canShareAudio"] = true }, p));
                var startedEvent = f.Next("infobarMessageSent").Item2;
                // Stopping takes no promise. Its infobar message carries stopWhiteboarding with
                // the target in upper case, ANNOTATION, although the start request spelled it
                // Annotation, and the manager's drawing mode is null afterwards.
                f.Module.stopWhiteboardSession();
                var stoppedEvent = f.Next("infobarMessageSent").Item2;

                Assert.True(started.IsResolved, started.ToString());
                Assert.Equal("whiteboard", (string)((JObject)started.Value)["contentShareType"]);
                Assert.True(f.Manager.CanShareAudio);
                Assert.Equal("annotationStarted", (string)startedEvent["messagePayload"]["requestAction"]);
                Assert.Equal("toolbar", (string)startedEvent["messagePayload"]["requestPayload"]["source"]);
                Assert.Equal("stopWhiteboarding", (string)stoppedEvent["messagePayload"]["requestAction"]);
                Assert.Equal("ANNOTATION", (string)stoppedEvent["messagePayload"]["requestPayload"]["target"]);
                Assert.Null(f.Manager.CurrentDrawingMode);
            }
        }

        [Fact]
        public async Task AudioPermissionAndVideoStateReachTheManager()
        {
            using (var f = new Fixture())
            {
                bool? canShareAudio = null;
                // canShareAudio stays null unless the event fires, so Assert.True on the bool?
                // fails both when the event is missing and when it carries false.
                f.Manager.CanShareAudioEvent += (s, e) => canShareAudio = e.ShareComputerSound;

                var audio = await Call(p => f.Module.updateCanShareAudio(true, p));
                // Both muted and disabled are set to true so each flag can be checked on the
                // manager's VideoFlowState.
                var video = await Call(p => f.Module.updateVideoState(new JObject { ["videoMuted"] = true, ["videoDisabled"] = true }, p));

                Assert.True(audio.IsResolved && video.IsResolved);
                Assert.True(f.Manager.CanShareAudio);
                Assert.True(canShareAudio);
                Assert.True(f.Manager.VideoFlowState.VideoMuted);
                Assert.True(f.Manager.VideoFlowState.VideoDisabled);
            }
        }

        [Fact]
        public void PauseAndResumeChangeTheSharingStatus()
        {
            using (var f = new Fixture())
            {
                var statuses = new ConcurrentQueue<UiContentShareStatus>();
                // The handler records every status change in order; pause then resume must give
                // exactly Paused and then Active, nothing more.
                f.Manager.ContentShareStatusChanged += (s, e) => statuses.Enqueue(e.ContentShareStatus);

                f.Module.pauseScreenShareUiUpdate();
                f.Module.resumeScreenShareUiUpdate();

                Assert.Equal(new[] { UiContentShareStatus.Paused, UiContentShareStatus.Active }, statuses.ToArray());
            }
        }

        [Fact]
        public void ADragIntoTheWindowAsksScriptForItsDropToShareState()
        {
            using (var f = new Fixture())
            {
                // Publishing the request with no payload on the module's aggregator must produce a
                // script event whose joined text starts with its name.
                f.EventAggregator.GetEvent<DropToShareStateRequest>().Publish();

                Assert.StartsWith("dropToShareRequestState", f.Next("dropToShareRequestState").Item1);
            }
        }

        /// <summary>
        /// What the content sharing panel and selector report to the manager (computer sound, the
        /// audio driver installation, a video clip request, a new shared item) reaches script.
        /// </summary>
        [Fact]
        public void PanelChoicesReachScriptThroughTheAggregators()
        {
            using (var f = new Fixture())
            {
                // The four manager calls must each send their script event in this order. Next
                // drops anything it skips, so an event sent out of order would make a later Next
                // time out.
                f.Manager.OnShareComputerSoundSelected();
                var sound = f.Next("shareComputerSoundChanged").Item2;
                f.Manager.OnAudioInstallationCanceled();
                var install = f.Next("audioDriverInstallation").Item2;
                f.Manager.OnShareVideoClipRequestedSelected();
                f.Next("shareVideoClipRequested");
                // A window selection with handle 0x42, which is 66. The script payload names the
                // type in lower case, "window", and the manager keeps the handle in its Selection.
                f.Manager.OnSharingInfoChanged(new ContentShareSelection { ShareType = UIContentShareType.Window, WindowHandle = 0x42, WindowTitle = "notes.txt" });
                var info = f.Next("updateSharingInfo").Item2;

                Assert.True((bool)sound["shareComputerSound"]);
                Assert.Equal("canceled", (string)install["result"]);
                Assert.Equal("window", (string)info["messagePayload"]["requestPayload"]["result"]["contentShareType"]);
                Assert.Equal(0x42UL, f.Manager.Selection.WindowHandle);
            }
        }

        /// <summary>
        /// A suspended module disposes its aggregators before it stops the manager (whose windows
        /// need WPF): a disposed aggregator forwards nothing more.
        /// </summary>
        [Fact]
        public void DisposedAggregatorsForwardNoMoreEvents()
        {
            // No fixture or module here: the three aggregators are built directly over a fresh
            // context and manager. They are disposed before the manager raises the events they
            // forward, so the counter, which counts every script call, must stay at zero.
            var context = new ReactContext();
            var events = 0;
            context.JavaScriptModuleInvoked += (s, e) => events++;
            var manager = new CollaborationManager(context, Unsafe.As<IApplicationManager>(new object()), null, null, null);
            var aggregators = new IDisposable[]
            {
                new ShareComputerAudioEventAggregator(context, manager),
                new VssEventAggregator(context, manager),
                new InfobarEventAggregator(context, manager),
            };

            foreach (var aggregator in aggregators)
            {
                aggregator.Dispose();
            }

            manager.OnShareComputerSoundSelected();
            manager.OnShareVideoClipRequestedSelected();
            manager.OnSharingInfoChanged(new ContentShareSelection());

            Assert.Equal(0, events);
        }

        [Fact]
        public async Task NotificationsWithoutANameAndClosingThemAreRejected()
        {
            using (var f = new Fixture())
            {
                // A notification request given an empty object is rejected with code "failed", and
                // a close request with code "canceled". Both promises settle, so Call returns
                // instead of waiting.
                var show = await Call(p => f.Module.showNotification(new JObject(), p));
                var close = await Call(p => f.Module.closeNotification(p));

                Assert.Equal("failed", show.Code);
                Assert.Equal("canceled", close.Code);
            }
        }

        [Fact]
        public void StoppingAWhiteboardThatIsNotRunningTellsNoOne()
        {
            using (var f = new Fixture())
            {
                // With no session running, the stop sends nothing. The queue is checked at once,
                // so only script calls made during the call itself would count.
                f.Module.stopWhiteboardSession();

                Assert.Empty(f.Events);
            }
        }

        [Fact]
        public void UnreadableSettingsFailOrGiveDefaults()
        {
            // The controller view parsers throw InvalidOperationException on a smartSizing value
            // that is not a boolean, whether it is a string or an array. A null object still
            // yields settings, with a null HeaderText. The generic ParseSettings instead leaves an
            // unreadable boolean at its default, false.
            Assert.Throws<InvalidOperationException>(() => SerializationHelpers.ParseShowControllerViewSettings(new JObject { ["smartSizing"] = "maybe" }));
            Assert.Throws<InvalidOperationException>(() => SerializationHelpers.ParseUpdateControllerViewSettings(new JObject { ["smartSizing"] = new JArray() }));
            Assert.Null(SerializationHelpers.ParseShowControllerViewSettings(null).HeaderText);
            Assert.False(SerializationHelpers.ParseSettings<VideoFlowStateDto>(new JObject { ["videoMuted"] = "maybe" }).VideoMuted);
        }
    }
}
