/*
 * Converts a request that selects an audio conference between model and protobuf form. The model
 * property AudioConferenceRequest maps to the proto field named Request, and
 * MediaClientModelsAdapter converts it in each direction.
 */
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.SelectAudioConferenceRequest)]
    public class SelectAudioConferenceRequest : Message<Proto.SelectAudioConferenceRequest>
    {
        public AudioConferenceRequest AudioConferenceRequest { get; set; }

        public override Proto.SelectAudioConferenceRequest MessageToProto()
        {
            return new Proto.SelectAudioConferenceRequest()
            {
                Request = MediaClientModelsAdapter.ToProto(AudioConferenceRequest)
            };
        }

        public override void ProtoToMessage(Proto.SelectAudioConferenceRequest proto)
        {
            AssertNotNull(proto, "proto");

            // The proto field is Request, not AudioConferenceRequest; renaming either side means
            // changing both conversions.
            AudioConferenceRequest = MediaClientModelsAdapter.ToModel(proto.Request);
        }
    }
}
