namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// The video effects React module, as the package hands it on.
    /// </summary>
    public interface IVideoEffectsModule
    {
    }
}
