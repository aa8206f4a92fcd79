/*
 * Tests the annotation UI module, its window manager and the window's view model without opening a
 * window. Host builds a ReactInstanceManager from a package that hands the module to the context,
 * so calls go through Invoke by module and method name as script would make them. Where an
 * IApplicationManager is required, a plain object is reinterpreted with Unsafe.As. The manager's
 * events are fired through reflection on their private backing fields, and each emitted script
 * event is captured from the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs.Annotation;
using SeldaNix.AppUI.DTOs.TeleHealth;
using SeldaNix.AppUI.Events.Annotation;
using SeldaNix.AppUI.Events.TeleHealth;
using SeldaNix.AppUI.Exceptions.Annotation;
using SeldaNix.AppUI.Managers.Annotation;
using SeldaNix.AppUI.Modules.Annotation;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.ReactExtensions.Abstract;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The annotation module, its window manager and the window's view model. The window itself,
    /// and the manager's work on the application's dispatcher, need WPF, which Mono has not.
    /// </summary>
    public class AnnotationTests
    {
        /// <summary>Hands the annotation module to the host, as the application's package does.</summary>
        private sealed class AnnotationPackage : ReactNativePackageEx
        {
            protected override IReadOnlyList<INativeModule> CreateNativeModules() => new INativeModule[]
            {
                // The application manager names WPF types, which no class can implement under Mono;
                // these paths never reach its dispatcher.
                new AnnotationUIModule(Context, Unsafe.As<IApplicationManager>(new object()))
            };
        }

        private static ReactInstanceManager Host()
        {
            // Returns the host with its context already created, so tests can read
            // CurrentReactContext and its NativeModules at once.
            var host = new ReactInstanceManager(new[] { new AnnotationPackage() });
            host.CreateReactContext();
            return host;
        }

        [Fact]
        public async Task CloseWithNoWindowOpenResolvesAnEmptyObject()
        {
            // Closing with no window open resolves with an empty JObject rather than rejecting.
            var promise = Host().Invoke("AnnotationUINativeComponent", "close", new JArray());

            var value = await promise.Task.TimeoutAfter();

            Assert.True(promise.IsResolved);
            Assert.Empty((JObject)value);
        }

        [Fact]
        public void OpenSettingsAsScriptSendsThemGiveTheWindowItsCaptionTaskbarButtonAndPage()
        {
            // Built from JSON the way script sends it, so the property names annotationState,
            // location, annotationWindowSettings, title and showInTaskbar are checked along with
            // the mapping.
            var settings = new JObject
            {
                ["annotationState"] = new JObject { ["location"] = "slides.html" },
                ["annotationWindowSettings"] = new JObject { ["title"] = "Slides", ["showInTaskbar"] = true },
            }.ToObject<ShowAnnotationSettings>();

            var viewModel = new AnnotationViewModel(settings);
            var defaults = new AnnotationViewModel(new ShowAnnotationSettings());

            Assert.Equal("Slides", viewModel.Title);
            Assert.True(viewModel.ShowInTaskbar);
            // ShowActivated is false though the settings never mention it.
            Assert.False(viewModel.ShowActivated);
            Assert.Equal("slides.html", viewModel.Source);
            // Default settings give an empty title and no page.
            Assert.Equal(string.Empty, defaults.Title);
            Assert.Null(defaults.Source);
        }

        [Fact]
        public async Task UpdatedStateSetsThePageAndAStateWithoutLocationShowsABlankPage()
        {
            var viewModel = new AnnotationViewModel(new ShowAnnotationSettings());

            await viewModel.UpdateStateAsync(new AnnotationState("notes.html"));
            Assert.Equal("notes.html", viewModel.Source);

            // A state with a null location makes the view model show about:blank.
            await viewModel.UpdateStateAsync(new AnnotationState(null));
            Assert.Equal("about:blank", viewModel.Source);
        }

        [Fact]
        public void TheManagerRejectsAMissingStateOrMissingWindowSettingsAsInvalidData()
        {
            var manager = new AnnotationWindowManager(Unsafe.As<IApplicationManager>(new object()));

            // GetResult rethrows the original exception rather than an AggregateException, so
            // Assert.Throws sees the annotation exception type.
            Assert.Throws<AnnotationInvalidDataException>(() => manager.UpdateStateAsync(null).GetAwaiter().GetResult());
            Assert.Throws<AnnotationInvalidDataException>(() => manager.UpdateWindowSettings(null));
        }

        [Fact]
        public async Task ClosingTheWindowAsksToStopSharingIt()
        {
            var viewModel = new AnnotationViewModel(new ShowAnnotationSettings());
            var commands = new TaskCompletionSource<ContentShareCommandEventArgs>();
            viewModel.ContentShareCommandEvent += (s, e) => commands.TrySetResult(e);

            // Executing ClosingCommand must raise ContentShareCommandEvent with Stop; TrySetResult
            // keeps a second raise from throwing.
            viewModel.ClosingCommand.Execute(null);

            Assert.Equal(ContentShareCommandType.Stop, (await commands.Task.TimeoutAfter()).ContentShareCommandType);
        }

        [Fact]
        public void TheManagersEventsReachScriptUntilTheModuleIsDestroyed()
        {
            var host = Host();
            var emitted = new List<object[]>();
            host.CurrentReactContext.JavaScriptModuleInvoked += (s, e) => emitted.Add(e.Arguments);
            var module = host.CurrentReactContext.NativeModules.OfType<AnnotationUIModule>().Single();
            // The module makes its window manager, and hooks its events, on first use.
            var manager = (AnnotationWindowManager)typeof(AnnotationUIModule)
                .GetProperty("AnnotationWindowManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
            // One state object is shared by the opened and closed arguments, and the asserts below
            // compare the very instances that were raised.
            var state = new AnnotationWindowState { AnnotationState = new AnnotationState("slides.html") };
            var opened = new AnnotationOpenedEventArgs { State = state };
            var closed = new AnnotationClosedEventArgs { State = state };
            var stop = new ContentShareCommandEventArgs { ContentShareCommandType = ContentShareCommandType.Stop };

            Raise(manager, nameof(manager.OpenedEvent), opened);
            Raise(manager, nameof(manager.ContentShareCommandEvent), stop);
            Raise(manager, nameof(manager.ClosedEvent), closed);
            // Destroying the host must unhook the module from the manager and dispose the manager,
            // so the last raise emits nothing.
            host.OnDestroy();
            Raise(manager, nameof(manager.OpenedEvent), opened);

            // Exactly three events in order, each with the raised argument object passed through
            // unchanged.
            Assert.Equal(new[] { "annotationUI_Opened", "annotationUI_ContentShareCommandEvent", "annotationUI_Closed" }, emitted.Select(a => (string)a[0]));
            Assert.Equal(new object[] { opened, stop, closed }, emitted.Select(a => a[1]));
            Assert.True(manager.IsDisposed);
        }

        /// <summary>Raises one of the manager's events, as it does when its window opens, closes or asks to share.</summary>
        private static void Raise(AnnotationWindowManager manager, string eventName, EventArgs args)
        {
            // An event declared without accessors is backed by a private field of the same name
            // holding the multicast delegate, which is null when nobody has subscribed.
            var handlers = (Delegate)typeof(AnnotationWindowManager).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
            handlers?.DynamicInvoke(manager, args);
        }
    }
}
