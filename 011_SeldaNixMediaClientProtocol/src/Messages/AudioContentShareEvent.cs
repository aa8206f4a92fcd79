/*
 * Wraps an audio content share notification for transport. MessageToProto converts the model event
 * arguments to the generated protobuf type through MediaClientEventsAdapter, and ProtoToMessage
 * converts them back when a message is received.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using Google.Protobuf.WellKnownTypes;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [MessageAttribute(MessageType = MessageType.AudioContentShareEvent)]
    public class AudioContentShareEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareEvent>
    {
        public AudioContentShareEventArgs EventArgs { get; set; }

        public override Protobuf.AudioContentShareEvent MessageToProto()
        {
            return new Protobuf.AudioContentShareEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.AudioContentShareEvent proto)
        {
            // A null proto throws ArgumentNullException before the adapter runs, so EventArgs
            // keeps its previous value.
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
