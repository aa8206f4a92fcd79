namespace SeldaNix.MediaClient.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Strategy.Interfaces;

    /// <summary>
    /// Defines the interface to the Device Manager.
    /// </summary>
    public interface IDeviceManager
    {
        #region Events

        /// <summary>
        /// Event raised when a MEDIA_DEVICE_CHANGED message is received.
        /// </summary>
        event EventHandler<DeviceChangeEventArgs> DeviceChangeEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this is disposed.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Gets a value indicating whether this is initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets a strategy for device selection based upon device blacklist.
        /// </summary>
        IBlacklistSelectionStrategy BlacklistStrategy { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the device list async.
        /// </summary>
        /// <returns>Device list.</returns>
        Task<MediaDeviceData> GetDeviceListAsync();

        /// <summary>
        /// Selects a device based on its JSON encoding.
        /// </summary>
        /// <param name="jsonData">JSON encoded data.</param>
        /// <returns>Nothing.</returns>
        Task SelectDeviceAsync(string jsonData);

        /// <summary>
        /// Selects a device based on a device data object.
        /// </summary>
        /// <param name="selection">the device data.</param>
        /// <returns>Nothing.</returns>
        Task SelectDeviceAsync(MediaDeviceSelectionData selection);

        #endregion Methods
    }
}
