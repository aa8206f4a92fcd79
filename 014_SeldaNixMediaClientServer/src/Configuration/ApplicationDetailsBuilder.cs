using System;
using SeldaNix.MediaClient.Server.Properties;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// Application details data builder
    /// </summary>
    internal sealed class ApplicationDetailsBuilder
    {
        /// <summary>
        /// Collects and composes application details data
        /// </summary>
        public ApplicationDetailsRepository Build()
        {
            return new ApplicationDetailsRepository(GetAppVersionOverride());
        }

        /// <summary>
        /// Retrieves application version override
        /// </summary>
        /// <returns>a valid <c>Version</c> object or <c>null</c>
        /// if no version or an incorrect version was provided as an override</returns>
        private Version GetAppVersionOverride()
        {
            // The override applies only when the flag is set; a missing or malformed string throws
            // inside Version and the entry assembly version is kept.
            if (Settings.Default.OverrideAppVersion)
            {
                try
                {
                    return new Version(Settings.Default.AppVersionOverride);
                }
                catch
                {
                    // Do nothing
                }
            }

            return null;
        }
    }
}
