/*
 * Checks how the audio DTOs look as JSON when passed straight to JObject.FromObject with no
 * serializer settings. Property names come out in camel case, and enum values come out as
 * lower-case text, except the Bluetooth category, which is upper case. The first test also reads
 * the JSON back and compares it with the original, which needs AudioDeviceInfo to compare equal by
 * value, role set included. The second test covers a volume snapshot list and the player and
 * recorder states.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SeldaNix.AudioManager.DTOs;
using Xunit;

namespace SeldaNix.AudioManager.Tests
{
    /// <summary>
    /// The DTOs the module resolves go to the script layer through the module's JSON converters.
    /// </summary>
    public class AudioDtoJsonTests
    {
        [Fact]
        public void DeviceInfoSerializesWithTheConvertersAndReadsBack()
        {
            var info = new AudioDeviceInfo
            {
                Id = "{0.0.1.00000000}.{5b0c5ad2-0000-4000-8000-000000000001}",
                FullName = "Headset Microphone",
                DeviceType = AudioDeviceType.Capture,
                DeviceStates = AudioDeviceStates.Active,
                DeviceCategory = AudioDeviceCategory.BlueTooth,
                PhysicalAttribute = AudioDevicePhysicalAttribute.Headset,
                DeviceRoleCollection = new HashSet<AudioDeviceRole> { AudioDeviceRole.Communications, AudioDeviceRole.Console }
            };

            // No settings are passed, so every name and enum text asserted below comes from
            // attributes on the DTO types.
            var json = JObject.FromObject(info);

            Assert.Equal("capture", (string)json["deviceType"]);
            // DeviceStates is written under the singular name deviceState.
            Assert.Equal("active", (string)json["deviceState"]);
            Assert.Equal("BLUETOOTH", (string)json["deviceCategory"]);
            Assert.Equal("headset", (string)json["physicalAttribute"]);
            // The role set is written as a string array; the assertion expects communications
            // before console.
            Assert.Equal(new[] { "communications", "console" }, json["deviceRoleCollection"].ToObject<string[]>());
            // Round trip through text: deserializing must give an object equal to the one
            // serialized.
            Assert.Equal(info, JsonConvert.DeserializeObject<AudioDeviceInfo>(json.ToString()));
        }

        [Fact]
        public void VolumeSnapshotAndPlayerAndRecorderStatesSerializeAsText()
        {
            var volume = new AudioDeviceVolume
            {
                DeviceId = "render-1",
                DeviceType = AudioDeviceType.Render,
                MasterVolume = new AudioVolume { IsMuted = true, Volume = 40 },
                MeterInfo = new AudioMeterInfo { MasterPeakValue = 0.5f }
            };
            // A list becomes a JSON array whose elements are converted the same way as a single
            // object.
            var snapshot = JArray.FromObject(new List<AudioDeviceVolume> { volume });
            var player = JObject.FromObject(new AudioPlayerInfo { Key = "p", PlaybackState = AudioPlaybackState.Paused, DeviceVolume = volume });
            var recorder = JObject.FromObject(new AudioRecorderInfo { Key = "r", CaptureState = AudioCaptureState.Capturing });

            Assert.Equal("render", (string)snapshot[0]["deviceType"]);
            Assert.True((bool)snapshot[0]["masterVolume"]["isMuted"]);
            Assert.Equal(40f, (float)snapshot[0]["masterVolume"]["volume"]);
            // MeterInfo's MasterPeakValue is written under the shorter name masterPeak.
            Assert.Equal(0.5f, (float)snapshot[0]["meterInfo"]["masterPeak"]);
            Assert.Equal("paused", (string)player["playbackState"]);
            Assert.Equal("render", (string)player["deviceVolume"]["deviceType"]);
            Assert.Equal("capturing", (string)recorder["captureState"]);
            // Reading the object back turns the text capturing into AudioCaptureState.Capturing
            // again.
            Assert.Equal(AudioCaptureState.Capturing, recorder.ToObject<AudioRecorderInfo>().CaptureState);
        }
    }
}
