using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;


namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.MediaStreamErrorEvent)]
    public class MediaStreamErrorEvent : Message<Protobuf.MediaStreamErrorEvent>
    {
        /// <summary>
        /// the property in MediaFlowState, modification of which is causing an error
        /// </summary>
        public MediaStreamKey            MediaStreamKey { get; set; }

        /// <summary>
        /// the error code, which has been triggered by media client
        /// </summary>
        public int                       ErrorCode { get; set; }

        /// <summary>
        /// the detailed human readable message about the error
        /// </summary>
        public string                    ErrorMessage { get; set; }

        /// <summary>
        /// Safe() is applied to ErrorMessage so that a null message is not written straight into
        /// the proto.
        /// </summary>
        public override Protobuf.MediaStreamErrorEvent MessageToProto()
        {
            return new Protobuf.MediaStreamErrorEvent
            {
                MediaStreamKey  = MediaClientModelsAdapter.ToProto(MediaStreamKey),
                ErrorCode       = ErrorCode,
                ErrorMessage    = ErrorMessage.Safe()
            };
        }

        public override void ProtoToMessage(Protobuf.MediaStreamErrorEvent proto)
        {
            AssertNotNull(proto, "proto");

            // The key, code and message are copied independently; a missing key does not stop the
            // others being read.
            MediaStreamKey = MediaClientModelsAdapter.ToModel(proto.MediaStreamKey);
            ErrorCode      = proto.ErrorCode;
            // Safe() is applied on this side too, so a missing message is treated the same way in
            // both directions.
            ErrorMessage   = proto.ErrorMessage.Safe();
        }
    }
}
