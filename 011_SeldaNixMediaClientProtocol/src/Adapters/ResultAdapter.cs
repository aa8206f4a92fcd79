/*
 * Converts results between the model IResult/Result types and the protobuf Result message in both
 * directions, and returns null for null input. The model's Message goes into the protobuf Error
 * field. Coming back, Error is the second argument of the Result constructor, and the third
 * argument is always passed as null.
 */
using Newtonsoft.Json;
using SeldaNix.MediaClient.DTOs;
using IResultModel = global::SeldaNix.MediaClient.DTOs.IResult;
using ResultModel = global::SeldaNix.MediaClient.DTOs.Result;
using ResultProto = global::SeldaNix.MediaClient.Protocol.Protobuf.Result;
using TypeModel = global::SeldaNix.MediaClient.DTOs.SxpType;
using TypeProto = global::SeldaNix.MediaClient.Protocol.Protobuf.SxpType;
using SeldaNix.MediaClient.Extensions;

namespace SeldaNix.MediaClient.Protocol.Adapters
{
    public static class ResultAdapter
    {
        public static ResultProto ToProto(this IResultModel value)
        {
            if (value == null)
            {
                return null;
            }

            return new ResultProto
            {
                Success = value.Success,
                Error = value.Message.Safe()
            };
        }

        public static ResultModel ToModel(this ResultProto value)
        {
            if (value == null)
            {
                return null;
            }

            return new ResultModel(value.Success, value.Error.Safe(), null);
        }
    }
}
