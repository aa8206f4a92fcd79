/*
 * Holds a tagged value: a boolean, an integer, or a string that is tagged either String or Json,
 * with VariantType as the tag. Each value setter clears the object and then sets its own tag and
 * field, so only the field the tag names carries meaning. A Json value is entered by setting
 * VariantType to Json first and then assigning StringValue. Equality and hashing look only at the
 * tagged field, and the ShouldSerialize methods make Json.NET write only that field next to the
 * tag.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{

    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VariantObject : IEquatable<VariantObject>, ICopyable<VariantObject>
    {
        #region Member Variables
        private bool booleanValue = false;
        private int integerValue = 0;
        private string stringValue = null;
        #endregion


        #region Properties
        /// <summary>
        /// Setting the tag directly does not clear the fields, so a JSON payload that lists the tag
        /// after the value still ends with the tag and value it carried.
        /// </summary>
        public VariantObjectType VariantType { get; set; } = VariantObjectType.Null;
        
        public bool BooleanValue
        {
            get
            {
                return GetBooleanValue();
            }
            set
            {
                SetBooleanValue(value);
            }
        }

        public int IntegerValue
        {
            get
            {
                return GetIntegerValue();
            }
            set
            {
                SetIntegerValue(value);
            }
        }

        public string StringValue
        {
            get
            {
                return GetStringValue();
            }
            set
            {
                SetStringValue(value);
            }
        }
        #endregion


        #region Constructors
        public VariantObject()
        {
        }

        /// <summary>
        /// The constructors go through the property setters, so the tag matches the value given.
        /// </summary>
        public VariantObject(bool value)
        {
            BooleanValue = value;
        }

        public VariantObject(int value)
        {
            IntegerValue = value;
        }

        public VariantObject(string value)
        {
            StringValue = value;
        }

        public VariantObject(VariantObject original)
        {
            // A null original leaves a Null-tagged variant.
            if (original == null) return;

            VariantType = original.VariantType;
            
            booleanValue = original.booleanValue;
            integerValue = original.integerValue;
            // A null string becomes empty in the copy; this does not affect equality unless the
            // tag is String or Json.
            stringValue = original.stringValue ?? string.Empty;
        }
        #endregion


        #region Public API

        public void Clear()
        {
            VariantType = VariantObjectType.Null;
            booleanValue = false;
            // Clear leaves the integer field at -1 where a new instance has 0; the field is read
            // as a value only after SetIntegerValue sets the Integer tag.
            integerValue = -1;
            stringValue = null;
        }

        public VariantObject DeepCopy()
        {
            return new VariantObject(this);
        }

        public bool Equals(VariantObject other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;

            if (VariantType != other.VariantType) return false;

            // Only the tagged field is compared, so two Boolean variants with equal booleans are
            // equal even if their unused fields differ.
            switch (VariantType)
            {
                case VariantObjectType.Null:
                    return true;
                case VariantObjectType.Boolean:
                    return BooleanValue == other.BooleanValue;
                case VariantObjectType.Integer:
                    return IntegerValue == other.IntegerValue;
                case VariantObjectType.String:
                    return string.Equals(StringValue, other.StringValue);
                case VariantObjectType.Json:
                    return string.Equals(StringValue, other.StringValue);
                // An unrecognised tag never equals another instance; the same instance was already
                // caught by the reference check.
                default:
                    return false;
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VariantObject);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash mixes the tag with only the tagged field, which keeps it consistent
                // with Equals.
                int hashCode = VariantType.GetHashCode();

                switch (VariantType)
                {
                    case VariantObjectType.Boolean:
                        hashCode = (hashCode*397) ^ BooleanValue.GetHashCode();
                        break;
                    case VariantObjectType.Integer:
                        hashCode = (hashCode*397) ^ IntegerValue.GetHashCode();
                        break;
                    case VariantObjectType.String:
                    case VariantObjectType.Json:
                        hashCode = (hashCode*397) ^ (StringValue != null ? StringValue.GetHashCode() : 0);
                        break;
                    case VariantObjectType.Null:
                    default:
                        break;
                }

                return hashCode;
            }
        }
        
        public static bool operator ==(VariantObject left, VariantObject right)
        {
            // Equal references, including two nulls, give true; a null left alone gives false.
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            return left.Equals(right);
        }

        public static bool operator !=(VariantObject left, VariantObject right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            switch (VariantType)
            {
                case VariantObjectType.Boolean:
                    return booleanValue.ToString();
                case VariantObjectType.Integer:
                    return integerValue.ToString();
                case VariantObjectType.String:
                case VariantObjectType.Json:
                    // String and Json both print the raw stored text.
                    return stringValue;
                case VariantObjectType.Null:
                default:
                    return "Null";
            }
        }
        #endregion
        
        #region Serialization

        private bool GetBooleanValue()
        {
            return booleanValue;
        }

        private void SetBooleanValue(bool value)
        {
            // Clearing first drops any earlier string or integer and resets the tag before the new
            // tag is applied.
            Clear();

            VariantType = VariantObjectType.Boolean;
            booleanValue = value;
        }

        private int GetIntegerValue()
        {
            return integerValue;
        }

        private void SetIntegerValue(int value)
        {
            Clear();

            VariantType = VariantObjectType.Integer;
            integerValue = value;
        }

        private string GetStringValue()
        {
            return stringValue;
        }

        private void SetStringValue(string value)
        {
            // With the tag already Json, the value keeps the Json tag: set VariantType to Json,
            // then StringValue to "{}", and the object stays Json holding "{}".
            if (VariantType == VariantObjectType.Json)
            {
                SetJSONValue(value);
                return;
            }

            Clear();

            // A null string leaves the object cleared with the Null tag, not a String holding
            // null.
            if (value == null)
            {
                return;
            }

            VariantType = VariantObjectType.String;
            stringValue = value;
        }

        /// <summary>
        /// StringValue calls this when the type tag is already Json, so Json values reach the
        /// object through the type tag and StringValue.
        /// </summary>
        private void SetJSONValue(string value)
        {
            // Clear resets the tag to Null, so a null value leaves the object Null instead of
            // Json.
            Clear();

            if (value == null)
            {
                return;
            }

            VariantType = VariantObjectType.Json;
            stringValue = value;
        }

        /// <summary>
        /// Json.NET calls public ShouldSerialize methods by name, so only the active field is written out;
        /// renaming the property or method breaks this.
        /// </summary>
        public bool ShouldSerializeBooleanValue()
        {
            return VariantType == VariantObjectType.Boolean;
        }
        /// <summary>
        /// Written only for Integer-tagged variants.
        /// </summary>
        public bool ShouldSerializeIntegerValue()
        {
            return VariantType == VariantObjectType.Integer;
        }
        /// <summary>
        /// Json shares the string field with String, so both tags write it.
        /// </summary>
        public bool ShouldSerializeStringValue()
        {
            return VariantType == VariantObjectType.String || VariantType == VariantObjectType.Json;
        }
        #endregion
    }

}
