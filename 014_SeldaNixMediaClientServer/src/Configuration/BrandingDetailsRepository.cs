using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <inheritdoc />
    internal sealed class BrandingDetailsRepository : IBrandingDetailsRepository
    {
        #region IBrandingDetailsRepository Members
        /// <inheritdoc />
        public string BrandingShortName { get; set; } = string.Empty;

        /// <inheritdoc />
        public string BrandingLongName { get; set; } = string.Empty;
        #endregion
    }
}
