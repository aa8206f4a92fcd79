/*
 * Pairs a string key with a VariantObject value to form a named property. The Value setter and the
 * constructors keep the value non-null, and the Key setter turns null or whitespace into an empty
 * string. Equality compares the key ordinally and the value through VariantObject's equality, and
 * the copy constructor copies the value into a new VariantObject instead of sharing it.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;


namespace SeldaNix.MediaClient.DTOs
{


    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class PropertyObject : IEquatable<PropertyObject>, ICopyable<PropertyObject>
    {
        #region Member Variables
        private string key = string.Empty;
        private VariantObject variantObject = new VariantObject();
        #endregion


        #region Properties
        public string Key 
        { 
            get 
            {
                return key;
            }
            set
            {
                // A whitespace-only key such as " " is stored as empty.
                key = !string.IsNullOrWhiteSpace(value) ? value : string.Empty;
            }
        }

        public VariantObject Value 
        { 
            get
            {
                return variantObject;
            }
            set
            {
                variantObject = value ?? new VariantObject();
            }
        }
        #endregion


        #region Constructors
        public PropertyObject()
        {
        }

        public PropertyObject(string key, VariantObject value)
        {
            // This assignment skips the Key setter, so a null or whitespace key passed here is
            // stored as given.
            this.key = key;
            variantObject = value ?? new VariantObject();
        }

        public PropertyObject(PropertyObject original)
        {
            if (original == null) return;
            // A null key on the original becomes empty in the copy.
            key = original.key ?? string.Empty;
            // Copying the variant keeps later changes to one property's value from showing in the
            // other.
            variantObject = new VariantObject(original.Value);
        }
        #endregion


        #region Public API
        public void Clear()
        {
            key = string.Empty;
            variantObject = new VariantObject();
        }

        public PropertyObject DeepCopy()
        {
            return new PropertyObject(this);
        }

        public bool Equals(PropertyObject other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;

            if (!string.Equals(Key, other.Key)) return false;
            // VariantObject's == checks references first and then compares only the field the
            // variant's type tag selects.
            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PropertyObject);
        }

        public override int GetHashCode()
        {
            // Null-guarded key and value hashes are combined with the multiplier 397.
            return ((key != null ? key.GetHashCode() : 0) * 397) ^ (variantObject != null ? variantObject.GetHashCode() : 0);
        }

        public static bool operator ==(PropertyObject left, PropertyObject right)
        {
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null)) return false;
            return left.Equals(right);
        }

        public static bool operator !=(PropertyObject left, PropertyObject right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            // Empty or whitespace keys print as "Null".
            if (!string.IsNullOrWhiteSpace(key))
            {
                return key;
            }
            return "Null";
        }
        #endregion
    }

}
