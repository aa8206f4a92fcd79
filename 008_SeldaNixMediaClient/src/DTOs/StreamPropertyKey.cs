namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Values are fixed explicitly, so keys stay stable wherever they are stored or sent as
    /// numbers.
    /// </summary>
    public enum StreamPropertyKey
    {
        //We make sure this never changes by hard coding values of the enum
        None = 0,
        /// <summary>
        /// Keep existing numbers; add new keys with new values.
        /// </summary>
        FrameRate = 1,
        MirrorView = 2, 
    }
}
