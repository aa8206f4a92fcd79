namespace SeldaNix.MediaClient.Commands
{
    using DTOs;
    using Interfaces;
    using System.Threading.Tasks;

    /// <summary>
    /// Command to mute the hardware device.
    /// </summary>
    public sealed class MediaClientMuteHardwareDeviceCommand : MediaClientAsyncCommandBaseImpl
    {
        /// <summary>
        /// MediaClient mute state.
        /// </summary>
        public bool MuteState { get; }

        /// <summary>
        /// Command name to be used in logs.
        /// </summary>
        protected override string CommandName
        {
            get
            {
                // This name forms the failure message "Failed to MuteHardwareDeviceAsync".
                return "MuteHardwareDeviceAsync";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientMuteHardwareDeviceCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="muteState">MediaClient mute state.</param>
        public MediaClientMuteHardwareDeviceCommand(IMediaClient mediaClient, bool muteState)
            : base(mediaClient)
        {
            // The mute flag is captured at construction and cannot be changed before invocation.
            MuteState = muteState;
        }

        /// <summary>
        /// Performs the actual service call implementation.
        /// </summary>
        protected sealed override async Task InvokeAsyncImpl()
        {
            // Failures are caught in the base class, which also unsubscribes from events.
            await GetMediaClient().DeviceManager.MuteHardwareDeviceAsync(MuteState);
        }
    }
}
