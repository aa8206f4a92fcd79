 /*
  * OAuth service kinds, written to JSON as camel-cased names such as "sso" or "o365".
  */
 using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.Protocol.DTOs
{
    [JsonConverter( typeof( StringEnumConverter ), true )]
    public enum OAuthType
    {
        None,
        Sso,
        Google,
        O365,
        Slack
    }
}
