/*
 * Holds one content-share participant as a type and an identifier, serialized to JSON with
 * camelCase names, and offers a memberwise copy and a copy built through the copy constructor.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class ContentShareParticipantInfo
    {
        public ContentShareParticipantType ParticipantType { get; set; }
        public string ParticipantId { get; set; }

        public ContentShareParticipantInfo()
        {
        }

        /// <summary>
        /// A null original leaves both properties at their defaults, and a null ParticipantId
        /// becomes an empty string in the copy.
        /// </summary>
        public ContentShareParticipantInfo(ContentShareParticipantInfo original)
        {
            if (original == null)
                return;

            ParticipantType = original.ParticipantType;
            ParticipantId = original.ParticipantId ?? string.Empty;
        }

        public ContentShareParticipantInfo ShallowCopy()
        {
            return this.MemberwiseClone() as ContentShareParticipantInfo;
        }

        public ContentShareParticipantInfo DeepCopy()
        {
            return new ContentShareParticipantInfo(this);
        }
    }
}
