namespace SeldaNix.MediaClient.Tests
{
    using System;
    using System.Threading.Tasks;

    using Moq;

    using Prism.Events;

    using SeldaNix.MediaClient.Commands;
    using SeldaNix.MediaClient.Configuration;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Events;
    using SeldaNix.MediaClient.Exceptions;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.Modules;
    using SeldaNix.MediaClient.Protocol.Services.Services;
    using SeldaNix.MediaClient.Services;

    using Xunit;

    /// <summary>
    /// The service as the media client server runs it: it creates the media client (which loads the
    /// local media facade over the engine stand-in) and invokes the commands against it.
    /// </summary>
    public class MediaClientServiceTests
    {
        [Fact]
        public async Task CreatesTheClientOverTheLocalFacadeAndAMuteCommandReachesTheEngine()
        {
            using (var service = new MediaClientService(null))
            {
                var created = await service.CreateMediaClientAsync(new MediaClientSettings());
                Assert.True(created.Success, created.Exception?.ToString());

                // A command needs an initialized client; before that the service refuses it.
                await Assert.ThrowsAsync<MediaClientException>(() => service.InvokeCommandWithReturnAsync<MediaClientMuteAudioCommand, bool>());
                // One client per service.
                await Assert.ThrowsAsync<InvalidOperationException>(() => service.CreateMediaClientAsync(new MediaClientSettings()));

                Assert.True((await service.InitializeAsync(new MediaClientInitializationSettings())).Success);
                var muted = await service.InvokeCommandWithReturnAsync<MediaClientMuteAudioCommand, bool>();

                Assert.True(muted.Success, muted.Exception?.ToString());
                Assert.True(muted.Value);

                Assert.True(service.DestroyMediaClient().Success);
                Assert.False(service.IsMediaClientAvailable);
            }
        }

        [Fact]
        public void TheModuleDetachesAllItsHandlersFromAClientWithoutACollaborationManager()
        {
            var mediaClient = new Mock<IMediaClient>();
            mediaClient.Setup(c => c.ContentShareManager).Returns(new Mock<IContentShareManager>().Object);
            var service = new Mock<IMediaClientService>();
            service.Setup(s => s.IsMediaClientAvailable).Returns(true);
            service.Setup(s => s.MediaClient).Returns(mediaClient.Object);
            using (var module = new MediaClientServiceModule(service.Object, new Mock<IVideoWindowService>().Object,
                new Mock<IMediaClientServiceConfiguration>().Object, new ProtocolDispatcherService(new EventAggregator()), null))
            {
                module.OnInitialized(null);
                service.Raise(s => s.MediaClientCreatedEvent += null, EventArgs.Empty);

                service.Raise(s => s.MediaClientDestroyingEvent += null, EventArgs.Empty);

                mediaClient.VerifyRemove(c => c.AnalyticsDataEvent -= It.IsAny<EventHandler<AnalyticsDataEventArgs>>(), Times.Once());
            }
        }
    }
}
