using System;
using SeldaNix.Logging.Core;
using SeldaNix.MediaClient.Server.Properties;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Application configuration class implementation
    /// </summary>
    internal sealed class ApplicationConfiguration : IApplicationConfiguration
    {
        #region IApplicationConfiguration Members
        /// <inheritdoc />
        public IApplicationDetailsRepository ApplicationDetails => GetApplicationDetails();

        /// <inheritdoc />
        public IBrandingDetailsRepository BrandingDetails => GetBrandingDetails();

        /// <inheritdoc />
        public string BaseDataPath => GetBaseDataPath();

        /// <inheritdoc />
        public LoggingConfiguration LoggingConfiguration => GetLoggingConfiguration();

        /// <inheritdoc />
        public MediaClientConfiguration MediaClientConfiguration => GetMediaClientConfiguration();

        /// <inheritdoc />
        public TimeSpan MaxDiagnosticsFileAge => GetMaxDiagnosticsFileAge();
        #endregion

        #region Private Members
        /// <summary>
        /// Every value is built lazily on first access and then cached for the lifetime of this
        /// instance.
        /// </summary>
        private string baseDataPath;

        private ApplicationDetailsRepository applicationDetails;
        private BrandingDetailsRepository brandingDetails;
        private LoggingConfiguration loggingConfiguration;
        private MediaClientConfiguration mediaClientConfiguration;
        #endregion

        #region Private Methods
        /// <summary>
        /// Retrieves application details
        /// </summary>
        /// <returns>a valid <c>ApplicationDetailsRepository</c> instance</returns>
        private ApplicationDetailsRepository GetApplicationDetails()
        {
            return applicationDetails ?? (applicationDetails =
                new ApplicationDetailsBuilder().Build());
        }

        /// <summary>
        /// Retrieves branding details
        /// </summary>
        /// <returns>a valid <c>BrandingDetailsRepository</c> instance</returns>
        private BrandingDetailsRepository GetBrandingDetails()
        {
            // The builders receive this instance, so their Build calls can read other lazily built
            // values; a value that depended back on itself would recurse.
            return brandingDetails ?? (brandingDetails =
                new BrandingDetailsConfigurationBuilder(this).Build());
        }

        /// <summary>
        /// Retrieves base data path
        /// </summary>
        /// <returns>a valid path to the user data</returns>
        private string GetBaseDataPath()
        {
            // The cache test is empty-or-null rather than null, though Build either returns a
            // non-empty path or throws.
            return !string.IsNullOrEmpty(baseDataPath) ? 
                baseDataPath : 
                (baseDataPath = 
                    new BaseDataPathConfigurationBuilder(this).Build());
        }

        /// <summary>
        /// Retrieves application logging configuration data
        /// </summary>
        /// <returns>a valid <c>LoggingConfiguration</c> instance</returns>
        private LoggingConfiguration GetLoggingConfiguration()
        {
            // Building the logging configuration can trigger BaseDataPath, which needs
            // ApplicationDetails and BrandingDetails.
            return loggingConfiguration ?? (loggingConfiguration =
                new LoggingConfigurationBuilder(this).Build());
        }

        /// <summary>
        /// Retrieves MediaClient configuration data
        /// </summary>
        /// <returns>a valid <c>MediaClientConfiguration</c> instance</returns>
        private MediaClientConfiguration GetMediaClientConfiguration()
        {
            return mediaClientConfiguration ?? (mediaClientConfiguration =
                new MediaClientConfigurationBuilder(this).Build());
        }

        /// <summary>
        /// Retrieves the maximum age for application diagnostics file before
        /// it gets omitted from the diagnostics report
        /// </summary>
        /// <returns>a valid <c>TimeSpan</c> instance</returns>
        private static TimeSpan GetMaxDiagnosticsFileAge()
        {
            var maxDiagFilesAgeDays = Settings.Default.MaxDiagnosticsFileAgeInDays;

            // A negative setting gives zero, meaning every diagnostics file counts as too old; for
            // example 7 gives 7 days.
            return maxDiagFilesAgeDays < 0 ? TimeSpan.Zero : 
                TimeSpan.FromDays(maxDiagFilesAgeDays);
        }
        #endregion
    }
}
