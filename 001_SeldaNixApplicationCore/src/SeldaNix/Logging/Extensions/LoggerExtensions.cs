namespace SeldaNix.Logging.Extensions
{
    /// <summary>
    /// Extensions of the loggers. The modules name this namespace and call none of them yet.
    /// </summary>
    public static class LoggerExtensions
    {
    }
}
