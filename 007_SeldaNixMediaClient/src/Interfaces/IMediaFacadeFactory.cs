namespace SeldaNix.MediaClient.Interfaces
{
    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.DTOs;

    /// <summary>
    /// Represents a type factory that creates type 
    /// <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.
    /// </summary>
    public interface IMediaFacadeFactory
    {
        /// <summary>
        /// Creates an instance of a type <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.
        /// </summary>
        /// <returns>An instance of a type <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.</returns>
        IMediaFacade Create();

        /// <summary>
        /// Creates the <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.
        /// </summary>
        /// <param name="settings">The client settings.</param>
        /// <returns>An <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.</returns>
        IMediaFacade Create(MediaClientSettings settings);

        /// <summary>
        /// Creates the <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.
        /// </summary>
        /// <param name="settings">The client settings.</param>
        /// <param name="loggerFacade">The logger facade.</param>
        /// <returns>An <see cref="SeldaNix.MediaClient.Interfaces.IMediaFacade" />.</returns>
        IMediaFacade Create(MediaClientSettings settings, ILoggerFacade loggerFacade);
    }
}
