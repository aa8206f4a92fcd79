/*
 * Runs the local player in watcher mode, where it follows playback commands from the signaler
 * instead of issuing them. When the local player starts, the controller gives the signaler the
 * video duration and asks it to sync. Later play, pause and stop signals then move the local
 * player. The logger, signaler, player and Status members come from ControllerBase.
 */
using SeldaNix.Logging;
using SeldaNix.VideoShare.Player.Controls;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using System;

namespace SeldaNix.VideoShare.Player.ControllerImpl
{
    internal class WatcherController : ControllerBase
    {
        #region Methods and Constructors

        internal WatcherController(PropertiesManager properties, PlayerControl player)
            : base(properties, player)
        {
            logger = new LazyLogger<WatcherController>("VSS:Player:WatcherController");

            ConstructPlayback();
            logger.Info("Created");
        }

        #endregion      // END of METHODS AND CONSTRUCTORS

        #region Properties

        protected override PlayerMode Mode { get { return PlayerMode.Watcher; } }
        #endregion      // END of PROPERTIES SECTION

        #region Player Events Handling
        protected override void Player_StartedImpl(object sender, PlayEventArgs e)
        {
            // The duration is stored on the signaler before Sync is called.
            signaler.Duration = e.Duration;
            signaler.Sync();
        }

        #endregion

        #region Signaler Events Handling
        protected override void Signaler_PlayChangedImpl(object sender, PlayEventArgs e)
        {
            try
            {
                logger.Trace("[WATCHER] SYNCHRONIZER EVENT: PLAY_CHANGED handling");

                if (e.Status == PlayStatus.Playing)
                {
                    // A Playing signal from the Synchronizer only corrects the position of video
                    // that is already playing, so Status is left as it is. Any other sender starts
                    // playback at the given position and sets Status to Playing.
                    if (sender is Synchronizer)
                    {
                        player.AdjustVideo(e.CurrentPosition);
                    }
                    else
                    {
                        Status = PlayStatus.Playing;
                        player.Play(e.CurrentPosition);
                    }
                }
                else if (e.Status == PlayStatus.Paused)
                {
                    // Any status other than Playing or Paused is ignored.
                    Status = PlayStatus.Paused;
                    player.Pause(e.CurrentPosition);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed command does not escape
                // the event handler.
                logger.Error(String.Format("Operation has failed: {0}", ex));
            }
        }

        protected override void Signaler_StartedImpl(object sender, PlayEventArgs e)
        {
            // Controller informed of change.  NOP.
        }

        protected override void Player_StoppedImpl(object sender, StoppedEventArgs e)
        {
            // Controller informed of change. NOP.
        }

        protected override void Signaler_StoppedImpl(object sender, EventArgs e)
        {
            try
            {
                logger.Trace("SIGNALLER EVENT: PLAY_STOPPED");

                // The stop comes from the signaler, and the local player is stopped to match it.
                player.Stop();
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Operation has failed: {0}", ex));
            }
        }
        #endregion
    }
}
