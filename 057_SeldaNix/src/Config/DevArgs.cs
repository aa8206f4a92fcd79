/*
 * Holds development flags that Json.NET fills from snake_case keys. A key that is absent leaves
 * its flag false.
 */
using Newtonsoft.Json;

namespace SeldaNix.Config
{
    public class DevArgs
    {
        [JsonProperty(PropertyName = "disable_chat")]
        public bool DisableChat;

        [JsonProperty(PropertyName = "disable_content_sharing")]
        public bool DisableContentSharing;

        [JsonProperty(PropertyName = "disable_remote_desktop_control")]
        public bool DisableRemoteDesktopControl;

        /// <summary>
        /// The JSON key is longer than the field name, so renaming the field does not change the
        /// serialized form.
        /// </summary>
        [JsonProperty(PropertyName = "disable_blue_win_ftu_calendar_integration")]
        public bool DisableBlueCalendarIntegration;
    }
}
