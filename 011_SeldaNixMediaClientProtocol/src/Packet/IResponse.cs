using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Protocol.Packet
{
    /// <summary>
    /// A message that answers a request: it tells whether the request succeeded, and why not.
    /// </summary>
    public interface IResponse : IResult
    {
    }

    /// <summary>
    /// A response that carries a value besides the outcome.
    /// </summary>
    public interface IResponse<out TValue> : IResponse, IResult<TValue>
    {
    }
}
