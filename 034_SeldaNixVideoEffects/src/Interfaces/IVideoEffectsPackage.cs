namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// Video Effects Package Interface
    /// </summary>
    public interface IVideoEffectsPackage
    {
        /// <summary>
        /// Gets the <see cref="IVideoEffectsModule"/> instance
        /// </summary>
        IVideoEffectsModule VideoEffectsModule { get; }
    }
}
