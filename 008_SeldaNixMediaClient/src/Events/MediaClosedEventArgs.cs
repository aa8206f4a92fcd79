/*
 * An empty EventArgs subclass, marked serializable, whose JSON property names use camelCase.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// It has no members, so Json.NET writes it as an empty object.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    [Serializable]
    public sealed class MediaClosedEventArgs : EventArgs
    {
    }
}
