namespace SeldaNix.MediaClient.Commands
{
    using DTOs;
    using Interfaces;
    using System.Threading.Tasks;

    /// <summary>
    /// Command to deactivate the hardware device.
    /// </summary>
    public sealed class MediaClientDeactivateHardwareDeviceCommand : MediaClientAsyncCommandBaseImpl
    {
        #region Properties

        /// <summary>
        /// Command name to be used in logs.
        /// </summary>
        protected override string CommandName
        {
            get
            {
                // This name forms the failure message "Failed to DeactivateHardwareDeviceAsync".
                return "DeactivateHardwareDeviceAsync";
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientDeactivateHardwareDeviceCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        public MediaClientDeactivateHardwareDeviceCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }
        #endregion

        /// <summary>
        /// Performs the actual service call implementation.
        /// </summary>
        protected sealed override async Task InvokeAsyncImpl()
        {
            // There are no arguments; any failure is converted into a result by the base
            // InvokeAsync.
            await GetMediaClient().DeviceManager.DeactivateHardwareDeviceAsync();
        }
    }
}
