namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// The public interface exposed for Viewing Mouse/Keyboard interactions from the host
    /// </summary>
    public interface IInteractionSink
    {
        /// <summary>
        /// Register a host view with this control object to receive events from and provide interactions to
        /// </summary>
        /// <param name="source">to be registered</param>
        void RegisterOnSource(IInteractionSource source);
    }
}
