/*
 * Adds disposing and disposed state flags to the base object contract.
 */
namespace SeldaNix.MediaClient.Interfaces
{
    public interface IDisposableObject : IObjectBase
    {
        bool IsDisposing { get; }

        bool IsDisposed { get; }
    }
}
