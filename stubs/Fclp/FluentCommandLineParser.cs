// Stand-in for FluentCommandLineParser (Fclp), which no registry serves: a small working parser for
// the options that 014's ApplicationCommandLine sets up (-p 5000, --port=5000, --mode local ...).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fclp
{
    /// <summary>
    /// Parses command line arguments into the options set up on it. An argument that names no
    /// option is skipped; an option whose value is missing or does not convert is an error.
    /// </summary>
    public class FluentCommandLineParser
    {
        private readonly List<ICommandLineOption> options = new List<ICommandLineOption>();

        /// <summary>
        /// Sets up an option of type <typeparamref name="T"/> named <c>-shortOption</c> and <c>--longOption</c>.
        /// </summary>
        public CommandLineOption<T> Setup<T>(char shortOption, string longOption)
        {
            var option = new CommandLineOption<T>(shortOption.ToString(), longOption);
            options.Add(option);
            return option;
        }

        /// <summary>
        /// Parses <paramref name="args"/>: "-p 1", "-p=1", "-p:1", "--port 1", "--port=1" and "--port:1"
        /// all give the option p/port the value 1; a bool option given alone is true.
        /// </summary>
        public CommandLineParserResult Parse(string[] args)
        {
            var result = new CommandLineParserResult();
            args = args ?? new string[0];

            for (int i = 0; i < args.Length; i++)
            {
                string name;
                if (!TryGetOptionName(args[i], out name))
                {
                    continue;
                }

                string value = null;
                int separator = name.IndexOfAny(new[] { '=', ':' });
                if (separator >= 0)
                {
                    value = name.Substring(separator + 1);
                    name = name.Substring(0, separator);
                }

                ICommandLineOption option = options.Find(o => o.Matches(name));
                if (option == null)
                {
                    continue;
                }

                if (value == null && i + 1 < args.Length && !TryGetOptionName(args[i + 1], out _))
                {
                    value = args[++i];
                }

                if (!option.Bind(value))
                {
                    result.HasErrors = true;
                }
            }

            return result;
        }

        private static bool TryGetOptionName(string arg, out string name)
        {
            name = null;
            if (string.IsNullOrEmpty(arg) || arg.Length < 2 || arg[0] != '-')
            {
                return false;
            }

            name = arg.StartsWith("--", StringComparison.Ordinal) ? arg.Substring(2) : arg.Substring(1);
            return name.Length > 0 && !char.IsDigit(name[0]);
        }
    }

    /// <summary>
    /// An option set up on a <see cref="FluentCommandLineParser"/>.
    /// </summary>
    internal interface ICommandLineOption
    {
        bool Matches(string name);

        /// <summary>
        /// Converts <paramref name="value"/> (null when none was given) and hands it on; false when it cannot.
        /// </summary>
        bool Bind(string value);
    }

    /// <summary>
    /// An option whose value converts to <typeparamref name="T"/>.
    /// </summary>
    public class CommandLineOption<T> : ICommandLineOption
    {
        private readonly string shortName;
        private readonly string longName;
        private Action<T> callback;

        internal CommandLineOption(string shortName, string longName)
        {
            this.shortName = shortName;
            this.longName = longName;
        }

        /// <summary>
        /// Calls <paramref name="action"/> with the value each time the option is parsed.
        /// </summary>
        public CommandLineOption<T> Callback(Action<T> action)
        {
            callback = action;
            return this;
        }

        bool ICommandLineOption.Matches(string name)
        {
            return name == shortName || (!string.IsNullOrEmpty(longName) && name == longName);
        }

        bool ICommandLineOption.Bind(string value)
        {
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            object converted;
            try
            {
                if (value == null)
                {
                    if (type != typeof(bool))
                    {
                        return false;
                    }
                    converted = true;
                }
                else if (type.IsEnum)
                {
                    converted = Enum.Parse(type, value, true);
                    if (!Enum.IsDefined(type, converted))
                    {
                        return false;
                    }
                }
                else
                {
                    converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                return false;
            }

            callback?.Invoke((T)converted);
            return true;
        }
    }

    /// <summary>
    /// The outcome of <see cref="FluentCommandLineParser.Parse"/>.
    /// </summary>
    public class CommandLineParserResult
    {
        /// <summary>
        /// True when an option's value was missing or did not convert to its type.
        /// </summary>
        public bool HasErrors { get; internal set; }
    }
}
