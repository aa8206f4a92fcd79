using ReactNative.Bridge;
using System;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// Represents an extremely common React-style error wrapper.
    /// </summary>
    public class ReactModuleError
    {
        public const Int32 NoError = 0;
        public const Int32 UnknownError = -1;

        /// <summary>
        /// Error codes that modules reject their promises with.
        /// </summary>
        public static class ReactModuleCode
        {
            public const Int32 FAILED = -2;
            public const Int32 JSON_FAILURE = -3;
            public const Int32 NO_WINDOW_MANAGER = -4;
            public const Int32 GET_WEBVIEW_RUNTIME_INFO_FAILED = -5;
            public const Int32 WIDGET_DATA_INVALID = -6;
            public const Int32 WIDGET_SHOW_FAILED = -7;
            public const Int32 WIDGET_ALREADY_OPENING = -8;
            public const Int32 WIDGET_ALREADY_CLOSING = -9;
            public const Int32 WIDGET_CLOSE_EXISTING_FAILED = -10;
        }

        public Int32 ErrorCode { get; set; }
        public String ErrorMessage { get; set; }
        public Exception Error { get; set; }

        public ReactModuleError()
        {

        }

        public ReactModuleError(Int32 errorCode)
        {
            ErrorCode = errorCode;
        }

        public ReactModuleError(Int32 errorCode, String errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public ReactModuleError(Int32 errorCode, String errorMessage, Exception exception)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            Error = exception;
        }

        /// <summary>
        /// Rejects a React promise. This guarantees that the promise gets an error code. If no error code is provided,
        /// then ReactModuleError.UnknownError is provided.
        /// </summary>
        /// <param name="promise"></param>
        public void RejectPromise(IPromise promise)
        {
            // Zero counts as no code, so a rejection always carries a non-zero code; this write
            // stays on the object and is kept by later calls.
            if (ErrorCode == ReactModuleError.NoError)
            {
                ErrorCode = ReactModuleError.UnknownError;
            }

            // At most one of these four branches runs, because each tests a different pairing of a
            // set message with a set exception. A null promise skips all of them.
            if (String.IsNullOrEmpty(ErrorMessage) && Error == null && promise != null)
            { // We have an error code only.
                // With nothing else to report, the code's text is used as the message as well, so
                // -1 gives "-1" for both.
                promise.Reject(ErrorCode.ToString(), ErrorCode.ToString());
            }

            if (!String.IsNullOrEmpty(ErrorMessage) && Error == null && promise != null)
            { // We have an error code and a string without an exception object.
                promise.Reject(ErrorCode.ToString(), ErrorMessage);
            }

            if (!String.IsNullOrEmpty(ErrorMessage) && Error != null && promise != null)
            { // We have everything.
                promise.Reject(ErrorCode.ToString(), ErrorMessage, Error);
            }

            // Get the un-notable Error.Message.
            if (String.IsNullOrEmpty(ErrorMessage) && Error != null && promise != null)
            { // We have and error code and exception object without a string.
                promise.Reject(ErrorCode.ToString(), Error.Message, Error);
            }
        }
    }
}
