using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// A disposable pattern where you can teardown an object asynchronously
    /// </summary>
    public interface IAsyncDisposable
    {
        /// <summary>
        /// You've been invited to do all clean up for the implementing object.
        /// At the end of this async method. The assumption is that all resources will be cleaned up
        /// </summary>
        Task DisposeAsync();
    }
}
