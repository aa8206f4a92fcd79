using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Specifies error codes related to file system operations.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum FileSystemErrorCode
    {
        /// <summary>
        /// No errors.
        /// </summary>
        None = 0,

        /// <summary>
        /// Unknown file system error.
        /// </summary>
        Unknown = 1,

        /// <summary>
        /// The file system error.
        /// </summary>
        FileSystemException = 10,

        /// <summary>
        /// Invalid path exception.
        /// </summary>
        FileSystemInvalidPathException = 11,

        /// <summary>
        /// Not authorized exception.
        /// </summary>
        FileSystemNotAuthorizedException = 12,

        /// <summary>
        /// The content related exception.
        /// </summary>
        FileSystemContentException = 13,

        /// <summary>
        /// The io exception.
        /// </summary>
        FileSystemIOException = 14,

        /// <summary>
        /// The overwrite exception.
        /// </summary>
        FileSystemOverwriteException = 15,
    }
}
