using System.Collections.Generic;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Application command line.
    /// </summary>
    public interface IApplicationCommandLine
    {
        /// <summary>
        /// Provides access to all command line arguments.
        /// </summary>
        IReadOnlyCollection<string> CommandLineArguments { get; }

        /// <summary>
        /// Returns the argument associated with <paramref name="shortOption"/> and/or <paramref name="longOption"/>.
        /// </summary>
        /// <typeparam name="T">Type of expected argument.</typeparam>
        /// <param name="shortOption">Short option.</param>
        /// <param name="longOption">Long option.</param>
        /// <returns>Argument value looked up by option.</returns>
        T GetArgument<T>(char shortOption, string longOption);

        /// <summary>
        /// Returns the argument associated with <paramref name="shortOption"/> and/or <paramref name="longOption"/> while ignoring casing.
        /// </summary>
        /// <typeparam name="T">Type of expected argument.</typeparam>
        /// <param name="shortOption">Short option.</param>
        /// <param name="longOption">Long option.</param>
        /// <param name="value">Output value from looking up by option.</param>
        /// <returns>True if argument value was found, false otherwise.</returns>
        bool TryGetArgument<T>(char shortOption, string longOption, out T value);
    }
}
