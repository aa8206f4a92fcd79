using System.Threading.Tasks;

namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Defines an object responsibile for downloading data. Its upto the developer to decide the strategy.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A few Sample strategies to download data are as follows:
    /// </para>
    /// <list type="bullet">
    ///     <item>
    ///         <term>Sequential Download</term>
    ///         <description>
    ///             One file after the other. Original Source -> Destination.
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Sequential Download with persistence</term>
    ///         <description>
    ///             One file after the other. Original Source -> Local File -> Destination.
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Parallel Download</term>
    ///         <description>
    ///             Multiple files at once. Original Source -> Destination.
    ///         </description>
    ///     </item>
    ///     <item>
    ///         <term>Parallel Download with persistence</term>
    ///         <description>
    ///             Multiple files at once. Original Source -> Local File -> Destination.
    ///         </description>
    ///     </item>
    /// </list>
    /// </remarks>
    public interface IDataProvider
    {
        /// <summary>
        /// Downloads the content when invoked.
        /// </summary>
        Task DownloadAsync();
    }
}
