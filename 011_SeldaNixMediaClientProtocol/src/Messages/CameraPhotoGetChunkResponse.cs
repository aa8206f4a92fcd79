/*
 * Converts a response holding one chunk of photo bytes plus a status to and from protobuf.
 * ChunkData reads the inherited Value. Encoding copies the bytes into a ByteString, and decoding
 * copies them back out into a new array inside a fresh Result<byte[]>.
 */
using SeldaNix.MediaClient.Attributes;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using Google.Protobuf;
using Proto = SeldaNix.MediaClient.Protocol.Protobuf;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.Logging.Interfaces;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    [Message(MessageType = MessageType.CameraPhotoGetChunkResponse)]
    public class CameraPhotoGetChunkResponse : ResponseMessage<Proto.CameraPhotoGetChunkResponse, byte[]>
    {
        [SensitiveData(new byte[] { 0xfd, 0xb8, 0xa7, 0x6a, 0xbc, 0xbf })]
        public byte[] ChunkData { get { return this.Value; } }

        public override Proto.CameraPhotoGetChunkResponse MessageToProto()
        {
            // Google.Protobuf setters reject null, so a null chunk is sent as ByteString.Empty; a
            // populated array is copied, which means later changes to the array do not alter the
            // built proto.
            return new Proto.CameraPhotoGetChunkResponse
            {
                Result = ResultAdapter.ToProto(this.Result),
                ChunkData = ChunkData == null ? ByteString.Empty : ByteString.CopyFrom(ChunkData),
            };
        }

        public override void ProtoToMessage(Proto.CameraPhotoGetChunkResponse proto)
        {
            AssertNotNull(proto, "proto");

            // ToByteArray returns a new array, so a chunk sent as null comes back as a zero-length
            // array rather than null.
            Result = new Result<byte[]>(ResultAdapter.ToModel(proto.Result), proto.ChunkData.ToByteArray());
        }
    }
}
