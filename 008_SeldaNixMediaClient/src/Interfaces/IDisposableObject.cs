namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Base interface for resource objects guaranteed to be disposable
    /// </summary>
    public interface IDisposableObject : IObjectBase
    {
        /// <summary>
        /// True while teardown is in progress, before IsDisposed becomes true.
        /// </summary>
        bool IsDisposing { get; }
        /// <summary>
        /// Once true, the object should not be used further.
        /// </summary>
        bool IsDisposed { get; }
    }
}
