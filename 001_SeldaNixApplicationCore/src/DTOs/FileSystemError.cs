using System;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// A file system failure: its error code and the exception behind it.
    /// </summary>
    public class FileSystemError
    {
        public FileSystemError(FileSystemErrorCode errorCode, Exception exception)
        {
            ErrorCode = errorCode;
            Exception = exception;
        }

        public FileSystemErrorCode ErrorCode { get; }

        public Exception Exception { get; }
    }
}
