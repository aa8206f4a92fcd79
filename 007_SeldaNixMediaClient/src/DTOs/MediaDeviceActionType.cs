namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Defines what action to perform on a specified device type.
    /// </summary>
    public enum MediaDeviceActionType
    {
        /// <summary>
        /// Don't attach to any devices.
        /// </summary>
        None,

        /// <summary>
        /// Get the list of device.
        /// </summary>
        List,

        /// <summary>
        /// A device has been added.
        /// </summary>
        Added,

        /// <summary>
        /// The device has been updated.
        /// </summary>
        Updated,

        /// <summary>
        /// The device has been removed.
        /// </summary>
        Removed
    }
}
