/*
 * Lists the settable property keys, with None as zero and the default.
 */
namespace SeldaNix.MediaClient.DTOs
{
    public enum PropertyKey
    {
        None,
        EnableAudioDebugging,
        VideoCaptureSetResolution,
    }
}
