using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Bridge;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.Events.Widget;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Modules.Widget;
using SeldaNix.AppUI.ViewModels.Widget;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.ReactExtensions;
using SeldaNix.ReactExtensions.Abstract;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The widget: what the widget window manager hands its view model (tool bar settings, live
    /// reactions, meeting state) is what the widget shows and reports, and the module rejects
    /// settings it cannot read before any window is made. Showing and closing the window itself needs
    /// WPF, which Mono has not.
    /// </summary>
    public class WidgetTests
    {
        /// <summary>Hands the widget module to the host, as the application's package does.</summary>
        private sealed class WidgetPackage : ReactNativePackageEx
        {
            protected override IReadOnlyList<INativeModule> CreateNativeModules() => new INativeModule[]
            {
                // These interfaces name WPF types, which no class can implement under Mono; the
                // rejected show never reaches them.
                new WidgetUIModule(Context, Unsafe.As<IApplicationManager>(new object()), Unsafe.As<IWindowManager>(new object()),
                                   Unsafe.As<IMediaClientLocator>(new object()), Unsafe.As<IWeatherPersonModeManager>(new object()))
            };
        }

        [Fact]
        public void ToolBarLiveReactionsAndMeetingUpdatesReachTheWidget()
        {
            var settings = JsonConvert.DeserializeObject<ShowWidgetSettings>(
                "{ \"viewMode\": \"PictureInPicture\", \"initialMeetingInfo\": { \"isOutgoingAudioMuted\": true } }");
            var widget = new WidgetViewModel(null, null, null, settings.DeepCopy());
            var audioMute = new List<bool>();
            widget.AudioMuteEvent += (s, e) => audioMute.Add(e.IsMuted);

            widget.UpdateWidgetToolBarAsync(new ShowWidgetSettings { ViewMode = WidgetViewMode.VerticallyStacked, ShowSignalStrengthIndicators = true }).Wait();
            widget.UpdateLiveReactionsAsync(JsonConvert.DeserializeObject<LiveReactionCollection>("[ { \"reaction\": \"clap\", \"count\": 3 } ]")).Wait();
            widget.AudioMuteCommand.Execute(null);
            widget.UpdateDataAsync(new MeetingInfo { VideoMode = WidgetRemoteVideoMode.Sequin, VideoLayoutMode = WidgetRemoteVideoLayoutMode.VideoConstantPresence }).Wait();
            widget.AudioMuteCommand.Execute(null);

            Assert.Equal(WidgetViewMode.VerticallyStacked, widget.ViewMode);
            Assert.True(widget.ShowSignalStrengthIndicators);
            var reaction = Assert.Single(widget.LiveReactions.Reactions);
            Assert.Equal(LiveReactionType.Clap, reaction.Reaction);
            Assert.Equal(3, reaction.Count);
            Assert.Equal(WidgetRemoteVideoMode.Sequin, widget.RemoteVideoMode);
            Assert.Equal(WidgetRemoteVideoLayoutMode.VideoConstantPresence, widget.RemoteVideoLayoutMode);
            // The mute button asks for the opposite of the meeting's state: unmute while the initial
            // meeting is muted, mute once the update reports it unmuted.
            Assert.Equal(new[] { false, true }, audioMute);
        }

        [Fact]
        public void UnreadableShowSettingsAreRejected()
        {
            var host = new ReactInstanceManager(new[] { new WidgetPackage() });
            host.CreateReactContext();

            var promise = host.Invoke("WidgetUINativeComponent", "showWidget", new JArray(new JObject { ["viewMode"] = "sideways" }));

            Assert.True(promise.IsRejected);
            Assert.Equal(ReactModuleError.ReactModuleCode.WIDGET_DATA_INVALID.ToString(), promise.Code);
        }
    }
}
