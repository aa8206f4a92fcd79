using System;
using Newtonsoft.Json;

namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// Command attached to a menu item; DeepCopy turns null strings into empty strings.
    /// </summary>
    [Serializable]
    public class AppCommand
    {
        /// <summary>
        /// Gets or sets the key for the Application Command.
        /// </summary>
        [JsonProperty(PropertyName = "commandKey")]
        public AppCommandKey Key { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the key for the label of this AppCommand.
        /// </summary>
        [JsonProperty(PropertyName = "commandLabel")]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets an item that indicates the command parameter to be passed when the command is executed.
        /// </summary>
        [JsonProperty(PropertyName = "commandParameter")]
        public string CommandParameter { get; set; }

        /// <summary>
        /// Identifies where the command came from.
        /// </summary>
        [JsonProperty(PropertyName = "commandSource")]
        public string Source { get; set; }

        public AppCommand DeepCopy()
        {
            // Key is carried over unchanged; the three strings are copied one by one, and null
            // becomes empty.
            var data = (AppCommand)MemberwiseClone();
            data.Key = Key;
            data.Label = Label is null ? string.Empty : string.Copy(Label);
            data.CommandParameter = CommandParameter is null ? string.Empty : string.Copy(CommandParameter);
            data.Source = Source is null ? string.Empty : string.Copy(Source);
            return data;
        }
    }
}
