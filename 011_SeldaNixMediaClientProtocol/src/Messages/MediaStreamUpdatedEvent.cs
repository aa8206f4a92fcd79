namespace SeldaNix.MediaClient.Protocol.Messages
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using SeldaNix.MediaClient.Protocol.Adapters;
    using SeldaNix.MediaClient.Protocol.Packet;
    using DTOs = SeldaNix.MediaClient.DTOs;

    using Protobuf = SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamUpdatedEvent;

    /// <summary>
    /// Notifies participating clients that the <see cref="VideoFrameFormat"/> 
    /// for a media stream has changed.
    /// </summary>
    [Message(MessageType = MessageType.MediaStreamUpdatedEvent)]
    public class MediaStreamUpdatedEvent : Message<Protobuf>
    {
        /// <summary>An identifier to the media stream.</summary>
        public DTOs.MediaStreamKey MediaStreamKey { get; set; }

        /// <summary>
        /// The format of the video frames sent from the content owner client.
        /// The content owner client determines the format of the video and 
        /// communicates it to all other participants through this field.
        /// </summary>
        public DTOs.VideoFrameFormat VideoFrameFormat { get; set; }

        /// <summary>
        /// Creates a <see cref="global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamUpdatedEvent"/>
        /// from this instance.
        /// </summary>
        /// <returns><see cref="global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamUpdatedEvent"/>
        /// with values from this instance.
        /// </returns>
        public override Protobuf MessageToProto() 
        {
            // Both properties go through the same adapter used by ProtoToMessage, so a message
            // converted to proto and back should carry the same stream key and frame format;
            // changing one direction without the other breaks that round trip.
            return new Protobuf()
            {
                MediaStreamKey = MediaClientModelsAdapter.ToProto(MediaStreamKey),
                VideoFrameFormat = MediaClientModelsAdapter.ToProto(VideoFrameFormat),
            };
        }

        /// <summary>
        /// Populates this instance with values from a <see cref="global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamUpdatedEvent"/>.
        /// </summary>
        /// <param name="proto">The <see cref="global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamUpdatedEvent"/> to populate from.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="proto"/> parameter is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062", Justification = "Input validation is done in the called helper method.")]
        public override void ProtoToMessage(Protobuf proto)
        {
            // Guard first so a null proto raises ArgumentNullException before any property is
            // touched; the CA1062 suppression above relies on this call doing the validation.
            AssertNotNull(proto, nameof(proto));
            // Each property is replaced by the adapter's conversion of the matching proto field,
            // so values set on this instance before the call are overwritten.
            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
            VideoFrameFormat = MediaClientModelsAdapter.ToModel(proto.VideoFrameFormat);
        }
    }
}
