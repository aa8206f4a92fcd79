/*
 * Wraps a non-empty passphrase for JSON with camelCase names, so it serializes as "passphrase".
 * Json.NET uses the validating constructor, so an empty or missing value in JSON throws. The copy
 * constructor leaves Passphrase null when given null.
 */
namespace SeldaNix.Common.App.DTOs
{
    using System;
    using Newtonsoft.Json;

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public class SecurityPassphrase
    {
        public string Passphrase { get; }

        [JsonConstructor]
        public SecurityPassphrase(string passphrase)
        {
            if (String.IsNullOrEmpty(passphrase))
            {
                throw new ArgumentException("Passphrase must not be null or empty.", nameof(passphrase));
            }

            this.Passphrase = passphrase;
        }

        public SecurityPassphrase(SecurityPassphrase original)
        {
            if (null == original)
            {
                return;
            }

            this.Passphrase = original.Passphrase;
        }

        public bool ShouldSerializePassphrase() => true;
    }
}
