using System.Reflection;
using System.Threading.Tasks;
using SeldaNix.Updater.DTOs;
using SeldaNix.UpdateService.Common;
using Xunit;

namespace SeldaNix.UpdateService.Tests
{
    public class UpdateServiceTests
    {
        private static void Call(Updater service, string method, params object[] args)
        {
            typeof(Updater).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
        }

        [Fact]
        public async Task StartedServiceAnswersTheProxyAndRefusesAForeignUpdateUrl()
        {
            using (var service = new Updater())
            {
                // As the service host (mono-service or Windows) starts it.
                Call(service, "OnStart", new object[] { new string[0] });
                try
                {
                    using (var proxy = new UpdateBrokerServiceProxy())
                    {
                        var result = await proxy.BeginUpdate(new UpdateSettings { AppUrl = "http://127.0.0.1:9/releases" });

                        Assert.NotNull(result);
                        Assert.False(result.IsUpdated);
                    }
                }
                finally
                {
                    Call(service, "OnStop");
                }
            }
        }
    }
}
