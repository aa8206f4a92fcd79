using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The error information that describes what went wrong.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ErrorInfo
    {
        /// <summary>
        /// Error code
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Error short title
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Error detailed description
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Error severity level.
        /// </summary>
        public ErrorLevel ErrorLevel { get; }

        /// <summary>
        /// An optional exception that was the cause for the error.
        /// </summary>
        public System.Exception Exception { get; }

        /// <param name="title"> The error short title </param>
        public ErrorInfo(string title, System.Exception exception)
            : this(string.Empty, title, string.Empty, ErrorLevel.Error, exception)
        {
        }

        /// <param name="id"> The cause id </param>
        /// <param name="title"> The error short title </param>
        /// <param name="description"> The error detailed description </param>
        public ErrorInfo(string id, string title, string description)
            : this(id, title, description, ErrorLevel.Error, null)
        {
        }

        /// <param name="id"> The cause id </param>
        /// <param name="title"> The error short title </param>
        /// <param name="description"> The error detailed description </param>
        /// <param name="level"> The error severity level </param>
        public ErrorInfo(string id, string title, string description, ErrorLevel level)
            : this(id, title, description, level, null)
        {
        }

        /// <param name="id"> The cause id </param>
        /// <param name="title"> The error short title </param>
        /// <param name="description"> The error detailed description </param>
        /// <param name="level"> The error severity level </param>
        /// <param name="exception"> The exception that caused the error </param>
        public ErrorInfo(string id, string title, string description, ErrorLevel level, System.Exception exception)
        {
            // The shorter constructors feed this one: the title-and-exception form passes empty
            // strings for id and description, the others pass a null exception, and all but the
            // full forms use ErrorLevel.Error. Values are stored as given, with no null checks.
            Id = id;
            Title = title;
            Description = description;
            ErrorLevel = level;
            // Properties are get-only with no JsonConstructor, so restoring from JSON relies on
            // Newtonsoft matching a constructor's parameters to property names.
            Exception = exception;
        }
    }
}
