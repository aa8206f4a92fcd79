/*
 * Checks the crash reporter package from both ends. A ReactInstanceManager hosts the package, and
 * script-side reports are invoked on its native module by name. Each report should reach the
 * handler registered on the package as a JSCrashException. Reports are dropped while no handler is
 * set. A missing name or stack turns into "Undefined".
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ReactNative;
using Xunit;

namespace SeldaNix.JSCrashReporter.Tests
{
    public class JSCrashReporterTests
    {
        private static ReactInstanceManager Host(JSCrashReporterPackage package)
        {
            var host = new ReactInstanceManager(new[] { package });
            // Creating the context registers the package's native modules, so Invoke can reach the
            // module by its name.
            host.CreateReactContext();
            return host;
        }

        [Fact]
        public void ScriptReportReachesTheHostHandlerAsJSCrashException()
        {
            var package = new JSCrashReporterPackage();
            var reported = new List<Exception>();
            package.RegisterErrorHandler(reported.Add);
            var host = Host(package);
            var nl = Environment.NewLine;

            // The arguments are the error name, the message and the script stack, in that order.
            host.Invoke("JSCrashReporterNativeComponent", "report",
                new JArray("TypeError", "x is undefined", "TypeError: x is undefined" + nl + "at a.js:1" + nl + "at b.js:2"));

            var crash = Assert.IsType<JSCrashException>(Assert.Single(reported));
            Assert.Equal("TypeError", crash.Type);
            Assert.Equal("x is undefined", crash.Message);
            // Source is the fixed "ReactAssets", not anything taken from the report.
            Assert.Equal("ReactAssets", crash.Source);
            // The first line of the script stack (the error itself) is dropped.
            Assert.DoesNotContain("TypeError", crash.StackTrace);
            Assert.Contains("at a.js:1", crash.StackTrace);
            Assert.Contains("at b.js:2", crash.StackTrace);
        }

        [Fact]
        public void ReportsBeforeAHandlerOrAfterItIsClearedAreDropped()
        {
            var package = new JSCrashReporterPackage();
            var host = Host(package);
            var args = new JArray("Error", "boom", "Error: boom");

            // Sent before any handler is registered, so nothing can receive it.
            host.Invoke("JSCrashReporterNativeComponent", "report", args);

            var reported = new List<Exception>();
            package.RegisterErrorHandler(reported.Add);
            package.RegisterErrorHandler(null);
            // Registering null clears the handler set just before it, so this report is dropped
            // too.
            host.Invoke("JSCrashReporterNativeComponent", "report", args);

            Assert.Empty(reported);
        }

        [Fact]
        public void MissingNameAndStackGiveUndefined()
        {
            // The null name and null stack passed here are tested against the "Undefined" they
            // turn into.
            var crash = new JSCrashException(null, "boom", null);

            Assert.Equal("Undefined", crash.Type);
            Assert.Equal("Undefined", crash.StackTrace);
        }
    }
}
