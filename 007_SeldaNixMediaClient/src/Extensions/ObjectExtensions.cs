namespace SeldaNix.MediaClient.Extensions
{
    /// <summary>
    /// Null test in the extension form the protocol messages call (SetMediaConfigurationRequest).
    /// </summary>
    public static class ObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}
