using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The select media devices command.
    /// </summary>
    public sealed class MediaClientSelectMediaDevicesCommand : MediaClientAsyncCommandBaseImpl
    {
        private readonly MediaDeviceSelection mediaDeviceSelection;

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public MediaDeviceSelection Parameter => mediaDeviceSelection.DeepCopy();

        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        protected override string CommandName => "SelectMediaDevicesAsync";

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSelectMediaDevicesCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="mediaDeviceSelection">The media device selection.</param>
        public MediaClientSelectMediaDevicesCommand(IMediaClient mediaClient, MediaDeviceSelection mediaDeviceSelection) : base(mediaClient)
        {
            // Validate the argument ...
            if (mediaDeviceSelection == null)
            {
                throw new ArgumentNullException(nameof(mediaDeviceSelection), "Media device selection argument is required!");
            }

            // Copy the argument
            // This is required to prevent hard to track changes !!!
            this.mediaDeviceSelection = mediaDeviceSelection.DeepCopy();
        }

        /// <summary>
        /// Invokes the asynchronous implementation.
        /// </summary>
        protected sealed override async Task InvokeAsyncImpl()
        {
            // The copy made at construction is sent, so later changes to the caller's object have
            // no effect.
            await GetMediaClient().DeviceManager.SelectMediaDevicesAsync(mediaDeviceSelection);
        }
    }
}
