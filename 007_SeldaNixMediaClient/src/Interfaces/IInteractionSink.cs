/*
 * Lets a sink attach itself to an interaction source and receive its input events.
 */
namespace SeldaNix.MediaClient.Interfaces
{
    public interface IInteractionSink
    {
        void RegisterOnSource(IInteractionSource source);
    }
}
