namespace SeldaNix.AppUI.Managers.WeatherPersonMode
{
    /// <summary>
    /// Indicates the type of update for the weatherperson composition
    /// </summary>
    public enum CompositionDataUpdateType
    {
        /// <summary>
        /// Data update needed when a participant layout changes
        /// </summary>
        Move,
        /// <summary>
        ///  Data update needed when a participant is resized
        /// </summary>
        Resize
    }
}
