using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SeldaNix.MediaClient.Attributes;

namespace SeldaNix.MediaClient.Utilities
{
    /// <summary>
    /// JSON contract resolver that leaves out every member marked [SensitiveData], so packets can
    /// be written to logs without their private content.
    /// </summary>
    public class SensitiveDataResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            if (member.GetCustomAttribute<SensitiveDataAttribute>() != null)
            {
                property.Ignored = true;
            }
            return property;
        }
    }
}
