/*
 * Converts a request that turns the video preview on or off, copying one bool between the message
 * and its protobuf form.
 */
using SeldaNix.MediaClient.Protocol.Packet;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.ToggleVideoPreviewRequest)]
    public class ToggleVideoPreviewRequest : Message<Proto.ToggleVideoPreviewRequest>
    {
        public bool Enable { get; set; }

        /// <summary>
        /// Enabled gives "ToggleVideoPreviewRequest[Enable = True]", since bool formats as True or
        /// False.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + "[Enable = " + Enable + "]";
        }

        public override Proto.ToggleVideoPreviewRequest MessageToProto()
        {
            return new Proto.ToggleVideoPreviewRequest
            {
                Enable = Enable
            };
        }

        public override void ProtoToMessage(Proto.ToggleVideoPreviewRequest proto)
        {
            AssertNotNull(proto, "proto");

            Enable = proto.Enable;
        }
    }
}
