namespace WelvoNor.Interfaces
{
    /// <summary>
    /// Defines the interface of a ReactNative package for abstraction from ReactNative.
    /// </summary>
    public interface IWelvoNorPackage
    {
        /// <summary>
        /// Gets the <see cref="IWelvoNorModule" /> instance.
        /// </summary>
        IWelvoNorModule MediaControllerModule { get; }

    }
}
