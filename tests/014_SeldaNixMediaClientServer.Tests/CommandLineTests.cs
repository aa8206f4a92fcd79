/*
 * Checks how ApplicationConfigurationService reads the server port and the remoting client mode
 * from ApplicationCommandLine, both in the long "--name=value" form and in the short "-x value"
 * form.
 */
using SeldaNix.Logging;
using SeldaNix.MediaClient.Server.Configuration;
using SeldaNix.MediaClient.Server.DTOs;
using SeldaNix.MediaClient.Server.Services;
using Xunit;

namespace SeldaNix.MediaClient.Server.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void StartArgumentsGiveThePortAndTheMode()
        {
            // The arguments that the main program's TCPServerConnection starts the server with.
            var commandLine = new ApplicationCommandLine(new[] { "--port=50123", "--mode=local" });

            // The service reads its values in its constructor from the command line it is given.
            // The configuration passed here is a fresh default instance.
            var service = new ApplicationConfigurationService(new ApplicationConfiguration(), commandLine, new DisabledLoggerFacade());

            Assert.Equal(50123, service.ServerPort);
            Assert.Equal(RemotingClientMode.Local, service.RemotingClientMode);
        }

        [Fact]
        public void MalformedPortIsRefusedAndUnknownOptionIsSkipped()
        {
            // The short options take their values from the next argument. "--trace" is not one of
            // the options the service reads, and it causes no error.
            var commandLine = new ApplicationCommandLine(new[] { "--trace", "-p", "50x", "-m", "Citrix" });

            var service = new ApplicationConfigurationService(new ApplicationConfiguration(), commandLine, new DisabledLoggerFacade());

            // "50x" does not parse as an int. The service reports 0 for it, whereas the direct
            // read at the end throws.
            Assert.Equal(0, service.ServerPort);
            // The mode is still read even though the port failed to parse.
            Assert.Equal(RemotingClientMode.Citrix, service.RemotingClientMode);
            Assert.Throws<Exceptions.CommandLineArgumentException>(() => commandLine.GetArgument<int>('p', "port"));
        }
    }
}
