namespace WelvoNor.Interfaces
{
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// Describes the methods to access underlying <see cref="IMediaClient"/> implementation.
    /// </summary>
    public interface IWelvoNorModule
    {
        /// <summary>
        /// Gets whether the media controller has been created.
        /// </summary>
        bool IsMediaControllerCreated { get; }

        /// <summary>
        /// Gets whether the media controller has been initialized.
        /// </summary>
        bool IsMediaControllerInitialized { get; }

        /// <summary>
        /// Gets the instance of <see cref="IMediaClientProxy" />.
        /// </summary>
        IMediaClientProxy GetMediaControllerProxy();
    }
}
