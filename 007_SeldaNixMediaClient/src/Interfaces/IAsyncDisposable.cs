/*
 * Declares task-based asynchronous disposal; callers await the returned Task to know cleanup has
 * finished.
 */
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    public interface IAsyncDisposable
    {
        Task DisposeAsync();
    }
}
