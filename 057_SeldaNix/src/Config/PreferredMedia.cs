/*
 * Lists of preferred audio input, audio output and video input device names, mapped from
 * snake_case JSON keys. A missing key leaves its list null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SeldaNix.Config
{
    public class PreferredMedia
    {
        [JsonProperty(PropertyName = "audio_in")]
        public IList<string> AudioIn;

        [JsonProperty(PropertyName = "audio_out")]
        public IList<string> AudioOut;

        [JsonProperty(PropertyName = "video_in")]
        public IList<string> VideoIn;
    }
}
