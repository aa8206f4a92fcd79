using System;
using System.Diagnostics;

namespace SeldaNix.MediaClient.Server.Configuration
{
    /// <summary>
    /// This interface declares information about the application.
    /// </summary>
    public interface IApplicationDetailsRepository
    {
        /// <summary>
        /// Unique application identifier, typcaally a correlation of the process ID
        /// </summary>
        int AppId { get; }
        
        /// <summary>
        /// Fully qualified path to the application executable's file path
        /// </summary>
        string AppPath { get; }
        
        /// <summary>
        /// Fully qualified path to the directory that houses the application
        /// </summary>
        string AppDirectory { get; }

        /// <summary>
        /// The application file name 
        /// </summary>
        string AppFileName { get; }     
        
        /// <summary>
        /// The application name
        /// </summary>
        string AppName { get; }

        /// <summary>
        /// Signifies whether application's version has been overridden or not 
        /// </summary>
        bool IsAppVersionOverriden { get; }
        
        /// <summary>
        /// The semantic version of the application whether it was overridden or not
        /// </summary>
        Version AppVersion { get; }
        
        /// <summary>
        /// The version of the executable of the application as provided by the
        /// underlying operating system
        /// </summary>
        FileVersionInfo AppFileVersion { get; }
        
        /// <summary>
        /// The name of the application as provided by the underlying operating system
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// The version of the application as provided by the underlying operating system
        /// </summary>        
        string ProductVersion { get; }  
    }
}
