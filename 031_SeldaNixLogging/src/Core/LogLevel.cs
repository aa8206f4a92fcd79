#region References

using System;
using System.Globalization;

#endregion

namespace SeldaNix.Logging.Core
{
    /// <summary>
    ///     Defines logging levels.
    /// </summary>
    public sealed class LogLevel : IComparable
    {
        #region Constants

        /// <summary>
        ///     A log level for logging all quantity of messages.
        /// </summary>
        public static readonly LogLevel All = new LogLevel(int.MinValue, @"ALL", @"ALL");

        /// <summary>
        ///     A log level verbose.
        /// </summary>
        public static readonly LogLevel Verbose = new LogLevel(10000, @"VERBOSE", @"VERBOSE");

        /// <summary>
        ///     A log level trace.
        /// </summary>
        public static readonly LogLevel Trace = new LogLevel(20000, @"TRACE", @"TRACE");

        /// <summary>
        ///     A log level debug.
        /// </summary>
        public static readonly LogLevel Debug = new LogLevel(30000, @"DEBUG", @"DEBUG");

        /// <summary>
        ///     A log level info.
        /// </summary>
        public static readonly LogLevel Info = new LogLevel(40000, @"INFO", @"INFO");

        /// <summary>
        ///     A log level warning.
        /// </summary>
        public static readonly LogLevel Warn = new LogLevel(60000, @"WARN", @"WARN");

        /// <summary>
        ///     A log level for logging errors.
        /// </summary>
        public static readonly LogLevel Error = new LogLevel(70000, @"ERROR", @"ERROR");

        /// <summary>
        ///     A log level for logging critical conditions.
        /// </summary>
        public static readonly LogLevel Critical = new LogLevel(90000, @"CRITICAL", @"CRITICAL");

        /// <summary>
        ///     A log level for logging fatal errors.
        /// </summary>
        public static readonly LogLevel Fatal = new LogLevel(110000, @"FATAL", @"FATAL");

        /// <summary>
        ///     A log level for off, used when disabling the logging.
        /// </summary>
        public static readonly LogLevel Off = new LogLevel(int.MaxValue, @"OFF", @"OFF");

        #endregion

        /// <summary>
        ///     Gets the display name.
        /// </summary>
        /// <value>
        ///     The display name.
        /// </value>
        public string DisplayName { get; }

        /// <summary>
        ///     Gets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string Name { get; }

        /// <summary>
        ///     Gets the value.
        /// </summary>
        /// <value>
        ///     The value.
        /// </value>
        public int Value { get; }

        /// <summary>
        ///     Constructs a <see cref="LogLevel" />.
        /// </summary>
        /// <param name="level">the value for the new level</param>
        /// <param name="levelName">the name of the new level</param>
        public LogLevel(int level, string levelName)
            : this(level, levelName, levelName)
        {
        }

        /// <summary>
        ///     Constructs a <see cref="LogLevel" />.
        /// </summary>
        /// <param name="level">the value for the new level</param>
        /// <param name="levelName">the name of the new level</param>
        /// <param name="displayName">the display name for the new level</param>
        public LogLevel(int level, string levelName, string displayName)
        {
            // Nothing validates the value. A custom level that reuses a built-in value counts as
            // equal to that level for ==, Equals and the Off and All checks.
            Value = level;
            Name = levelName;
            DisplayName = displayName;
        }

        /// <summary>
        ///     Determines if the check level is enabled (equal to or great than) for the source level.
        /// </summary>
        /// <param name="sourceLevel"></param>
        /// <param name="levelToCheck"></param>
        /// <returns></returns>
        public static bool IsEnabledFor(LogLevel sourceLevel, LogLevel levelToCheck)
        {
            if (levelToCheck == null)
            {
                return false;
            }

            // Off is tested before All and before the comparison, so an Off source disables
            // everything. Comparison is by Value, so any level with value int.MaxValue counts as
            // Off.
            if (sourceLevel == Off)
            {
                return false;
            }

            // All has value int.MinValue, so the comparison below would also return true; this
            // branch only returns early.
            if (sourceLevel == All)
            {
                return true;
            }

            // Higher values are more severe. With an Info source (40000), Warn (60000) passes and
            // Debug (30000) does not.
            return levelToCheck >= sourceLevel;
        }

