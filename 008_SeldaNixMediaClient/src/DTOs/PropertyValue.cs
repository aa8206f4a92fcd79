/*
 * Wraps a value together with its declared runtime type so it can round-trip through JSON or
 * binary serialization. The typed constructors fix the type for int, double and string, and the
 * Json constructor rebuilds an instance from stored data. An after-deserialization hook then
 * coerces the loosely typed value the serializer produced back into the declared type. Equality
 * and hashing use both the type and the value, and IsValueOfType lets callers test the stored type
 * before casting Value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Holds a specific type value with its type to enable serialization and deserialization scenarios.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    [Serializable]
    public sealed class PropertyValue : IEquatable<PropertyValue>
    {
        #region Get Methods

        /// <summary>
        /// The property is get-only, so Json.NET can set it only through the constructor marked
        /// JsonConstructor.
        /// </summary>
        public Type Type { get; }

        public object Value { get; private set; }

        #endregion Get Methods

        #region PropertyValue constructors

        public PropertyValue(int value)
            : this(typeof(int), value)
        {
        }

        public PropertyValue(double value)
            : this(typeof(Double), value)
        {
        }

        public PropertyValue(string value)
            : this(typeof(string), value)
        {
        }

        /// <summary>
        /// Rejecting a null type keeps the deserialization hook and equality working on a known
        /// type; the value itself may still be null.
        /// </summary>
        [JsonConstructor]
        public PropertyValue(Type type, object value)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type), $"{nameof(Type)} argument is required!");
            }

            Type = type;
            Value = value;
        }

        /// <summary>
        /// A null source leaves both Type and Value null, a state that IsValueOfType and the
        /// deserialization hook both guard against.
        /// </summary>
        public PropertyValue(PropertyValue original)
        {
            if (original == null)
            {
                return;
            }

            Type = original.Type;
            Value = original.Value;
        }

        #endregion PropertyValue constructors

        /// <summary>
        /// Requires an exact type match, so a null value, or a stored type that only derives from
        /// T, gives false.
        /// </summary>
        public bool IsValueOfType<T>()
        {
            if (Type == null || Value == null)
            {
                return false;
            }

            return typeof(T) == Type;
        }

        public bool Equals(PropertyValue other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (Type != other.Type)
            {
                return false;
            }

            // Static object.Equals treats two null values as equal and otherwise calls the first
            // value's own Equals.
            return Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyValue);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Type != null ? Type.GetHashCode() : 0;
                // Mixes the two hashes with 397; for example, a type hash of 10 and a value hash
                // of 3 give (10 * 397) ^ 3 = 3970 ^ 3 = 3969.
                hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);

                return hashCode;
            }
        }

        public static bool operator ==(PropertyValue left, PropertyValue right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        public static bool operator !=(PropertyValue left, PropertyValue right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return $"{nameof(Type)} = {Type}, {nameof(Value)} = {Value}";
        }

        /// <summary>
        /// Json.NET reads whole numbers as long and decimals as double. A stored int 5 therefore
        /// comes back as long 5 and is converted back to int here.
        /// </summary>
        [OnDeserialized]
        void OnDeserializedMethod(StreamingContext context)
        {
            if (Type == null || Value == null)
            {
                return;
            }

            try
            {
                if (Value is JToken jToken)
                {
                    // Complex objects and arrays arrive as a JToken, which Convert.ChangeType cannot
                    // handle, so they are rebuilt through Json.NET.
                    Value = jToken.ToObject(Type);
                }
                else if (Type.IsEnum)
                {
                    // Enums arrive as a number or a name, which Convert.ChangeType cannot turn into
                    // an enum, so they are rebuilt through Json.NET.
                    Value = JToken.FromObject(Value).ToObject(Type);
                }
                else
                {
                    Value = Convert.ChangeType(Value, Type);
                }
            }
            catch
            {
                // A failed conversion leaves Value null instead of failing deserialization, so
                // callers must expect a null value after a round trip.
                Value = null;
            }
        }
    }
}
