using System;
using SeldaNix.Logging.Core;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// An interface that declares an aggregate view of the application configuration
    /// derived from all existing configuration sources.
    /// </summary>
    public interface IApplicationConfiguration
    { 
        /// <summary>
        /// Information about the application executable file drawn from the application
        /// or other runtime information e.g. if application is run via web browser
        /// </summary>
        IApplicationDetailsRepository ApplicationDetails { get; }   
        
        /// <summary>
        /// Information about branding used by the application
        /// </summary>
        IBrandingDetailsRepository BrandingDetails { get; } 
        
        /// <summary>
        /// Retrieves the base data path where all application configuration and other
        /// data is written. This path is usually per-MediaClient version,
        /// per-desktop user basis.
        /// </summary>
        string BaseDataPath { get; }
        
        /// <summary>
        /// Software logging configuration details
        /// </summary>
        LoggingConfiguration LoggingConfiguration { get; }
        
        /// <summary>
        /// Software media client configuration details
        /// </summary>
        MediaClientConfiguration MediaClientConfiguration { get; }        

        /// <summary>
        /// Configurable time span after which diagnostics files become off limits
        /// for inclusion in the diagnostics report 
        /// </summary>
        TimeSpan MaxDiagnosticsFileAge { get; }
    }
}