        /// <summary>
        ///     Determines if the check level name is enabled (equal to or great than) for the source level.
        /// </summary>
        /// <param name="sourceLevel"></param>
        /// <param name="levelName"></param>
        /// <returns></returns>
        public static bool IsEnabledFor(LogLevel sourceLevel, string levelName)
        {
            if (string.IsNullOrEmpty(levelName))
            {
                return false;
            }

            if (sourceLevel == Off)
            {
                return false;
            }

            if (sourceLevel == All)
            {
                return true;
            }

            // Unknown names convert to value int.MaxValue, so they pass for every source level
            // except Off; empty names were already rejected above.
            return Convert(levelName) >= sourceLevel;
        }

        /// <summary>
        ///     Determines if the check level object is enabled (equal to or great than) for the source level.
        /// </summary>
        /// <param name="sourceLevel"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public static bool IsEnabledForFromObject(LogLevel sourceLevel, object level)
        {
            if (level == null)
            {
                return false;
            }

            if (sourceLevel == Off)
            {
                return false;
            }

            if (sourceLevel == All)
            {
                return true;
            }

            // An object that is neither a LogLevel nor a string converts to Off. As the checked
            // level, Off ranks above every source, so it passes unless the source is Off.
            var checkLevel = ConvertFromObject(level);
            return IsEnabledFor(sourceLevel, checkLevel);
        }

        /// <summary>
        ///     Convert a level name into a log level instance.
        /// </summary>
        /// <param name="levelName"></param>
        /// <returns></returns>
        public static LogLevel Convert(string levelName)
        {
            // Unknown names get int.MaxValue, the same value as Off, so they also compare equal to
            // Off.
            return Convert(levelName, int.MaxValue);
        }

