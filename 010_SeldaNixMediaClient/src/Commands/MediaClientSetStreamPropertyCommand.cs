using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The set stream property command.
    /// </summary>
    public sealed class MediaClientSetStreamPropertyCommand : MediaClientAsyncCommandBaseImpl<bool>
    {
        /// <summary>
        /// Gets the media stream key.
        /// </summary>
        /// <value>
        /// The media stream key.
        /// </value>
        public MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Gets the property object.
        /// </summary>
        /// <value>
        /// The property object.
        /// </value>
        public PropertyObject PropertyObject { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSetStreamPropertyCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="mediaStreamKey">The media stream key.</param>
        /// <param name="propertyObject">The property object.</param>
        public MediaClientSetStreamPropertyCommand(IMediaClient mediaClient, MediaStreamKey mediaStreamKey, PropertyObject propertyObject) : base(mediaClient)
        {
            // Validate the arguments ...
            if (!mediaStreamKey.IsValid())
            {
                // The key is validated before the property object, so a call with both invalid
                // reports the key.
                throw new ArgumentException("Media stream key argument is invalid!", nameof(mediaStreamKey));
            }

            if (propertyObject == null)
            {
                throw new ArgumentNullException(nameof(propertyObject), "Property object argument is required!");
            }

            // The key is stored as given without a copy, unlike the property object below.
            MediaStreamKey = mediaStreamKey;

            // Copy the argument
            // This is required to prevent hard to track changes !!!
            PropertyObject = propertyObject.DeepCopy();
        }

        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        protected override string CommandName => "SetStreamPropertyAsync";

        /// <summary>
        /// Invokes the asynchronous implementation.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        protected sealed override async Task<bool> InvokeAsyncImpl()
        {
            // The base implementation wraps this value and any exception into the result; this
            // method only makes the call.
            return await GetMediaClient().SetStreamPropertyAsync(MediaStreamKey, PropertyObject).ConfigureAwait(false);
        }
    }
}
