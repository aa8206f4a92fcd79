using System;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Exceptions
{
    /// <summary>
    /// The base of the errors that the media client raises.
    /// </summary>
    [Serializable]
    public class MediaClientException : Exception
    {
        public MediaClientException() { }

        public MediaClientException(string message) : base(message) { }

        public MediaClientException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The media client could not be created.
    /// </summary>
    [Serializable]
    public class MediaClientCreateException : MediaClientException
    {
        public MediaClientCreateException(string message) : base(message) { }

        public MediaClientCreateException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The media facade named by the settings could not be loaded.
    /// </summary>
    [Serializable]
    public class MediaFacadeLoadException : MediaClientException
    {
        public MediaFacadeLoadException(string message, MediaFacadeSettings settings) : base(message)
        {
            Settings = settings;
        }

        public MediaFacadeLoadException(string message, MediaFacadeSettings settings, Exception innerException) : base(message, innerException)
        {
            Settings = settings;
        }

        /// <summary>
        /// Gets the facade settings that failed to load.
        /// </summary>
        public MediaFacadeSettings Settings { get; }
    }

    /// <summary>
    /// The media client settings hold an invalid value.
    /// </summary>
    [Serializable]
    public class MediaClientSettingsException : MediaClientException
    {
        public MediaClientSettingsException(string message) : base(message) { }

        public MediaClientSettingsException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The native media client handle is missing, invalid or closed.
    /// </summary>
    [Serializable]
    public class MediaClientHandleException : MediaClientException
    {
        public MediaClientHandleException(string message) : base(message) { }

        public MediaClientHandleException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The native media engine library could not be called.
    /// </summary>
    [Serializable]
    public class NativeInteropException : MediaClientException
    {
        public NativeInteropException(string message) : base(message) { }

        public NativeInteropException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A media facade method failed; <see cref="MethodName"/> names it.
    /// </summary>
    [Serializable]
    public class MediaFacadeMethodException : MediaClientException
    {
        public MediaFacadeMethodException(string methodName, string message) : base(message)
        {
            MethodName = methodName;
        }

        public MediaFacadeMethodException(string methodName, string message, Exception innerException) : base(message, innerException)
        {
            MethodName = methodName;
        }

        public string MethodName { get; }
    }

    /// <summary>
    /// A component of the media client failed to initialize; <see cref="ComponentName"/> names it.
    /// </summary>
    [Serializable]
    public class ComponentInitializeException : MediaClientException
    {
        public ComponentInitializeException(string componentName, string message) : base(message)
        {
            ComponentName = componentName;
        }

        public ComponentInitializeException(string componentName, string message, Exception innerException) : base(message, innerException)
        {
            ComponentName = componentName;
        }

        public string ComponentName { get; }
    }

    /// <summary>
    /// A component of the media client failed to deinitialize; <see cref="ComponentName"/> names it.
    /// </summary>
    [Serializable]
    public class ComponentDeinitializeException : MediaClientException
    {
        public ComponentDeinitializeException(string componentName, string message) : base(message)
        {
            ComponentName = componentName;
        }

        public ComponentDeinitializeException(string componentName, string message, Exception innerException) : base(message, innerException)
        {
            ComponentName = componentName;
        }

        public string ComponentName { get; }
    }

    /// <summary>
    /// A component was given without a dependency that it requires.
    /// </summary>
    [Serializable]
    public class ComponentDependencyException : MediaClientException
    {
        public ComponentDependencyException(string dependencyName, string message) : base(message)
        {
            DependencyName = dependencyName;
        }

        public string DependencyName { get; }
    }

    /// <summary>
    /// A participant stream operation failed.
    /// </summary>
    [Serializable]
    public class ParticipantStreamException : MediaClientException
    {
        public ParticipantStreamException(string message) : base(message) { }

        public ParticipantStreamException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// No participant stream matches the given key.
    /// </summary>
    [Serializable]
    public class ParticipantStreamNotFoundException : ParticipantStreamException
    {
        public ParticipantStreamNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// A frame was asked of a media frame source that is closing or closed.
    /// </summary>
    [Serializable]
    public class MediaFrameSourceClosedException : MediaClientException
    {
        public MediaFrameSourceClosedException(MediaFrameSourceInfo sourceInfo, string message) : base(message)
        {
            SourceInfo = sourceInfo;
        }

        public MediaFrameSourceInfo SourceInfo { get; }
    }

    /// <summary>
    /// Data that the native media engine handed back is missing or could not be read.
    /// </summary>
    [Serializable]
    public class GenericDataException : MediaClientException
    {
        public GenericDataException(string message) : base(message) { }

        public GenericDataException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// A media device change reported by the native media engine could not be read.
    /// </summary>
    [Serializable]
    public class MediaDeviceChangeException : MediaClientException
    {
        public MediaDeviceChangeException(string message) : base(message) { }

        public MediaDeviceChangeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
