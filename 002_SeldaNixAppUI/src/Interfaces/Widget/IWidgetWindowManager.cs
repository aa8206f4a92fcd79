using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.Events.Widget;
using System;
using System.Threading.Tasks;

namespace SeldaNix.AppUI.Interfaces.Widget
{
    /// <summary>
    /// Interface that exposes capabilities of the App Widget window.
    /// </summary>
    public interface IWidgetWindowManager : IDisposable
    {
        /// <summary>
        /// Raised on widget opened.
        /// </summary>
        event EventHandler<WidgetOpenedEventArgs> WidgetOpenedEvent;

        /// <summary>
        /// Raised on widget closed.
        /// </summary>
        event EventHandler<WidgetClosedEventArgs> WidgetClosedEvent;

        /// <summary>
        /// Raised on widget layout change.
        /// </summary>
        event EventHandler<WidgetLayoutChangedEventArgs> WidgetLayoutChangedEvent;

        /// <summary>
        /// Raised on widget client audio mute change.
        /// </summary>
        event EventHandler<WidgetAudioMuteEventArgs> AudioMuteEvent;

        /// <summary>
        /// Raised on connect/disconnect audio.
        /// </summary>
        event EventHandler ConnectAudioEvent;

        /// <summary>
        /// Raised on widget audio video mute change.
        /// </summary>
        event EventHandler<WidgetVideoMuteEventArgs> VideoMuteEvent;

        /// <summary>
        /// Raised on widget client stop presentation.
        /// </summary>
        event EventHandler<WidgetStopPresentationEventArgs> StopPresentationEvent;

        /// <summary>
        /// Raised on widget show stats event.
        /// </summary>
        event EventHandler ShowLocalStatsEvent;

        /// <summary>
        /// Returns whether the manager is disposed or not.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Returns whether the widget is opening or not.
        /// </summary>
        bool IsWidgetOpening { get; }

        /// <summary>
        /// Returns whether the widget is open or not.
        /// </summary>
        bool IsWidgetOpen { get; }

        /// <summary>
        /// Returns whether the widget is closing or not.
        /// </summary>
        bool IsWidgetClosing { get; }

        /// <summary>
        /// Returns the ShowWidget DTO.
        /// </summary>
        ShowWidgetSettings ShowSettings { get; }

        /// <summary>
        /// Widget info.
        /// </summary>
        WidgetInfo WidgetInfo { get; }

        /// <summary>
        /// Returns the last widget info which was present just before the
        /// WidgetInfo was set to null.
        /// </summary>
        WidgetInfo LastWidgetInfo { get; }

        /// <summary>
        /// Remote layout details.
        /// </summary>
        WidgetRemoteLayoutDetails RemoteLayoutDetails { get; }

        /// <summary>
        /// Any object user wishes to associate with this manager.
        /// </summary>
        object UserData { get; set; }

        /// <summary>
        /// Ask UI to display the Widget.
        /// </summary>
        /// <param name="settings">Widget info and view settings.</param>
        /// <returns>Awaitable widget info.</returns>
        Task<WidgetInfo> ShowAsync(ShowWidgetSettings settings);

        /// <summary>
        /// Update the meeting info.
        /// </summary>
        /// <param name="info">Meeting info.</param>
        Task UpdateAsync(MeetingInfo info);

        /// <summary>
        /// Close the widget.
        /// </summary>
        /// <returns>Awaitable widget info.</returns>
        Task<WidgetInfo> CloseAsync();

        /// <summary>
        /// Ask UI to return the Widget latest info.
        /// </summary>
        /// <returns>Awaitable widget info.</returns>
        Task<WidgetInfo> GetWidgetInfoAsync();

        /// <summary>
        /// Ask UI to bring widget window to front.
        /// </summary>
        Task BringToFrontAsync();

        /// <summary>
        /// Ask UI to update widget toolbar.
        /// </summary>
        /// <param name="settings">Show widget settings.</param>
        Task UpdateWidgetToolBarAsync(ShowWidgetSettings settings);

        /// <summary>
        /// Ask UI to update the widget's closed captioning.
        /// </summary>
        /// <param name="info">Closed Captioning Info</param>
        Task UpdateClosedCaptioningAsync(ClosedCaptioningInfo info);

        /// <summary>
        /// Update the live reactions settings
        /// </summary>
        /// <param name="settings">Live reactions setting</param>
        Task UpdateLiveReactionsSettingsAsync(LiveReactionSettings settings);

        /// <summary>
        /// Update the live reaction collections.
        /// </summary>
        /// <param name="liveReactionCollection">Live reaction collection.</param>
        Task UpdateLiveReactionsAsync(LiveReactionCollection liveReactionCollection);
    }
}
