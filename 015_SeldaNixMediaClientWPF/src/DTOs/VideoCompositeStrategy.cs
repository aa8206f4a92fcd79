/*
 * Lists the video compositing choices; Default is zero, which is also the enum's default value.
 */
namespace SeldaNix.MediaClient.WPF.DTOs
{
    public enum VideoCompositeStrategy
    {
        Default,
        CompositionTarget,
        DispatcherInvoke
    }
}
