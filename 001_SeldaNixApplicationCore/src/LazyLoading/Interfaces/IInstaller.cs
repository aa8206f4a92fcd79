using System;
using System.Threading.Tasks;

namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Defines an object responsible for installing the downloaded code. The developer can decide the installation strategy.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Sample strategies to install data are as follows:
    /// </para>
    /// <list type="bullet">
    ///     <item>
    ///         <term>Unzip</term>
    ///         <description>
    ///             Decompress the file to a local folder.
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>MSI Install</term>
    ///         <description>
    ///             Execute the given msi package.
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>EXE Install</term>
    ///         <description>
    ///             Execute the given exe package.
    ///         </description>
    ///     </item>
    /// </list>
    /// </remarks>
    public interface IInstaller
    {
        /// <summary>
        /// Determines whether this instance is installed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is installed; otherwise, <c>false</c>.
        /// </value>
        bool IsInstalled { get; }

        /// <summary>
        /// Install as an asynchronous operation.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// </returns>
        Task InstallAsync();

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <returns>The version of the payload installed.</returns>
        Version GetVersion();
    }
}
