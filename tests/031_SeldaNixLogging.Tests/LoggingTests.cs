/*
 * Checks that LazyLogger writes through a TraceLoggerFacade, either its own or the one set on
 * LoggerFactory, and that the facade's level filters lines. Output is captured by a trace listener
 * on a StringWriter. Global state is restored in finally.
 */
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
            // With level Info, Debug lines are dropped and Warn lines are written. Console output
            // is turned off, so the trace listener is the only place the text goes.
            var facade = new TraceLoggerFacade(new LoggingConfiguration { LoggingLevel = LogLevel.Info, LogToConsole = false });
            try
            {
                // A logger given its own facade writes while the factory has none.
                new LazyLogger("Own", facade).Info("own facade line");
                // Only from here on does the factory have a facade, so the logger created next
                // picks it up.
                LoggerFactory.SetLoggerFacade(facade);
                var logger = new LazyLogger("Tests");
                logger.Debug("hidden line");
                logger.Warn("shown line");
                // Flush pushes any buffered trace output into the StringWriter before it is read.
                Trace.Flush();

                Assert.Contains("own facade line", output.ToString());
                Assert.Contains("shown line", output.ToString());
                Assert.DoesNotContain("hidden line", output.ToString());
            }
            finally
            {
                // The factory facade and Trace.Listeners are process-wide, so both are reset for
                // tests that run later.
                LoggerFactory.ClearLoggerFacade();
                Trace.Listeners.Remove(listener);
                facade.Dispose();
            }
        }
    }
}
