/*
 * Live reaction kinds, written to JSON as camel-case names, for example ThumbsUp as "thumbsUp".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.AppUI.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum LiveReactionType
    {
        None,
        ThumbsUp,
        Smile,
        Clap,
        Popper,
        Yes,
        No
    }
}
