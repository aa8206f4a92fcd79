using System;

namespace SeldaNix.AppUI.Exceptions.Widget
{
    /// <summary>
    ///     The data script code handed the widget cannot be read
    /// </summary>
    public class WidgetInvalidDataException : Exception
    {
        public WidgetInvalidDataException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    ///     The widget window could not be opened
    /// </summary>
    public class WidgetOpenFailedException : Exception
    {
        public WidgetOpenFailedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    ///     The widget window could not be closed
    /// </summary>
    public class WidgetCloseFailedException : Exception
    {
        public WidgetCloseFailedException(string message) : base(message)
        {
        }
    }

    /// <summary>
    ///     The widget window is being opened already
    /// </summary>
    public class WidgetAlreadyOpeningException : Exception
    {
    }

    /// <summary>
    ///     The widget window is being closed already
    /// </summary>
    public class WidgetAlreadyClosingException : Exception
    {
    }
}
