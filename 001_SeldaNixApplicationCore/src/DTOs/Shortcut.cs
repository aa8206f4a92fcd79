using System.Windows.Input;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.DTOs.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Keyboard shortcut definition; the enum properties go through their own converters and not
    /// the default numeric form.
    /// </summary>
    public class Shortcut
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Gesture type.
        /// </summary>
        [JsonConverter(typeof(GestureTypeEnumConverter))]
        public GestureType GestureType { get; set; }

        /// <summary>
        /// Gets or sets the key for the Application Command.
        /// </summary>
        public uint CommandKey { get; set; }

        /// <summary>
        /// Gets or sets the time interval in ms in between sending KeyDown and KeyUp to the target app.
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the reference to an object of <see cref="Key"/> enumeratiom values to be combined to represent the set of active modifier keys.
        /// </summary>
        [JsonConverter(typeof(KeyEnumConverter))]
        public Key Key { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the reference to an object of <see cref="ModifierKeys"/> enumeratiom values to be combined to represent the set of active modifier keys.
        /// </summary>
        [JsonConverter(typeof(ModifierKeyEnumConverter))]
        public System.Windows.Input.ModifierKeys ModifierKeys { get; set; }

        #endregion
    }
}
