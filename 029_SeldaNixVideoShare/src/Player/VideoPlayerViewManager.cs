/*
 * React Native view manager registered as VideoPlayer. Each created view comes from a new
 * Controller, built with the injected locator and session manager, and that controller is kept in
 * a list. The config and hardMuted props look up the controller for their view in that list.
 * Config arrives as JSON and is converted to PlayerConfig before it is passed on. When React drops
 * a view, the list disposes that view's controller.
 */
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.VideoShare.Player.Controls;
using SeldaNix.VideoShare.Player.DTOs;
using Newtonsoft.Json.Linq;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using System.Collections.Generic;

namespace SeldaNix.VideoShare.Player
{
    /// <summary>
    /// React view manager of the video share player: one <see cref="Controller"/> per view.
    /// </summary>
    internal sealed class VideoPlayerViewManager : SimpleViewManager<PlayerControl>
    {
        private readonly IMediaClientLocator mediaClientLocator;
        private readonly IActiveSessionManager activeSessionManager;
        /// <summary>
        /// One entry per created view; every prop setter and the drop call search this list by
        /// view.
        /// </summary>
        private readonly List<Controller> controllers = new List<Controller>();

        internal VideoPlayerViewManager(IMediaClientLocator mediaClientLocator, IActiveSessionManager activeSessionManager)
        {
            this.mediaClientLocator = mediaClientLocator;
            this.activeSessionManager = activeSessionManager;
        }

        /// <inheritdoc />
        public override string Name => "VideoPlayer";

        /// <summary>
        /// Sets the player configuration (mode, video files, content id).
        /// </summary>
        [ReactProp("config")]
        public void SetConfig(PlayerControl view, JObject config)
        {
            // The null-conditional call skips a view with no controller; a null config is passed
            // on as null.
            controllers.GetController(view)?.SetConfig(config?.ToObject<PlayerConfig>());
        }

        /// <summary>
        /// Sets whether the user muted the video.
        /// </summary>
        [ReactProp("hardMuted")]
        public void SetHardMuted(PlayerControl view, bool isMuted)
        {
            controllers.GetController(view)?.SetHardMuted(isMuted);
        }

        /// <inheritdoc />
        public override void OnDropViewInstance(ThemedReactContext reactContext, PlayerControl view)
        {
            controllers.DisposeController(view);
        }

        /// <inheritdoc />
        protected override PlayerControl CreateViewInstance(ThemedReactContext reactContext)
        {
            // A fresh controller for every view, and the PlayerControl returned here is the key
            // that later props and the drop use.
            return controllers.AddAndGetView(new Controller(mediaClientLocator, activeSessionManager));
        }
    }
}
