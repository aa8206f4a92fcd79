/*
 * Defines the version exchange: a request that carries a VersionInfo, and a response that carries
 * a VersionResult plus a VersionInfo. Every conversion goes through VersionAdapter. The response
 * implements IResponse with fixed values that do not depend on Result, so it always reports
 * success, an empty message and no exception.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Versioning;
using Newtonsoft.Json;
using Google.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{

    [Message(MessageType = MessageType.VersionRequest)]
    public class VersionRequest : Message<Protobuf.VersionRequest>
    {
        public VersionInfo VersionInfo { get; set; }

        public override Protobuf.VersionRequest MessageToProto()
        {
            return new Protobuf.VersionRequest
            {
                VersionInfo = VersionAdapter.ToProto(this.VersionInfo)
            };
        }

        public override void ProtoToMessage(Protobuf.VersionRequest proto)
        {
            AssertNotNull(proto, "proto");

            this.VersionInfo = VersionAdapter.ToModel(proto.VersionInfo);
        }
    }

    [Message(MessageType = MessageType.VersionResponse)]
    public class VersionResponse : Message<Protobuf.VersionResponse>, IResponse
    {
        /// <summary>
        /// The outcome of the version exchange as a VersionResult; it does not affect Success,
        /// which stays true whatever this holds.
        /// </summary>
        public VersionResult Result { get; set; }

        public VersionInfo VersionInfo { get; set; }

        /// <summary>
        /// The three IResponse members return constants and are marked JsonIgnore, so
        /// Newtonsoft.Json leaves them out when it serializes this response.
        /// </summary>
        [JsonIgnore]
        public bool Success
        {
            get
            {
                return true;
            }
        }

        [JsonIgnore]
        public string Message
        {
            get
            {
                return string.Empty;
            }
        }

        [JsonIgnore]
        public System.Exception Exception
        {
            get
            {
                return null;
            }
        }
        
        public override Protobuf.VersionResponse MessageToProto()
        {
            return new Protobuf.VersionResponse
            {
                Result      = VersionAdapter.ToProto(this.Result),
                VersionInfo = VersionAdapter.ToProto(this.VersionInfo)
            };
        }

        public override void ProtoToMessage(Protobuf.VersionResponse proto)
        {
            AssertNotNull(proto, "proto");

            // Both fields are replaced from the proto, each through its own VersionAdapter call.
            this.Result         = VersionAdapter.ToModel(proto.Result);
            this.VersionInfo    = VersionAdapter.ToModel(proto.VersionInfo);
        }
    }
}
