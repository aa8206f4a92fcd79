using System.Windows.Input;
using Newtonsoft.Json;
using SeldaNix.ApplicationCore.DTOs.Converters;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Shortcut event sent to the interface; IsKeyDown defaults to true, so a key-up has to be set
    /// explicitly.
    /// </summary>
    public class ShortcutCommand
    {
        #region Properties

        /// <summary>
        /// Gets or sets the key for the ShortcutCommand.
        /// </summary>
        [JsonProperty(PropertyName = "commandKey")]
        public AppCommandKey Key { get; set; }

        /// <summary>
        /// Gets or sets the Gesture type.
        /// </summary>
        [JsonProperty(PropertyName = "gestureType")]
        [JsonConverter(typeof(GestureTypeEnumConverter))]
        public GestureType GestureType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the key for the command parameter to be passed when the command is executed.
        /// </summary>
        [JsonProperty(PropertyName = "commandParameter")]
        public string CommandParameter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if its a keydown or keyup event.
        /// </summary>
        [JsonProperty(PropertyName = "isKeyDown")]
        public bool IsKeyDown { get; set; } = true;

        /// <summary>
        /// Read-only constant, so every ShortcutCommand reports the same source.
        /// </summary>
        [JsonProperty(PropertyName = "commandSource")]
        public string Source { get; } = "ShortcutManager";

        #endregion

        #region Public methods

        /// <summary>
        /// Text form of all fields, meant for logging.
        /// </summary>
        public override string ToString()
        {
            return $"CommandKey: {Key}, GestureType: {GestureType}, CommandParameter: {CommandParameter}, IsKeyDown: {IsKeyDown}, CommandSource: {Source}";
        }

        #endregion
    }
}
