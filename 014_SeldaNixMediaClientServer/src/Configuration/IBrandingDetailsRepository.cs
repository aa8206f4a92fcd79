namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// An interface that encapsulates information about Branding as applied by
    /// the application, which is typically retrieved from a variety of sources.
    /// </summary>
    public interface IBrandingDetailsRepository
    {
        /// <summary>
        /// Short name of the service and / or software.
        /// </summary>
        string BrandingShortName { get; }

        /// <summary>
        /// Long name of the service and / or software.
        /// </summary>
        string BrandingLongName { get; }
    }
}
