namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// Base for a message with no fields of its own: it maps to an empty protobuf message of its
    /// type, and reading one back changes nothing.
    /// </summary>
    public abstract class EmptyMessage<TProto> : Message<TProto>
        where TProto : global::Google.Protobuf.IMessage, new()
    {
        public override TProto MessageToProto()
        {
            return new TProto();
        }

        public override void ProtoToMessage(TProto proto)
        {
        }
    }
}
