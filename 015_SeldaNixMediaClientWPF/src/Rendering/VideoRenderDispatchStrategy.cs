/*
 * Names the two strategy kinds that IVideoRenderDispatchStrategy reports through DispatchStrategy.
 */
namespace SeldaNix.MediaClient.WPF.Rendering
{
    public enum VideoRenderDispatchStrategy
    {
        CompositionTarget,
        DispatcherInvoke
    }
}
