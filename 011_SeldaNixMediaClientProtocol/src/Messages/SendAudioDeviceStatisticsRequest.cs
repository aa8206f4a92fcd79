/*
 * Converts a request that sends audio device statistics between model and protobuf form. The whole
 * AudioDeviceStats object is converted by MediaClientModelsAdapter in each direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SendAudioDeviceStatisticsRequest)]
    public class SendAudioDeviceStatisticsRequest : Message<Proto.SendAudioDeviceStatisticsRequest>
    {
        public AudioDeviceStats AudioDeviceStats { get; set; }

        public override Proto.SendAudioDeviceStatisticsRequest MessageToProto()
        {
            return new Proto.SendAudioDeviceStatisticsRequest
            {
                AudioDeviceStats = MediaClientModelsAdapter.ToProto(AudioDeviceStats),
            };
        }

        public override void ProtoToMessage(Proto.SendAudioDeviceStatisticsRequest proto)
        {
            AssertNotNull(proto, "proto");

            // Replaces the statistics object with the one ToModel builds from the proto.
            AudioDeviceStats = MediaClientModelsAdapter.ToModel(proto.AudioDeviceStats);
        }
    }
}
