/*
 * Tracks playback state of a video share session; Idle is zero and the default.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum VideoShareSessionState
    {
        Idle,
        Playing,
        Stopped,
        Paused,
    }
}
