using System;

namespace SeldaNix.MediaClient.Server.Exceptions
{
    /// <summary>
    /// Thrown when a command line argument is missing a value or its value cannot be parsed.
    /// </summary>
    public class CommandLineArgumentException : ArgumentException
    {
        /// <summary>
        /// Creates the exception for the option <paramref name="option"/>.
        /// </summary>
        /// <param name="option">The option that failed to parse.</param>
        /// <param name="message">The error message.</param>
        public CommandLineArgumentException(string option, string message)
            : base(message, option)
        {
            Option = option;
        }

        /// <summary>
        /// The option that failed to parse.
        /// </summary>
        public string Option { get; }
    }
}
