using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Protocol.Adapters;
using SeldaNix.MediaClient.Protocol.Packet;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Protocol.Messages
{
    /// <summary>
    /// The answer to a request that returns nothing but its outcome: success, or the error that
    /// stopped it.
    /// </summary>
    [Message(MessageType = MessageType.GenericResponse)]
    public class GenericResponse : Message<Protobuf.GenericResponse>, IResponse
    {
        public GenericResponse()
        {
        }

        public GenericResponse(IResult result)
        {
            Result = result;
        }

        /// <summary>
        /// A new successful response each time, so no caller shares one instance.
        /// </summary>
        public static GenericResponse SuccessfullResponse => new GenericResponse(global::SeldaNix.MediaClient.DTOs.Result.SuccessfulResult);

        public IResult Result { get; set; }

        [JsonIgnore]
        public bool Success => Result?.Success ?? false;

        [JsonIgnore]
        public string Message => Result?.Message;

        [JsonIgnore]
        public System.Exception Exception => Result?.Exception;

        public override Protobuf.GenericResponse MessageToProto()
        {
            return new Protobuf.GenericResponse
            {
                Result = ResultAdapter.ToProto(Result)
            };
        }

        public override void ProtoToMessage(Protobuf.GenericResponse proto)
        {
            AssertNotNull(proto, "proto");

            Result = ResultAdapter.ToModel(proto.Result);
        }
    }
}
