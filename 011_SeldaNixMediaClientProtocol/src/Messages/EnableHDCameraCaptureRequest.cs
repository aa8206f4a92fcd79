/*
 * Converts a request that switches HD camera capture on or off, copying one bool between the
 * message and its protobuf form.
 */
using SeldaNix.MediaClient.Protocol.Packet;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.EnableHDCameraCaptureRequest)]
    public class EnableHDCameraCaptureRequest : Message<Proto.EnableHDCameraCaptureRequest>
    {
        public bool Enable { get; set; }

        public override Proto.EnableHDCameraCaptureRequest MessageToProto()
        {
            return new Proto.EnableHDCameraCaptureRequest
            {
                Enable = this.Enable,
            };
        }

        public override void ProtoToMessage(Proto.EnableHDCameraCaptureRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Reads the flag straight from the proto; no adapter is needed for a plain bool.
            Enable = proto.Enable;
        }
    }
}
