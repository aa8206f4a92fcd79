namespace SeldaNix.MediaClient.Commands
{
    using DTOs;
    using Interfaces;
    using System.Threading.Tasks;

    /// <summary>
    /// Command to activate the hardware device.
    /// </summary>
    public sealed class MediaClientActivateHardwareDeviceCommand : MediaClientAsyncCommandBaseImpl
    {
        /// <summary>
        /// Command name to be used in logs.
        /// </summary>
        protected override string CommandName
        {
            // This name forms the failure message "Failed to ActivateHardwareDeviceAsync" in the
            // base class.
            get
            {
                return "ActivateHardwareDeviceAsync";
            }
        }

        /// <summary>
        /// MediaClient mute state.
        /// </summary>
        public bool MuteState { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientActivateHardwareDeviceCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="muteState">MediaClient mute state.</param>
        public MediaClientActivateHardwareDeviceCommand(IMediaClient mediaClient, bool muteState)
            : base(mediaClient)
        {
            // The flag is passed unchanged to the device manager when the command is invoked.
            MuteState = muteState;
        }

        /// <summary>
        /// Performs the actual service call implementation.
        /// </summary>
        protected sealed override async Task InvokeAsyncImpl()
        {
            // Exceptions thrown here are caught by the base InvokeAsync and turned into a failed
            // result.
            await GetMediaClient().DeviceManager.ActivateHardwareDeviceAsync(MuteState);
        }
    }
}
