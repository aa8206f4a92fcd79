namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// Implementations mask sensitive parts of strings such as paths before they are logged. The
    /// array overload applies the same masking to each element, as each implementation defines.
    /// </summary>
    public interface IObfuscationPlugin
    {
        /// <summary>
        /// Returns obfuscated value for the input value, which has been passed
        /// into the API.
        /// </summary>
        /// <param name="value">Value to be obfuscated</param>
        /// <returns>Obfuscated value</returns>
        string ObfuscateSensitiveValues(string value);

        /// <summary>
        /// Returns obfuscated list of values for the input list of values 
        /// passed into the API.
        /// </summary>
        /// <param name="value">List of values (to be obfuscated) which is passed into the API</param>
        /// <returns>List of obfuscated value(s) for the input based on the implementation</returns>
        string[] ObfuscateSensitiveValues(string[] value);
    }
}
