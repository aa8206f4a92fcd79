namespace WelvoNor.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Class containing JObject extensions.
    /// </summary>
    public static class JObjectExtensions
    {
        /// <summary>
        /// Returns a flag indicating whether a value assigned to the key inside a JSON object is null.
        /// </summary>
        /// <param name="obj">The JSON object.</param>
        /// <param name="key">The key.</param>
        public static bool IsNull(this JObject obj, string key)
        {
            // JObject is null
            if (obj == null)
            {
                // A null object reports "not null", so callers must check obj themselves, as the
                // methods below do.
                return false;
            }

            // Key is null
            if (key == null)
            {
                // A null key counts as a null value, which makes every lookup below return its
                // default.
                return true;
            }

            var token = obj[key];
            // Missing key, explicit JSON null and undefined are all treated alike.
            return token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined;
        }

        /// <summary>
        /// Returns a flag indicating whether JSON object contains the provided key.
        /// </summary>
        /// <param name="obj">The JSON object.</param>
        /// <param name="key">The key.</param>
        public static bool ContainsKey(this JObject obj, string key)
        {
            // True only for a present key with a non-null value; a key mapped to JSON null gives
            // false.
            return !(obj == null || obj.IsNull(key)) && ((IDictionary<string, JToken>)obj).ContainsKey(key);
        }

        /// <summary>
        /// Returns the value assigned to the key. Returns default T value if JSON object does not contain the value.
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="obj">The JSON object.</param>
        /// <param name="key">The key.</param>
        public static T ValueOrDefault<T>(this JObject obj, string key)
        {
            if (obj == null || obj.IsNull(key))
            {
                return default(T);
            }

            try
            {
                // Conversion failures are swallowed, so a value of the wrong type yields
                // default(T) just like a missing key.
                return obj[key].ToObject<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns requested value, and default value if JSON object does not contain the value.
        /// </summary>
        /// <typeparam name="T">The value type.</typeparam>
        /// <param name="obj">The JSON object.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        public static T ValueOrDefault<T>(this JObject obj, string key, T defaultValue)
        {
            if (obj == null || obj.IsNull(key))
            {
                return defaultValue;
            }

            // Repeats the check above; it can never be true here.
            if (obj.IsNull(key))
            {
                return defaultValue;
            }

            try
            {
                return obj[key].ToObject<T>();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the value of the specified property name.
        /// Returns the default value if JSON object doesn't contain the property.
        /// The specified property name is case-insensitive.
        /// </summary>
        public static T ValueOrDefaultIgnoreCase<T>(this JObject obj, string propertyName, T defaultValue)
        {
            if (obj == null || propertyName == null)
            {
                return defaultValue;
            }

            // Unlike the other lookups, a JSON null found here is converted rather than replaced
            // by the default, and conversion errors are not caught.
            if (obj.TryGetValue(propertyName, StringComparison.OrdinalIgnoreCase, out var token))
            {
                return token.ToObject<T>();
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns requested value, or empty string if JSON object does not contain the value.
        /// </summary>
        /// <param name="obj">The JSON object.</param>
        /// <param name="key">The key.</param>
        public static string ValueOrEmptyString(this JObject obj, string key)
        {
            if (obj == null || obj.IsNull(key))
            {
                return string.Empty;
            }

            // A non-string value is converted to its text form when ToObject allows it, otherwise
            // empty string.
            return obj.ValueOrDefault(key, string.Empty);
        }

        /// <summary>
        /// Returns all keys from JSON object. Returns empty collection if JSON object is <see langword="null"/>.
        /// </summary>
        /// <param name="obj">The JSON object.</param>
        public static ICollection<string> Keys(this JObject obj)
        {
            // A null object yields a new empty collection; otherwise this is the object's own key
            // collection.
            return ((IDictionary<string, JToken>)obj)?.Keys ?? new Collection<string>();
        }
    }
}
