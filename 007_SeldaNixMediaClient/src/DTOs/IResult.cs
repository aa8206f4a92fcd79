/*
 * Describes an operation outcome as success flag, message and exception; the generic form adds a
 * covariant Value.
 */
using System;

namespace SeldaNix.MediaClient.DTOs
{
    public interface IResult
    {
        bool Success { get; }
        string Message { get; }
        Exception Exception { get; }
    }

    public interface IResult<out T> : IResult
    {
        T Value { get; }
    }
}
