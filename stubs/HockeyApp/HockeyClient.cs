// Stand-in for the HockeyApp crash service SDK (Microsoft.HockeyApp). A crash service is not
// rebuilt here: the client keeps its configuration and the exceptions it is handed, and sends
// nothing anywhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.HockeyApp
{
    public interface IHockeyClient
    {
    }

    public interface IHockeyClientConfigurable
    {
        IHockeyClientConfigurable SetContactInfo(string user, string email);
    }

    public sealed class HockeyClient : IHockeyClient, IHockeyClientConfigurable
    {
        private readonly List<Exception> handledExceptions = new List<Exception>();

        public static IHockeyClient Current { get; } = new HockeyClient();

        public string AppIdentifier { get; private set; }

        public string UserId { get; private set; }

        public string ContactInformation { get; private set; }

        public bool IsTelemetryInitialized { get; private set; }

        public IReadOnlyList<Exception> HandledExceptions => handledExceptions;

        public IHockeyClientConfigurable Configure(string identifier)
        {
            AppIdentifier = identifier;
            IsTelemetryInitialized = true;
            return this;
        }

        public IHockeyClientConfigurable SetContactInfo(string user, string email)
        {
            UserId = user;
            ContactInformation = email;
            return this;
        }

        public void HandleException(Exception ex)
        {
            if (ex != null)
            {
                handledExceptions.Add(ex);
            }
        }

        public Task<IEnumerable<string>> GetCrashFileNamesAsync()
        {
            return Task.FromResult(Enumerable.Empty<string>());
        }

        /// <summary>
        /// In this stub nothing is sent and the result is always false, and the crash file list is
        /// always empty, unlike the SDK, which uploads stored crash reports.
        /// </summary>
        public Task<bool> SendCrashesAsync(bool sendAutomatically)
        {
            return Task.FromResult(false);
        }
    }
}
