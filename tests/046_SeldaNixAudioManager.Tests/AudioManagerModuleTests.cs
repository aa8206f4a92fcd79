/*
 * Drives AudioManagerModule's React methods against a real AudioPlayerManager and a one-second
 * silent WAV written to the temp folder for each test instance. Call hands a method a Promise and
 * waits up to ten seconds. A promise still unsettled after that fails the test, so rejections are
 * checked through the promise's code. The tests follow a player from creation through info, seek
 * and deletion. They also check the rejection code for each kind of bad creation input, and the
 * short device list for ids that match no device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.AudioManager.DTOs;
using SeldaNix.AudioManager.Impl;
using SeldaNix.AudioManager.React;
using Xunit;

namespace SeldaNix.AudioManager.Tests
{
    /// <summary>
    /// Does the React host's part: makes the module with a context and calls its methods with a
    /// promise. No audio device answers here, so the players are made and kept without playing.
    /// </summary>
    public class AudioManagerModuleTests : IDisposable
    {
        /// <summary>
        /// A GUID file name gives each test instance its own WAV.
        /// </summary>
        readonly string wavFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
        readonly AudioPlayerManager players = new AudioPlayerManager();
        readonly AudioManagerModule module;

        public AudioManagerModuleTests()
        {
            // One second of 8 kHz mono silence.
            using (var writer = new WaveFileWriter(wavFile, new WaveFormat(8000, 16, 1)))
            {
                // 8000 samples per second at 16 bits mono is 16000 bytes per second, so these
                // zeros last exactly the one second TotalTime is checked against.
                writer.Write(new byte[16000], 0, 16000);
            }
            // The player manager is a field so tests can ask HasPlayer directly and Dispose can
            // release the players before the file is deleted.
            module = new AudioManagerModule(new ReactContext(), players, new AudioRecorderManager());
        }

        public void Dispose()
        {
            players.Dispose();
            File.Delete(wavFile);
        }

        static async Task<Promise> Call(Action<IPromise> method)
        {
            var promise = new Promise();
            method(promise);
            await Task.WhenAny(promise.Task, Task.Delay(10000));
            // The wait ends at settlement or after ten seconds, whichever comes first; only an
            // unsettled promise fails here.
            Assert.True(promise.IsSettled, "promise not settled");
            return promise;
        }

        [Fact]
        public async Task PlayerCreatedThroughTheModuleIsListedAndDeleted()
        {
            var created = await Call(p => module.createAudioPlayer("ring", new JObject { { "source", wavFile } }, p));
            Assert.True(created.IsResolved, created.ToString());
            // createAudioPlayer resolves with the info object itself, whereas getAudioPlayerInfo
            // and setPosition resolve with JSON text.
            var info = (AudioPlayerInfo)created.Value;
            Assert.Equal("ring", info.Key);
            Assert.Equal(TimeSpan.FromSeconds(1), info.TotalTime);
            Assert.Equal(1f, info.PlayerVolume);

            var listed = await Call(p => module.getAudioPlayerInfo("ring", p));
            var json = JObject.Parse((string)listed.Value);
            Assert.Equal("stopped", (string)json["playbackState"]);
            Assert.Equal(wavFile, (string)json["source"]);

            var moved = await Call(p => module.setPosition("ring", 250, p));
            Assert.Equal(250, (long)JObject.Parse((string)moved.Value)["position"]);

            module.deleteAudioPlayer("ring");
            // deleteAudioPlayer takes no promise, so the test polls HasPlayer for up to ten
            // seconds before asking for the info again.
            SpinWait.SpinUntil(() => !players.HasPlayer("ring"), 10000);

            var gone = await Call(p => module.getAudioPlayerInfo("ring", p));
            Assert.True(gone.IsRejected);
            Assert.Equal("351", gone.Code);
        }

        [Fact]
        public async Task PlayerCreationRejectsBadKeysSourcesAndSettings()
        {
            // A player under the key taken must exist before the loop so that the duplicate-key
            // case is rejected.
            await Call(p => module.createAudioPlayer("taken", new JObject { { "source", wavFile } }, p));

            // Each expected code pairs with one bad input: a key already in use, a missing file,
            // no source, and an unknown device id.
            var cases = new Dictionary<string, Action<IPromise>>
            {
                ["200"] = p => module.createAudioPlayer("taken", new JObject { { "source", wavFile } }, p),
                ["201"] = p => module.createAudioPlayer("missing", new JObject { { "source", wavFile + ".gone.wav" } }, p),
                ["202"] = p => module.createAudioPlayer("nosource", new JObject { { "volume", 0.5 } }, p),
                ["302"] = p => module.createAudioPlayer("nodevice", new JObject { { "source", wavFile }, { "audioDeviceId", "{0.0.0.00000000}.{unknown}" } }, p)
            };
            foreach (var pair in cases)
            {
                var promise = await Call(pair.Value);
                Assert.True(promise.IsRejected, pair.Key + ": " + promise);
                Assert.Equal(pair.Key, promise.Code);
            }
            // Only the first player is left, so none of the rejected calls registered a player.
            Assert.Equal(new[] { "taken" }, new[] { "taken", "missing", "nosource", "nodevice" }.Where(players.HasPlayer));
        }

        [Fact]
        public async Task ShortDeviceInfoListKeepsOneEntryPerIdWhenDevicesAreNotFound()
        {
            // Duplicate ids are kept: a, b, a gives three entries in request order, each with a
            // null FullName because no device matches.
            var promise = await Call(p => module.getShortDeviceInfoList(new[] { "a", "b", "a" }, p));

            var list = ((IEnumerable<ShortAudioDeviceInfo>)promise.Value).ToList();
            Assert.Equal(new[] { "a", "b", "a" }, list.Select(d => d.Id));
            Assert.All(list, d => Assert.Null(d.FullName));
        }
    }
}
