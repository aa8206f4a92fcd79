namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides basic properties all WinRT object implemented.
    /// </summary>
    public interface IObjectBase
    {
        /// <summary>
        /// Gets the webrtc native object reference.
        /// </summary>
        uint ObjectId { get; }

        /// <summary>
        /// Gets the object name.
        /// </summary>
        string ObjectName { get; }

        /// <summary>
        /// Gets the object opaque data.
        /// </summary>
        object ObjectData { get; }
    }
}
