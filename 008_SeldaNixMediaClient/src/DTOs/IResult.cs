using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Result interface used to express the common pattern for chaining calls in the media client.
    /// </summary>
    /// <typeparam name="T">Type of the value object that represents the result of the method call.</typeparam>
    public interface IResult<out T> : IResult, ICopyable<IResult<T>>
    {
        /// <summary>
        /// Value of the result object.
        /// </summary>
        T Value { get; }
    }

    /// <summary>
    /// Result interface used to express the common pattern for chaining calls in the media client.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Indicates the success of the method call.
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// Optional message supporting the method call result.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Optional exception representing the failure of the method call.
        /// </summary>
        Exception Exception { get; }
    }
}
