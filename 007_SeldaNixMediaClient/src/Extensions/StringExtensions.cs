namespace SeldaNix.MediaClient.Extensions
{
    /// <summary>
    /// String helpers for values that go on the wire, where a null string is not allowed
    /// (SeldaNix.MediaClient.Protocol).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Returns the string, or an empty string in place of null.
        /// </summary>
        public static string Safe(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Returns a copy of the string (null stays null).
        /// </summary>
        public static string DeepCopy(this string value)
        {
            return value == null ? null : string.Copy(value);
        }
    }
}
