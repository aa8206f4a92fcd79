/*
 * Builds the branding names from application settings. Each of the short and long names is
 * trimmed, and a built-in default replaces it when it is missing or blank. The constructor
 * requires a non-null parent configuration, and Build returns a new repository on each call.
 */
using System;
using SeldaNix.MediaClient.Server.Properties;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Branding details configuration class builder
    /// </summary>
    internal sealed class BrandingDetailsConfigurationBuilder
    {
        #region Public Members
        /// <summary>
        /// Retrieves the parent application configuration.
        /// </summary>
        private IApplicationConfiguration ApplicationConfiguration { get; }

        /// <summary>
        /// Constructor of the application details builder class
        /// </summary>
        /// <param name="applicationConfiguration"></param>
        public BrandingDetailsConfigurationBuilder(IApplicationConfiguration applicationConfiguration)
        {
            // Null is rejected at construction, so a builder never exists without a parent
            // configuration.
            if (applicationConfiguration == null)
            {
                throw new ArgumentNullException(nameof(applicationConfiguration),
                    "Application configuration argument is required!");
            }

            ApplicationConfiguration = applicationConfiguration;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Collects and composes application details data
        /// </summary>
        public BrandingDetailsRepository Build()
        {
            // Trimming comes before the blank check: "  Blue  " becomes "Blue", while "   " trims
            // to empty and takes the default. A null setting stays null through ?. and also takes
            // the default.
            var brandingShortName = Settings.Default.BrandingShortName?.Trim();
            var brandingLongName = Settings.Default.BrandingLongName?.Trim();

            // Both names are set here to non-empty values, replacing the repository's empty-string
            // defaults.
            return new BrandingDetailsRepository()
            {
                BrandingShortName = !string.IsNullOrWhiteSpace(brandingShortName)
                        ? brandingShortName : "SeldaNix",
                BrandingLongName  = !string.IsNullOrWhiteSpace(brandingLongName)
                        ? brandingLongName  : "SeldaNix Network, Inc.",
            };
        }
        #endregion
    }
}
