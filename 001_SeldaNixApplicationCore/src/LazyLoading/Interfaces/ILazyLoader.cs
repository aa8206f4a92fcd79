using System.Threading.Tasks;

namespace SeldaNix.ApplicationCore.LazyLoading.Interfaces
{
    /// <summary>
    /// Defines a series of operations which yields a lazy loadable entity.
    /// </summary>
    public interface ILazyLoader
    {
        /// <summary>
        /// Indicates whether the component is available.
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Indicates whether a new version of the component is available.
        /// </summary>
        bool IsUpdateRequired { get; }

        /// <summary>
        /// Downloads this instance as an asynchronous operation.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// </returns>
        Task DownloadAsync();

        /// <summary>
        /// Installs this instance as an asynchronous operation.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// </returns>
        Task InstallAsync();
    }
}
