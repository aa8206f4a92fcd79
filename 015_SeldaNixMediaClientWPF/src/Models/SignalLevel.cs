namespace SeldaNix.MediaClient.WPF.Models
{
    /// <summary>
    /// Model for the signal levels
    /// </summary>
    public enum SignalLevel
    {
        /// <summary>
        /// Bad signal, shows 1 out of 4 bars highlighted.
        /// </summary>
        Bad = 0,
        /// <summary>
        /// Medium signal, shows 2 out of 4 bars highlighted.
        /// </summary>
        Medium = 1,
        /// <summary>
        /// Good signal, shows 3 out of 4 bars highlighted.
        /// </summary>
        Good = 2,
        /// <summary>
        /// Great signal, shows 4 out of 4 bars highlighted.
        /// </summary>
        Great = 3,
    }
}
