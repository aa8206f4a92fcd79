/*
 * Groups four video share session events, close, open, play and pause, each bound to its own
 * MessageType by attribute. They follow one pattern: MessageToProto converts the model event
 * arguments with MediaClientEventsAdapter into the matching generated protobuf class, and
 * ProtoToMessage rejects a null proto and converts the arguments back. The classes share no state,
 * so each can be changed alone. Keep the attribute, the generic argument and the EventArgs type
 * naming the same event, since MessageType is read from the attribute alone.
 */
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    /// <summary>
    /// Close event. Because the base lookup does not search inherited attributes, a class without
    /// its own attribute would report MessageType.Unknown.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.VideoShareSessionCloseEvent)]
    public class VideoShareSessionCloseEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionCloseEvent>
    {
        public VideoShareSessionCloseEventArgs EventArgs { get; set; }

        public override Protobuf.VideoShareSessionCloseEvent MessageToProto()
        {
            return new Protobuf.VideoShareSessionCloseEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.VideoShareSessionCloseEvent proto)
        {
            // A null proto throws ArgumentNullException and leaves EventArgs as it was.
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }

    /// <summary>
    /// Open event, converted the same way as the close event above.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.VideoShareSessionOpenEvent)]
    public class VideoShareSessionOpenEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionOpenEvent>
    {
        public VideoShareSessionOpenEventArgs EventArgs { get; set; }

        public override Protobuf.VideoShareSessionOpenEvent MessageToProto()
        {
            return new Protobuf.VideoShareSessionOpenEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.VideoShareSessionOpenEvent proto)
        {
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }

    /// <summary>
    /// Play event; its ToProto and ToModel calls resolve to the adapter methods by argument type.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.VideoShareSessionPlayEvent)]
    public class VideoShareSessionPlayEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPlayEvent>
    {
        public VideoShareSessionPlayEventArgs EventArgs { get; set; }

        public override Protobuf.VideoShareSessionPlayEvent MessageToProto()
        {
            return new Protobuf.VideoShareSessionPlayEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.VideoShareSessionPlayEvent proto)
        {
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }

    /// <summary>
    /// Pause event, the last of the four, with the same null check and conversion.
    /// </summary>
    [MessageAttribute(MessageType = MessageType.VideoShareSessionPauseEvent)]
    public class VideoShareSessionPauseEvent : Message<global::SeldaNix.MediaClient.Protocol.Protobuf.VideoShareSessionPauseEvent>
    {
        public VideoShareSessionPauseEventArgs EventArgs { get; set; }

        public override Protobuf.VideoShareSessionPauseEvent MessageToProto()
        {
            return new Protobuf.VideoShareSessionPauseEvent()
            {
                EventArgs = MediaClientEventsAdapter.ToProto(EventArgs)
            };
        }

        public override void ProtoToMessage(Protobuf.VideoShareSessionPauseEvent proto)
        {
            AssertNotNull(proto, "proto");
            EventArgs = MediaClientEventsAdapter.ToModel(proto.EventArgs);
        }
    }
}
