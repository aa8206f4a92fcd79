using System;

namespace SeldaNix.ApplicationCore.Exceptions
{
    /// <summary>
    /// A file system operation failed.
    /// </summary>
    public class FileSystemException : Exception
    {
        public FileSystemException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A path is invalid for the operation.
    /// </summary>
    public class FileSystemInvalidPathException : FileSystemException
    {
        public FileSystemInvalidPathException(string path, string message, Exception innerException = null)
            : base(message, innerException)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>
    /// The caller may not access a path.
    /// </summary>
    public class FileSystemNotAuthorizedException : FileSystemException
    {
        public FileSystemNotAuthorizedException(string path, string message, Exception innerException = null)
            : base(message, innerException)
        {
            Path = path;
        }

        public string Path { get; }
    }

    /// <summary>
    /// The content to write is missing or cannot be decoded.
    /// </summary>
    public class FileSystemContentException : FileSystemException
    {
        public FileSystemContentException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// An I/O error occurred.
    /// </summary>
    public class FileSystemIOException : FileSystemException
    {
        public FileSystemIOException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A write would overwrite a file that the options keep.
    /// </summary>
    public class FileSystemOverwriteException : Exception
    {
        public FileSystemOverwriteException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A file is longer than the upload allows.
    /// </summary>
    public class FileUploadSizeException : Exception
    {
        public FileUploadSizeException(string message)
            : base(message)
        {
        }
    }
}
