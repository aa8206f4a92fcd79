/*
 * Holds an application id and name as a settings value that serializes to JSON with camelCase
 * names and compares by value. The JSON constructor and the copy constructor both turn a null name
 * into an empty string, so ApplicationName is null only if the setter is given null. DeepCopy goes
 * through the copy constructor. Equals, GetHashCode, == and != all use the same two fields, so
 * equal instances hash alike.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class ApplicationSharingSettings : IEquatable<ApplicationSharingSettings>, ICopyable<ApplicationSharingSettings>
    {
        #region Public Properties

        public int AppId { get; set; }

        public string ApplicationName { get; set; } = string.Empty;

        #endregion

        #region Construction and Destruction

        public ApplicationSharingSettings()
        {
        }

        [JsonConstructor]
        public ApplicationSharingSettings(int appId, string applicationName)
        {
            AppId = appId;
            // Null becomes empty, so a payload without a name still yields a usable string.
            ApplicationName = applicationName ?? string.Empty;
        }

        #endregion

        #region Public Methods

        public ApplicationSharingSettings(ApplicationSharingSettings original)
        {
            // A null original leaves the defaults in place: AppId 0 and an empty name.
            if (original == null)
                return;

            AppId = original.AppId;
            ApplicationName = original.ApplicationName ?? string.Empty;
        }

        public ApplicationSharingSettings DeepCopy()
        {
            return new ApplicationSharingSettings(this);
        }

        public bool Equals(ApplicationSharingSettings other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (AppId != other.AppId) return false;
            // string.Equals is ordinal and case-sensitive, so "App" and "app" differ.
            if (!string.Equals(ApplicationName, other.ApplicationName)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            var item = obj as ApplicationSharingSettings;
            // Any other type becomes null through as, and the typed Equals then returns false.
            return Equals(item);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = AppId.GetHashCode();
                // Unchecked arithmetic lets the multiply wrap on overflow; for AppId 5 the step is
                // 5 * 397 = 1985 XOR the name's hash.
                hash = (hash * 397) ^ (ApplicationName != null ? ApplicationName.GetHashCode() : 0);
                return hash;
            }
        }

        public static bool operator ==(ApplicationSharingSettings left, ApplicationSharingSettings right)
        {
            if (ReferenceEquals(left, right)) return true;
            var left_obj = left as object;
            // A null left with a non-null right returns false without calling Equals on null.
            return left_obj != null && left.Equals(right);    
        }

        public static bool operator != (ApplicationSharingSettings left, ApplicationSharingSettings right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(AppId)} = {AppId}, {nameof(ApplicationName)} = {ApplicationName}";
        }

        #endregion
    }
}
