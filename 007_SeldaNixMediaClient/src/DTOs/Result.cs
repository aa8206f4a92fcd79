/*
 * Holds operation outcomes and a comparable range. Result keeps a success flag, a message that is
 * never null and an optional exception, and Result<T> adds a value. Both are serialized with
 * camelCase names and rebuilt from JSON through the constructors marked JsonConstructor, while the
 * exception is left out of JSON. Their properties are get-only, so a result is fixed once a
 * constructor or a copy from another IResult has set it. Range<T> checks whether a value lies
 * between two bounds.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The outcome of an operation: success, a message and the exception that caused a failure.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Result : IResult
    {
        /// <summary>
        /// Each read builds a new instance, so callers never share one success object.
        /// </summary>
        public static Result SuccessfulResult => new Result(true, string.Empty, null);

        public bool Success { get; }

        public string Message { get; } = string.Empty;

        /// <summary>
        /// The exception is ignored for JSON, so a result read back from JSON always has a null
        /// Exception.
        /// </summary>
        [JsonIgnore]
        public Exception Exception { get; }

        /// <summary>
        /// The parameterless constructor leaves Success false and Message empty, so a default
        /// Result reads as a failure.
        /// </summary>
        public Result()
        {
        }

        public Result(bool success, string message)
            : this(success, message, null)
        {
        }

        [JsonConstructor]
        public Result(bool success, string message, Exception exception)
        {
            Success = success;
            // A null message becomes empty, so ToString and callers never see null.
            Message = message ?? string.Empty;
            Exception = exception;
        }

        /// <summary>
        /// Copies the fields of any IResult; a null original gives a failed result with an empty
        /// message.
        /// </summary>
        public Result(IResult original)
        {
            if (original == null)
            {
                return;
            }

            Success = original.Success;
            Message = original.Message ?? string.Empty;
            Exception = original.Exception;
        }

        public override string ToString() => $"{nameof(Success)} = {Success}, {nameof(Message)} = {Message}";
    }

    /// <summary>
    /// A result that carries the value of a successful operation.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Result<T> : Result, IResult<T>
    {
        public T Value { get; }

        public Result(T value)
            : this(true, string.Empty, null, value)
        {
        }

        public Result(bool success, string message, T value)
            : this(success, message, null, value)
        {
        }

        [JsonConstructor]
        public Result(bool success, string message, Exception exception, T value)
            : base(success, message, exception)
        {
            Value = value;
        }

        public Result(IResult result, T value)
            : base(result)
        {
            Value = value;
        }

        /// <summary>
        /// MemberwiseClone copies the fields as they are, so Value and Exception are the same
        /// objects as in the original.
        /// </summary>
        public IResult<T> ShallowCopy() => (IResult<T>)MemberwiseClone();

        /// <summary>
        /// Goes through Result(IResult, T) with the same Value; the value itself is not cloned, so
        /// a reference-type T is shared with the original.
        /// </summary>
        public IResult<T> DeepCopy() => new Result<T>(this, Value);
    }

    /// <summary>
    /// A closed range from <see cref="Minimum"/> to <see cref="Maximum"/>.
    /// </summary>
    [Serializable]
    public class Range<T> where T : IComparable<T>
    {
        public T Minimum { get; set; }

        public T Maximum { get; set; }

        public Range()
        {
        }

        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Valid when Minimum is not greater than Maximum: [3, 5] and [4, 4] are valid, [5, 3] is
        /// not.
        /// </summary>
        public virtual bool IsValid() => Minimum.CompareTo(Maximum) <= 0;

        /// <summary>
        /// Both ends count: for [3, 5], Contains(3) and Contains(5) are true and Contains(6) is
        /// false, and an inverted range such as [5, 3] contains nothing because IsValid fails
        /// first.
        /// </summary>
        public bool Contains(T value) => IsValid() && Minimum.CompareTo(value) <= 0 && value.CompareTo(Maximum) <= 0;

        public override string ToString() => $"[{Minimum}, {Maximum}]";
    }
}
