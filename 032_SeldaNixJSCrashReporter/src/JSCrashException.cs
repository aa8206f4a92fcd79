/*
 * Wraps an error reported from JavaScript as a .NET exception: Type keeps its name, Source is
 * fixed, and StackTrace returns the reported stack with its first line dropped.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace SeldaNix.JSCrashReporter
{
    [Serializable]
    public class JSCrashException : Exception
    {
        /// <summary>
        /// StackTrace returns this whenever stack is null or empty, or when another constructor
        /// built the exception.
        /// </summary>
        private readonly string _stackTrace = "Undefined";

        public JSCrashException() { }

        public JSCrashException(string message) : base(message) { }

        public JSCrashException(string message, Exception inner) : base(message, inner) { }

        public JSCrashException(string name, string message, string stack) : base(message)
        {
            Type = name ?? "Undefined";
            Source = "ReactAssets";

            if (string.IsNullOrEmpty(stack))
            {
                return;
            }

            // Each newline character splits separately, so where NewLine is "\r\n" the stack
            // "a\r\n b" gives ["a", "", " b"], and Skip(1) leaves a leading empty line.
            var lines = stack.Split(Environment.NewLine.ToCharArray());
            var skipped = lines.Skip(1).ToArray();

            _stackTrace = string.Join(Environment.NewLine, skipped);
        }

        protected JSCrashException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }

        public string Type { get; private set; }

        public override string StackTrace => _stackTrace;
    }
}
