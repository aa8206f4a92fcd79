#region References

using System;

#endregion

namespace SeldaNix.Logging.Attributes
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    ///     Logger Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LoggerAttribute : Attribute
    {
        /// <summary>
        ///     Gets or sets a value indicating whether this instance has a name.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has name; otherwise, <c>false</c>.
        /// </value>
        public bool HasName { get; set; } = true;

        /// <summary>
        ///     Gets or sets the logger name.
        /// </summary>
        /// <value>
        ///     The logger name.
        /// </value>
        public string Name { get; set; }
    }
}
