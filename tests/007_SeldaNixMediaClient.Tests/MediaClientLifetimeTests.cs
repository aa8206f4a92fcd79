using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaFacade.Core;
using SeldaNix.MediaFacade.Interfaces;
using Xunit;

namespace SeldaNix.MediaClient.Tests
{
    /// <summary>
    /// Deinitializing the media client over the default (local) facade and its engine stand-in.
    /// </summary>
    public class MediaClientLifetimeTests
    {
        /// <summary>
        /// The local facade raises no Deinitialized event, so the client ends the deinitialization
        /// when the facade returns; a facade that raises its own (the remote one's server does)
        /// ends it once all the same.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task DeinitializingEndsWithOneDeinitializedEvent(bool facadeRaisesIt)
        {
            var settings = new MediaClientSettings();
            var facade = new DefaultMediaFacade(settings);
            await facade.InitializeAsync();
            using (var client = new Core.MediaClient(settings, facade, new DisabledLoggerFacade()))
            {
                var initialized = new TaskCompletionSource<bool>();
                client.InitializedEvent += (s, e) => initialized.TrySetResult(true);
                await client.InitializeAsync(new MediaClientInitializationSettings());
                Assert.Same(initialized.Task, await Task.WhenAny(initialized.Task, Task.Delay(10000)));
                int deinitialized = 0;
                client.DeinitializedEvent += (s, e) => deinitialized++;
                if (facadeRaisesIt)
                {
                    client.DeinitializingEvent += (s, e) => ((IMediaEventEmitter)facade.MediaEventSource).RaiseDeinitializedEvent(new MediaClientDeinitializedEventArgs());
                }

                await client.DeinitializeAsync();

                Assert.Equal(1, deinitialized);
                Assert.Equal(MediaClientState.Deinitialized, client.State);
            }
        }
    }
}
