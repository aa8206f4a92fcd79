// The example that does the React host's part, with the ReactNative stand-in and no script engine:
// it creates each listed package, creates its modules with a ReactContext, calls a React method by
// name with JSON arguments (and a promise where the method takes one), and prints what the module
// did: its promise's value, and the events it sent to script.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ReactNative;
using ReactNative.Modules.Core;
using SeldaNix.JSCrashReporter;

namespace SeldaNix.Examples.ReactHost
{
    internal static class Program
    {
        /// <summary>
        /// The packages the host loads, each with one call to make: module name, method, JSON arguments.
        /// A part adds its package here, one line each.
        /// </summary>
        private static readonly List<(Func<IReactPackage> package, string module, string method, string args)> Calls =
            new List<(Func<IReactPackage>, string, string, string)>
            {
                (() => { var p = new JSCrashReporterPackage(); p.RegisterErrorHandler(e => Console.WriteLine($"  crash handler got {e.GetType().Name}: {((JSCrashException)e).Type}: {e.Message}\n  script stack: {e.StackTrace}")); return p; },
                    "JSCrashReporterNativeComponent", "report", "[\"TypeError\", \"undefined is not a function\", \"TypeError: undefined is not a function\\n    at render (index.windows.bundle:12:3)\"]"),
                (() => new SeldaNix.VideoEffects.React.VideoEffectsPackage(new SeldaNix.VideoEffects.DTOs.VideoEffectsConfiguration { BaseDataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SeldaNix") }),
                    "VideoEffectsNativeComponent", "isDalradexInstalled", "[]"),
                (() => new SeldaNix.OutlookIntegrator.React.OutlookIntegratorPackage(),
                    "OutlookIntegratorNativeComponent", "isRALSATIXOutlookAddinInstalled", "[]"),
                (() => new SeldaNix.Diagnostics.DiagnosticsPackage(),
                    "LoggerManagerNativeComponent", "getLogLevel", "[]"),
                (() => new SeldaNix.Protocol.React.ProtocolHandlerPackage(new SeldaNix.Protocol.Managers.ProtocolHandlerManager()),
                    "SeldadorProtocolHandlerNativeComponent", "getLaunchUri", "[]"),
                (() => new SeldaNix.Spaces.React.SeldaNixSpacesReactPackage(),
                    "SeldaNixSpacesNativeComponent", "MeetsSpacesMinimumRequirements", "[]"),
                (() => new SeldaNix.Updater.React.NativeUpdatePackage(new SeldaNix.Updater.DTOs.UpdateConfiguration { VideoEffectsConfiguration = new SeldaNix.VideoEffects.DTOs.VideoEffectsConfiguration { BaseDataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SeldaNix") } }),
                    "UpdaterManager", "isInstalledAsUser", "[]"),
            };

        private static int Main()
        {
            var failures = 0;
            var manager = new ReactInstanceManager(Calls.Select(c => c.package()).ToList());
            var context = manager.CreateReactContext();
            context.JavaScriptModuleInvoked += (s, e) =>
                Console.WriteLine($"  sent to script: {e.ModuleName}.{e.Method}({string.Join(", ", e.Arguments.Select(a => a?.ToString() ?? "null"))})");
            manager.OnResume();

            foreach (var call in Calls)
            {
                Console.WriteLine($"{call.module}.{call.method}({call.args})");
                try
                {
                    var promise = manager.Invoke(call.module, call.method, JArray.Parse(call.args));
                    if (promise == null)
                    {
                        Console.WriteLine("  returned (the method takes no promise)");
                    }
                    else if (promise.Task.Wait(TimeSpan.FromSeconds(30)))
                    {
                        Console.WriteLine($"  promise {promise}");
                    }
                    else
                    {
                        Console.WriteLine("  promise still pending after 30 s");
                        failures++;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"  failed: {ex.GetType().Name}: {ex.Message}");
                    failures++;
                }
            }

            manager.OnDestroy();
            return failures == 0 ? 0 : 1;
        }
    }
}
