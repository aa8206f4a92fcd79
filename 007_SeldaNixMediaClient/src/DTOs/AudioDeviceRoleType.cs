/*
 * Lists audio device roles, which Newtonsoft.Json writes as camel-case names such as "multimedia";
 * None is the zero default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum AudioDeviceRoleType
    {
        None,
        Communication,
        Console,
        Multimedia
    }
}
