namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Interface for deep-copyable objects.
    /// </summary>
    /// <typeparam name="T">Type of deep copied object.</typeparam>
    public interface ICopyable<out T>
    {
        /// <summary>
        /// Deep copies an instance of the object.
        /// </summary>
        T DeepCopy();
    }
}
