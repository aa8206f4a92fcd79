/*
 * Switches audio state dumping on or off; the single Enable flag passes unchanged between this
 * class and the generated protobuf message.
 */
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.SetAudioStateDumpingModeRequest)]
    public class SetAudioStateDumpingModeRequest : EmptyMessage<global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioStateDumpingModeRequest>
    {
        /// <summary>
        /// False until assigned or decoded.
        /// </summary>
        public bool Enable { get; set; }

        public override Protobuf.SetAudioStateDumpingModeRequest MessageToProto()
        {
            return new Protobuf.SetAudioStateDumpingModeRequest
            {
                Enable = Enable
            };
        }

        public override void ProtoToMessage(Protobuf.SetAudioStateDumpingModeRequest proto)
        {
            // A null proto throws ArgumentNullException; otherwise the received flag replaces
            // Enable.
            AssertNotNull(proto, "proto");

            Enable = proto.Enable;
        }
    }
}