        /// <summary>
        ///     Convert a level name into a log level instance.
        /// </summary>
        /// <param name="levelName"></param>
        /// <param name="defaultLevelValue"></param>
        /// <returns></returns>
        public static LogLevel Convert(string levelName, int defaultLevelValue)
        {
            // Input is trimmed and upper-cased first, so " warn " matches WARN. Null and blank
            // names map to Off.
            var reformattedLevelName = levelName?.Trim().ToUpperInvariant() ?? string.Empty;
            if (string.IsNullOrEmpty(reformattedLevelName))
            {
                return Off;
            }

            if (string.Compare(reformattedLevelName, "ALL", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return All;
            }

            if (string.Compare(reformattedLevelName, "VERBOSE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Verbose;
            }

            if (string.Compare(reformattedLevelName, "TRACE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Trace;
            }

            if (string.Compare(reformattedLevelName, "DEBUG", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Debug;
            }

            if (string.Compare(reformattedLevelName, "INFO", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Info;
            }

            if (string.Compare(reformattedLevelName, "WARN", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Warn;
            }

            if (string.Compare(reformattedLevelName, "ERROR", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Error;
            }

            if (string.Compare(reformattedLevelName, "CRITICAL", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Critical;
            }

            if (string.Compare(reformattedLevelName, "FATAL", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Fatal;
            }

            if (string.Compare(reformattedLevelName, "OFF", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return Off;
            }

            // Unknown names keep the caller's original, untrimmed spelling as both Name and
            // DisplayName.
            return new LogLevel(defaultLevelValue, levelName, levelName);
        }

        /// <summary>
        ///     Converts the boxed object into log level instance.  Supports both LogLevel and String.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static LogLevel ConvertFromObject(object level)
        {
            // A LogLevel argument is returned as the same instance, not a copy.
            if (level is LogLevel convertedLevel)
            {
                return convertedLevel;
            }

            if (level is string stringLevel)
            {
                return Convert(stringLevel);
            }

            // Anything else, including boxed numbers, maps to Off.
            return Off;
        }

        /// <summary>
        ///     Compares the rhs and lhs log level instance.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static int Compare(LogLevel l, LogLevel r)
        {
            // Null sorts before any level, and two nulls compare equal.
            if (l == null && r == null)
            {
                return 0;
            }

            if (l == null)
            {
                return -1;
            }

            if (r == null)
            {
                return 1;
            }

            return l.Value.CompareTo(r.Value);
        }

        #region Implementation of IComparable

        /// <summary>
        ///     Compares the current instance with another object of the same type.
        ///     <remarks>See http://msdn.microsoft.com/en-us/library/x57bddc5.aspx for reference impact</remarks>
        /// </summary>
        /// <param name="obj">
        ///     An object to compare with this instance.
        /// </param>
        /// <returns>
        ///     A value that indicates the relative order of the objects being compared.
        ///     The return value has these meanings: Value Meaning Less than zero This
        ///     instance is less than <paramref name="obj" />. Zero This instance is
        ///     equal to <paramref name="obj" />. Greater than zero This instance is
        ///     greater than <paramref name="obj" />.
        /// </returns>
        /// <exception cref="T:System.ArgumentException">
        ///     <paramref name="obj" /> is not the same type as this
        ///     instance.
        /// </exception>
        public int CompareTo(object obj)
        {
            // Null counts as smaller, matching Compare; an argument that is not a LogLevel throws.
            if (obj == null)
            {
                return 1;
            }

            if (obj is LogLevel convertedLevel)
            {
                return Value.CompareTo(convertedLevel.Value);
            }

            throw new ArgumentException("Object is not a LogLevel");
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        ///     Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        ///     true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type check; because the class is sealed, this only rejects other types.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            if (obj is LogLevel convertedObject)
            {
                // Only Value decides equality; Name and DisplayName are ignored.
                return Value.Equals(convertedObject.Value);
            }

            return false;
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = 64817;
                // The hash is built from Value alone, matching Equals, so equal levels hash alike.
                hashCode = (hashCode * 397) ^ Value.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        ///     A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The display name is preferred, then the name, then the numeric value. A level with
            // empty names and value 50000 prints "50000".
            if (!string.IsNullOrEmpty(DisplayName))
            {
                return DisplayName;
            }

            return string.IsNullOrEmpty(Name)
                ? Value.ToString(CultureInfo.InvariantCulture)
                : Name;
        }

        #endregion

        #region Operators

        /// <summary>
        ///     Check if the left hand side log level is equal to right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator ==(LogLevel l, LogLevel r)
        {
            // Casting to object keeps the null test from calling this operator again and
            // recursing.
            if ((object)l == null && (object)r == null)
            {
                return true;
            }

            if ((object)l == null || (object)r == null)
            {
                return false;
            }

            // Same rule as Equals: equal values mean equal levels, whatever their names.
            return l.Value == r.Value;
        }

        /// <summary>
        ///     Check if the left hand side log level is not equal to the right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator !=(LogLevel l, LogLevel r)
        {
            return !(l == r);
        }

        /// <summary>
        ///     Check if the left hand side log level is less than the right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator <(LogLevel l, LogLevel r)
        {
            // In all four relational operators null sorts below every level. These null tests go
            // through the == overload above.
            if (l == null && r == null)
            {
                return false;
            }

            if (l == null)
            {
                return true;
            }

            if (r == null)
            {
                return false;
            }

            return l.Value < r.Value;
        }

        /// <summary>
        ///     Check if the left hand side log level is greater than to the right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator >(LogLevel l, LogLevel r)
        {
            if (l == null && r == null)
            {
                return false;
            }

            if (l == null)
            {
                return false;
            }

            if (r == null)
            {
                return true;
            }

            return l.Value > r.Value;
        }

        /// <summary>
        ///     Check if the left hand side log level is less than or equal to the right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator <=(LogLevel l, LogLevel r)
        {
            if (l == null && r == null)
            {
                return true;
            }

            if (l == null)
            {
                return true;
            }

            if (r == null)
            {
                return false;
            }

            return l.Value <= r.Value;
        }

        /// <summary>
        ///     Check if the left hand side log level is greater than or equal to the right hand side log level.
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static bool operator >=(LogLevel l, LogLevel r)
        {
            if (l == null && r == null)
            {
                return true;
            }

            if (l == null)
            {
                return false;
            }

            if (r == null)
            {
                return true;
            }

            return l.Value >= r.Value;
        }

        #endregion
    }
}
