/*
 * Turns audio debugging on or off, copying the Enable flag unchanged to and from the protobuf
 * message.
 */
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.SetAudioDebuggingModeRequest)]
    public class SetAudioDebuggingModeRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioDebuggingModeRequest>
    {
        /// <summary>
        /// Defaults to false until set or decoded.
        /// </summary>
        public bool Enable { get; set; }

        public override Protobuf.SetAudioDebuggingModeRequest MessageToProto()
        {
            return new Protobuf.SetAudioDebuggingModeRequest
            {
                Enable = Enable
            };
        }

        public override void ProtoToMessage(Protobuf.SetAudioDebuggingModeRequest proto)
        {
            AssertNotNull(proto, "proto");

            // After the null check, the received flag overwrites Enable directly.
            Enable = proto.Enable;
        }
    }
}
