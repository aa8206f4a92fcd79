/*
 * Internal enums for playback status, player control state, screen, presenter or watcher mode, and
 * pending UI play or pause requests.
 */
namespace SeldaNix.VideoShare.Player.DTOs
{
    internal enum PlayStatus
    {
        Idle,
        Playing,
        Stopped,
        Paused,
    }

    internal enum PlayerControlState
    {
        NotReady = 0,
        NewUriRequested = NotReady + 0x01,
        BandwithChanged = 0x10,
        VideoOpened = 0x100,
        /// <summary>
        /// This evaluates to 0x1101, which contains the VideoOpened bit 0x100, and Paused evaluates
        /// to 0x10101, which contains it too.
        /// </summary>
        Playing = VideoOpened + 0x1001,
        Paused = VideoOpened + 0x10001,
        VideoEnded = 0x100000,
        /// <summary>
        /// This evaluates to 0x100100, which contains the VideoEnded bit.
        /// </summary>
        ReplayVideo = VideoEnded + 0x100,
    }

    internal enum PlayerScreen
    {
        Undefined,
        Loading,
        Preview,
        PlayRequested,
        Main,
        Replay,
    }

    internal enum PlayerMode
    {
        Presenter, //presenter
        Watcher, //watcher
        Undefined, //undecided or don't know
    }

    internal enum UiPlayerStateRequest
    {
        None,
        PlayRequested,
        PauseRequested
    }
}
