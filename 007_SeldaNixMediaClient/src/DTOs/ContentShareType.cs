/*
 * Lists content share sources, serialized as camel-cased names; Device is pinned to 5, so no
 * member has value 4.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
   [JsonConverter(typeof(StringEnumConverter), true)]
   public enum ContentShareType
   {
      None,
      Desktop,
      Application,
      Window,
      Device = 5,

   }


}
