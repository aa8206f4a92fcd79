/*
 * Holds the process arguments and reads single typed options from them with
 * FluentCommandLineParser, building a fresh parser for each lookup so every call parses the whole
 * list again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using SeldaNix.MediaClient.Server.Exceptions;
using SeldaNix.MediaClient.Server.Interfaces;

using Fclp;

namespace SeldaNix.MediaClient.Server.Services
{
    internal sealed class ApplicationCommandLine : IApplicationCommandLine
    {
        public ApplicationCommandLine(string[] args)
        {
            // A null array becomes an empty list, so parsing never sees null.
            commandLineArguments = new List<string>(args ?? new string[] { });
        }

        public IReadOnlyCollection<string> CommandLineArguments
        {
            get
            {
                if (commandLineArguments == null)
                {
                    commandLineArguments = new List<string>();
                }

                // A new read-only view over the list is made on each read.
                return new ReadOnlyCollection<string>(commandLineArguments);
            }
        }

        public T GetArgument<T>(char shortOption, string longOption)
        {
            var optionValue = default(T);
            var parser = new FluentCommandLineParser();
            // The callback fires only when the option is present, so for args "-p", "8080"
            // GetArgument<int>('p', "port") returns 8080, and 0 without -p.
            parser.Setup<T>(shortOption, longOption).Callback(value => { optionValue = value; });
            var parseResult = parser.Parse(CommandLineArguments.ToArray());
            if (parseResult.HasErrors)
            {
                throw new CommandLineArgumentException(shortOption.ToString(), "Failed to parse command line argument.");
            }

            return optionValue;
        }

        public bool TryGetArgument<T>(char shortOption, string longOption, out T value)
        {
            try
            {
                value = GetArgument<T>(shortOption, longOption);
            }
            catch
            {
                value = default(T);
                return false;
            }

            return true;
        }

        private List<string> commandLineArguments;
    }
}
