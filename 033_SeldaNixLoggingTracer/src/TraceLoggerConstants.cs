/*
 * Shared default names and formats for the trace facade, its loggers and the file listener.
 */
namespace SeldaNix.Logging.Tracer
{
    public static class TraceLoggerConstants
    {
        public const string FacadeName = "TRACE";
        public const string DefaultLoggerName = "TraceLogger";
        public const string DefaultPatternLayout = "{0:u} | {1,7} | [{2}] | --> {3}";
        public const string DefaultTimestampFormat = "yyyy-MM-ddTHH:mm:ss:ffff";
    }
}
