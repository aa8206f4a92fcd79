using System.Diagnostics;
using System.IO;
using SeldaNix.Logging;
using SeldaNix.Logging.Core;
using SeldaNix.Logging.Tracer;
using Xunit;

namespace SeldaNix.Logging.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void LoggerFromFactoryWritesThroughTraceLoggerFilteredByLevel()
        {
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            var facade = new TraceLoggerFacade(new LoggingConfiguration { LoggingLevel = LogLevel.Info, LogToConsole = false });
            try
            {
                LoggerFactory.SetLoggerFacade(facade);
                var logger = new LazyLogger("Tests");
                logger.Debug("hidden line");
                logger.Warn("shown line");
                Trace.Flush();

                Assert.Contains("shown line", output.ToString());
                Assert.DoesNotContain("hidden line", output.ToString());
            }
            finally
            {
                LoggerFactory.ClearLoggerFacade();
                Trace.Listeners.Remove(listener);
                facade.Dispose();
            }
        }
    }
}
