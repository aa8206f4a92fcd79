/*
 * Converts a named command with an optional VariantObject parameter to and from protobuf. The
 * command string passes through the Safe extension in each direction, and the parameter through
 * MediaClientModelsAdapter. ToString shows the command only.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SendCommandRequest)]
    public class SendCommandRequest : Message<Proto.SendCommandRequest>
    {
        public string Command { get; set; }

        public VariantObject CommandParameter { get; set; }

        /// <summary>
        /// Leaves out CommandParameter; for Command "mute" this returns "SendCommandRequest[Command
        /// = mute]", and a subclass would show its own name because GetType is used.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name + "[Command = " + Command + "]";
        }

        public override Proto.SendCommandRequest MessageToProto()
        {
            // Command goes through Safe before it reaches the protobuf string field, whose
            // generated setter does not accept null.
            return new Proto.SendCommandRequest
            {
                Command = Command.Safe(),
                CommandParameter = MediaClientModelsAdapter.ToProto(CommandParameter)
            };
        }

        public override void ProtoToMessage(Proto.SendCommandRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Safe is applied on decode as well, so both directions handle the command string the
            // same way.
            Command = proto.Command.Safe();
            CommandParameter = MediaClientModelsAdapter.ToModel(proto.CommandParameter);
        }
    }
}
