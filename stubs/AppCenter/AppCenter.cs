// Stand-in for Microsoft.AppCenter.AppCenter (AppCenter SDK, a crash reporting service not served by
// any registry): plain stand-in that records the log level and the started services and sends nothing.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    /// <summary>
    /// Log levels of the SDK's own logging.
    /// </summary>
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        None
    }

    /// <summary>
    /// Entry point of the SDK: starts the given services. Nothing leaves the machine.
    /// </summary>
    public static class AppCenter
    {
        private static readonly List<Type> startedServices = new List<Type>();

        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        /// <summary>
        /// Types of the services started so far.
        /// </summary>
        public static IReadOnlyList<Type> StartedServices => startedServices;

        public static void Start(string appSecret, params Type[] services)
        {
            lock (startedServices)
            {
                foreach (var service in services ?? new Type[0])
                {
                    if (!startedServices.Contains(service))
                    {
                        startedServices.Add(service);
                    }
                }
            }
        }
    }
}
