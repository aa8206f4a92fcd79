using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    /// <summary>
    /// Asks the remote process to start sending its log files, within the sizes given.
    /// </summary>
    [Message(MessageType = MessageType.StartTransmittingCommand)]
    public class StartTransmittingCommand : Message<Protobuf.StartTransmittingCommand>
    {
        public DataTransmitSettings DataTransmitSettings { get; set; }

        public override Protobuf.StartTransmittingCommand MessageToProto()
        {
            return new Protobuf.StartTransmittingCommand
            {
                DataTransmitSettings = LoggingServiceAdapter.ToProto(DataTransmitSettings)
            };
        }

        public override void ProtoToMessage(Protobuf.StartTransmittingCommand proto)
        {
            AssertNotNull(proto, "proto");

            DataTransmitSettings = LoggingServiceAdapter.ToModel(proto.DataTransmitSettings);
        }
    }

    /// <summary>
    /// Asks the remote process to stop sending its log files.
    /// </summary>
    [Message(MessageType = MessageType.StopTransmittingCommand)]
    public class StopTransmittingCommand : EmptyMessage<Protobuf.StopTransmittingCommand>
    {
    }

    /// <summary>
    /// A batch of log file chunks sent by the remote process.
    /// </summary>
    [Message(MessageType = MessageType.TransmitDataRequest)]
    public class TransmitDataRequest : Message<Protobuf.TransmitDataRequest>
    {
        public DataChunkSettings DataChunkSettings { get; set; }

        public override Protobuf.TransmitDataRequest MessageToProto()
        {
            return new Protobuf.TransmitDataRequest
            {
                DataChunkSettings = LoggingServiceAdapter.ToProto(DataChunkSettings)
            };
        }

        public override void ProtoToMessage(Protobuf.TransmitDataRequest proto)
        {
            AssertNotNull(proto, "proto");

            DataChunkSettings = LoggingServiceAdapter.ToModel(proto.DataChunkSettings);
        }
    }
}
