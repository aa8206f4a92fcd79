namespace SeldaNix.AppUI.DTOs.Widget
{
    /// <summary>
    /// Available layout modes for remote video.
    /// </summary>
    public enum RemoteVideoLayoutMode
    {
        /// <summary>
        /// Undefined layout mode.
        /// </summary>
        Default,

        /// <summary>
        /// Renders only the current speakers video participants video.
        /// </summary>
        ActiveSpeaker,

        /// <summary>
        /// Renders all video participants including self-view video.
        /// </summary>
        ContinuousPresence,

        /// <summary>
        /// Renders constant video participants in top hand corner
        /// </summary>
        ConstantPresence,

        /// <summary>
        /// Renders video participants in horizontal row.
        /// </summary>
        Filmstrip
    }
}
