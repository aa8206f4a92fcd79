/*
 * Tests the older layout tiles. An audio tile keeps its own copy of a participant and changes only
 * through Update. Two comparers order tiles, one by a guid list and one by talking state. A stream
 * tile starts, filters and releases a frame source over a live media client stream. Tile builds an
 * audio tile whose ItemKey is the participant guid, and Keys reads those keys back after a sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SeldaNix.AppUI.Utilities.Widget;
using SeldaNix.AppUI.ViewModels;
using SeldaNix.AppUI.ViewModels.Widget;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.WPF.ViewModels;
using Xunit;

namespace SeldaNix.AppUI.Tests
{
    /// <summary>
    /// The older widget tiles: a participant's audio tile, the orders the layout comparers give the
    /// tiles, and a media stream's tile over a stream of the media client (the default local facade,
    /// whose engine stand-in attaches a camera stream on connect).
    /// </summary>
    public class MediaLayoutTileTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// The guid becomes the tile's ItemKey, which is what Keys collects.
        /// </summary>
        private static AudioLayoutViewModel Tile(string guid, string name = "", bool talking = false) =>
            new AudioLayoutViewModel(new VisualLayoutParticipant { ParticipantGuid = guid, ParticipantName = new VisualParticipantName(name) })
            {
                ParticipantIsTalking = talking
            };

        private static List<string> Keys(IEnumerable items) => items.Cast<MediaLayoutItemViewModel>().Select(i => i.ItemKey).ToList();

        [Fact]
        public void AnAudioTileShowsACopyOfItsParticipantUntilUpdated()
        {
            var participant = new VisualLayoutParticipant { ParticipantGuid = "a", ParticipantName = new VisualParticipantName("Ann"), IsAudioOnly = true };
            var tile = new AudioLayoutViewModel(participant);
            var changed = new List<string>();
            tile.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Renaming the participant after construction leaves the tile at "Ann", because the
            // tile holds its own values.
            participant.ParticipantName = new VisualParticipantName("Bob");
            Assert.Equal("Ann", tile.ParticipantName);

            // The update replaces every field, not only those set: the missing tag becomes an
            // empty string and IsAudioOnly drops to false. Update(null) keeps what the previous
            // update set.
            tile.Update(new VisualLayoutParticipant { ParticipantGuid = "a", ParticipantName = new VisualParticipantName("Ann B."), IsAudioRemoteMuted = true });
            tile.Update(null);

            Assert.Equal("Ann B.", tile.ParticipantName);
            Assert.Equal(string.Empty, tile.ParticipantExternalTag);
            Assert.True(tile.IsAudioRemoteMuted);
            Assert.False(tile.IsAudioOnly);
            Assert.Contains(nameof(AudioLayoutViewModel.ParticipantName), changed);
            Assert.Contains(nameof(AudioLayoutViewModel.ParticipantExternalTag), changed);
            Assert.Contains(nameof(AudioLayoutViewModel.IsAudioRemoteMuted), changed);
        }

        [Fact]
        public void TilesFollowTheLayoutOrderAndTilesOutsideItGoLast()
        {
            // (the continuous presence comparer asks each tile whether it is a video tile, a WPF
            // type Mono cannot load; its main-stream-first rule is followed through the code)
            var tiles = new ArrayList { Tile("c"), Tile("a"), Tile("b") };

            // b and a come in the list's order, and c, absent from the list, goes last.
            tiles.Sort(new DefaultMediaItemsGuidComparer(new[] { "b", "a" }));

            Assert.Equal(new[] { "b", "a", "c" }, Keys(tiles));
        }

        [Fact]
        public void TalkingParticipantsGoAfterSilentOnesAndOtherTilesAfterAudioTiles()
        {
            var tiles = new List<MediaLayoutItemViewModel> { Tile("talking", talking: true), new OtherTile(), Tile("silent") };

            // Silent tiles sort before talking ones, and a tile that is not an audio tile goes
            // after both.
            tiles.Sort(new AudionLayoutItemComparer());

            Assert.Equal(new[] { "silent", "talking", "other" }, Keys(tiles));
        }

        [Fact]
        public async Task AStreamTileRunsTheStreamsFrameSourceAndTakesOnlyItsOwnStreamsContributor()
        {
            var client = await MediaClientFactory.CreateAsync(new MediaClientSettings());
            try
            {
                // Handlers are attached before InitializeAsync and ConnectAsync so neither event
                // is missed. TrySetResult ignores any later attach.
                var initialized = new TaskCompletionSource<bool>();
                var attached = new TaskCompletionSource<MediaStreamKey>();
                client.InitializedEvent += (s, e) => initialized.TrySetResult(true);
                client.StreamAttachEvent += (s, e) => attached.TrySetResult(e.MediaStreamKey);
                await client.InitializeAsync(new MediaClientInitializationSettings());
                // The delay acts as a ten-second limit: Assert.Same passes only if the event's
                // task finished first.
                Assert.Same(initialized.Task, await Task.WhenAny(initialized.Task, Task.Delay(Wait)));
                await client.ConnectAsync(new MediaSessionConnectSettings { MeetingId = "123456789" });
                Assert.Same(attached.Task, await Task.WhenAny(attached.Task, Task.Delay(Wait)));
                var stream = client.FindStream(await attached.Task);

                var tile = new MediaStreamViewModel(stream);
                Assert.Equal(stream.MediaStreamKey, tile.StreamKey);
                Assert.Equal(stream.MediaStreamType, tile.StreamType);

                tile.Start();
                var source = tile.MediaFrameSource;
                Assert.True(source.IsStarted);
                Assert.Equal(source.SourceInfo.ContributingSource, tile.ContributingSource);

                // own copies the tile's stream info with contributor 7, while other names a
                // different stream, remote 5, with contributor 9. The tile must keep 7, taking
                // only its own stream's update.
                var own = new MediaStreamInfo(stream.StreamInfo);
                own.Update(new CSRCKey(7));
                var other = new MediaStreamInfo(new MediaStreamKey(MediaStreamType.Remote, 5));
                other.Update(new CSRCKey(9));
                tile.Update(own);
                tile.Update(other);
                Assert.Equal(new CSRCKey(7), tile.ContributingSource);

                // Disposing stops and drops the frame source, after which Start throws
                // InvalidOperationException.
                tile.Dispose();
                Assert.Null(tile.MediaFrameSource);
                Assert.False(source.IsStarted);
                Assert.Throws<InvalidOperationException>(() => tile.Start());
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>A layout item that is not a participant's audio tile.</summary>
        private sealed class OtherTile : MediaLayoutItemViewModel
        {
            /// <summary>
            /// ItemType None keeps this tile out of the audio tiles; its key is fixed as "other".
            /// </summary>
            public override MediaLayoutItemType ItemType => MediaLayoutItemType.None;

            public override string ItemKey => "other";
        }
    }
}
