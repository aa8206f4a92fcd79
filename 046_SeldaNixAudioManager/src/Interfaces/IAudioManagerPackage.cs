namespace SeldaNix.AudioManager.Interfaces
{
    /// <summary>
    /// The audio manager React package.
    /// </summary>
    public interface IAudioManagerPackage
    {
        /// <summary>
        /// The audio manager module; null until the native modules are created.
        /// </summary>
        IAudioManagerModule AudioManagerModule { get; }
    }

    /// <summary>
    /// The audio manager React module.
    /// </summary>
    public interface IAudioManagerModule
    {
    }
}
