/*
 * Drives the presenter's player. Its constructor builds playback, and when the local player opens
 * a file, the video's length is handed to the signaler. It then follows the session's play, pause
 * and close signals. Signals whose sender is the Synchronizer itself come from its Sync position
 * correction and are dropped, so the presenter's own position stays the reference. Handler
 * failures are logged instead of being thrown back into the event source.
 */
using SeldaNix.Logging;
using SeldaNix.VideoShare.Player.Controls;
using SeldaNix.VideoShare.Player.DTOs;
using SeldaNix.VideoShare.Player.Events;
using System;

namespace SeldaNix.VideoShare.Player.ControllerImpl
{
    /// <summary>
    /// Presenter-side controller. The presenter's play and pause reach the session and come back
    /// as its signals; the presenter's own position is the reference, so position corrections from
    /// the <see cref="Synchronizer"/> are not applied.
    /// </summary>
    internal class PresenterController : ControllerBase
    {
        #region Methods and Constructors

        internal PresenterController(PropertiesManager properties, PlayerControl player)
            : base(properties, player)
        {
            // Assigned before ConstructPlayback subscribes the handlers, so any handler that runs
            // can log.
            logger = new LazyLogger<PresenterController>("VSS:Player:PresenterController");

            ConstructPlayback();
            logger.Info("Created");
        }

        #endregion      // END of METHODS AND CONSTRUCTORS

        #region Properties

        protected override PlayerMode Mode { get { return PlayerMode.Presenter; } }
        #endregion      // END of PROPERTIES SECTION

        #region Player Events Handling
        protected override void Player_StartedImpl(object sender, PlayEventArgs e)
        {
            // The player reports the opened media's natural duration, or zero when it has none.
            // The signaler attaches this value to every PlayEventArgs it raises afterwards.
            signaler.Duration = e.Duration;
        }

        protected override void Player_StoppedImpl(object sender, StoppedEventArgs e)
        {
            // Controller informed of change. NOP.
        }
        #endregion

        #region Signaler Events Handling
        protected override void Signaler_PlayChangedImpl(object sender, PlayEventArgs e)
        {
            try
            {
                // Sync raises PlayChanged with the synchronizer as sender, while session commands
                // arrive with the session manager as sender, so only session commands pass.
                if (sender is Synchronizer)
                {
                    return;
                }

                // A status other than Playing or Paused leaves both Status and the player
                // unchanged.
                if (e.Status == PlayStatus.Playing)
                {
                    // Status is set before playing so the bandwidth watch starts together with
                    // playback.
                    Status = PlayStatus.Playing;
                    player.Play(e.CurrentPosition);
                }
                else if (e.Status == PlayStatus.Paused)
                {
                    // Paused stops the bandwidth watch through the Status setter.
                    Status = PlayStatus.Paused;
                    player.Pause(e.CurrentPosition);
                }
            }
            catch (Exception ex)
            {
                logger.Error(String.Format("Operation has failed: {0}", ex));
            }
        }

        protected override void Signaler_StartedImpl(object sender, PlayEventArgs e)
        {
            // Controller informed of change.  NOP.
        }

        protected override void Signaler_StoppedImpl(object sender, EventArgs e)
        {
            try
            {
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
