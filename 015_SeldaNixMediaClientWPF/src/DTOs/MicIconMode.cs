/*
 * Lists microphone icon states; None is zero, so it is the default value.
 */
namespace SeldaNix.MediaClient.WPF.DTOs
{
    public enum MicIconMode
    {
        None,
        Unmuted,
        Muted,
        ModeratorMuted
    }
}
