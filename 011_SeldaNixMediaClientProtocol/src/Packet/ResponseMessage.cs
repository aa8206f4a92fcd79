/*
 * Base for response messages carrying an IResult<TValue>. Success, Message, Exception and Value
 * are read-only pass-throughs to Result, giving false, null or default when Result is null.
 */
using SeldaNix.MediaClient.DTOs;
using System;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    public abstract class ResponseMessage<TProto, TValue> : 
        Message<TProto>, 
        IResponse<TValue> where TProto : Google.Protobuf.IMessage, new()
    {
        [Newtonsoft.Json.JsonIgnore]
        public IResult<TValue> Result { get; set; }

        /// <summary>
        /// Execution result's value.
        /// </summary>
        /// <remarks>
        /// This is a read-only access into the underling <see cref="Result"/> object.
        /// </remarks>
        [Newtonsoft.Json.JsonIgnore]
        public TValue Value => Result != null ? Result.Value : default(TValue);

        public bool Success => ((IResult)Result)?.Success ?? false;

        public string Message => ((IResult)Result)?.Message;

        public Exception Exception => ((IResult)Result)?.Exception;

        public IResult<TValue> DeepCopy()
        {
            return new Result<TValue>(this, Value);
        }
    }
}
